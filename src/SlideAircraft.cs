/*
 * Page-by-page carousel of aircraft driven by touch or mouse drags inside a horizontal screen
 * band. page indexes the aircrafts array. Each frame this object, PanelCamera and an optional
 * VerticalList either follow the drag through deltaX or ease toward the slot for page. Past either
 * end the carousel wraps: all three are shifted by a whole cycle so the ease continues in the same
 * direction. OnPageChanged stores the shown aircraft and, when it is purchased, the current
 * aircraft in PlayerPrefs. It also fills the per-aircraft setup sliders and failure level, whose
 * changes are counted and reported to analytics on disable.
 */
using UnityEngine;

public class SlideAircraft : MonoBehaviour {

	/// <summary>
	/// Overwritten in Awake with AircraftsData.Aircraft.Count; page runs 0 to pages-1 and indexes
	/// aircrafts, so the count must not exceed its entries.
	/// </summary>
	public int pages = 1;
	/// <summary>
	/// Local x distance per page; the resting x for a page is -page * pagesize.
	/// </summary>
	public float pagesize = 1f;
	/// <summary>
	/// Camera x distance per page, applied opposite to the page index.
	/// </summary>
	public float Offset = 30f;
	public float vOffset = 50f;
	public UIButton Next;
	public UIButton Prev;

    public Transform PanelCamera;
    public Transform PanelAircrafts;
    public UIScrollBar ScrollBar;
    public UILabel LblAircraftTitle;
    public UILabel LblAircraftFullDescription;
    public UILabel LblAircraftFullDescription2;
    public LockerHider lockIcon;
    public UILabel lblShopUpdate;

    [HideInInspector]
    public bool Slided = false;
    [HideInInspector]
    public AircraftMenu ActiveAircraftMenu;
	
	/// <summary>
	/// -1 means no finger owns the current drag.
	/// </summary>
	protected int fingerId    = -1;
	/// <summary>
	/// Fractions of screen height: the drag band starts at touchStartZone and is touchSizeZone
	/// tall.
	/// </summary>
	public float touchStartZone = 0.45f;
	public float touchSizeZone = 0.5f;
	
	
	/// <summary>
	/// Drag start, with x divided by screen width and y by half the screen height; on 1920x1080,
	/// (960, 270) becomes (0.5, 0.5).
	/// </summary>
	protected Vector2 firstX  = Vector2.zero;
	
	protected bool dragging = false;
	protected bool started  = false;
	protected int  page     = 0;
	protected Rect rectBoundingBox;
	/// <summary>
	/// Signed drag amount in those units; zero makes Update ease toward the page slot instead of
	/// following the pointer.
	/// </summary>
	protected float deltaX;
	
	/// <summary>
	/// Real time of the previous Update, used for the easing step.
	/// </summary>
	protected float lastTime;
	

    protected Vector3 PanelCameraInitPos;

    public GameObject VerticalList;   

	/// <summary>
	/// The order here is the page order.
	/// </summary>
	private string[] aircrafts = new string[]{
             "R340","RU145","RN123","RBJ30","OG60","R380","R138","R47","R77","R57","R50","R87","R30","R320"
    };



    public UISprite AircraftIcon;
    public bool SetupEnable;
    public UISlider Slider_AircraftSetup_StartFuel;
    public UISlider Slider_AircraftSetup_Passenger;
    public UISlider Slider_AircraftSetup_Load;
    
    /// <summary>
    /// Change counters that OnDisable reports to analytics.
    /// </summary>
    private int fuel = 0;
    private int passenger = 0;
    private int load = 0;
    private int damage = 0;
    public UILabel aircraftName;
    public float VerticalListOffset = 0f;
    public UILabel FailureDescription;
    public UIWidget FailureIcon;
    public Color[] damageLevelColors;
    /// <summary>
    /// Analytics category, chosen in OnEnable from where the view was opened.
    /// </summary>
    private string FROM = "MAINMENU";
	
	
	void Awake () {		
		pages = AircraftsData.Aircraft.Count;   
        // Adds one vOffset per page to the base used for the vertical list position.
        VerticalListOffset += pages * vOffset;

        // Base position from which the camera slot for each page is measured.
        PanelCameraInitPos = PanelCamera.localPosition;
	   	RebuondTouchZone(this.touchStartZone, this.touchSizeZone);

	}   
    public void  RebuondTouchZone ( float start, float size)
    {
        SetDraggingOff();
        // Full-width band in screen pixels; with a height of 1000 and defaults 0.45 and 0.5 it
        // spans y 450 to 950.
        rectBoundingBox = new Rect(0, Screen.height * start, Screen.width, Screen.height * size);
    }
    /// <summary>
    /// If Master.ShowedAircraft matches no entry, page stays as it was and nothing is refreshed.
    /// </summary>
    public void ReloadLoadAircraft()
    {
        SetDraggingOff();
        for (int i = 0; i < aircrafts.Length; i++)
        {
            if (Master.ShowedAircraft == aircrafts[i])
            {
                page = i;
                deltaX = 0;
                OnPageChanged();
                break;
            }
        }
    }
	protected virtual void OnEnable () {
		
        SetDraggingOff();

        // Chooses the analytics category reported later by OnDisable.
        if (!MenuViewAircraft.fromFreeFlight)
        {
            FROM = "MAINMENU";
        }else
            FROM = "FLIGHTSIM";

        for ( int i = 0 ; i < aircrafts.Length; i ++)
        {
            if (Master.ShowedAircraft == aircrafts[i])
            {
                page = i;
                // Snaps straight to the stored aircraft's slot, so opening the view shows no slide
                // from the previous page.
                transform.position = new Vector3((float)-page, 0,0);

                PanelCamera.localPosition = new Vector3(PanelCameraInitPos.x - (page * Offset), PanelCameraInitPos.y, PanelCameraInitPos.z);

                OnPageChanged();
                break;              
            }
        } 
        // Runs even when no aircraft matched, refreshing the labels for the current page.
        setScrollImages();

        // Shows the current aircraft, which can differ from the shown one when the shown one is
        // not purchased.
        if (AircraftIcon != null)
            AircraftIcon.spriteName = AircraftsData.Aircraft[Master.Aircraft].icon;

	    if (aircraftName !=null)
	        aircraftName.text = AircraftsData.Aircraft[Master.Aircraft].Title;
	
	}
    public virtual void Shop()
    {
        // Acts only in the lite version; otherwise the call does nothing.
        if ( Master.LiteVersion)
        {
            MenuViewShopAndMore.SourceMenu = MenuMaster.instance.ActiveMenuView.name;
            MenuViewShopAndMore.ProductID = AircraftsData.Aircraft[aircrafts[page]].productId;
        
            // Panel 0 for a purchased aircraft that needs an update, panel 1 otherwise.
            if ( AircraftsData.isAircraftPurchased(aircrafts[page]) && AircraftsData.aircraftNeedUpdate(aircrafts[page]))
                MenuViewShopAndMore.TargetPanel = 0;
            else
                MenuViewShopAndMore.TargetPanel = 1;

            MenuMaster.instance.LoadView("ShopAndMore");
        }

    }
    public virtual void OnPageChanged()
    {
  
        setScrollImages();

        // The shown aircraft is stored on every page change, purchased or not.
        Master.ShowedAircraft= aircrafts[page];
        PlayerPrefs.SetString("ShowedAircraft", Master.ShowedAircraft);

        // Only a purchased aircraft becomes the current aircraft.
        if ( AircraftsData.isAircraftPurchased(aircrafts[page]))
        {
            Master.Aircraft = aircrafts[page];
            PlayerPrefs.SetString("Aircraft",Master.Aircraft);

            if (AircraftIcon != null)
                AircraftIcon.spriteName = AircraftsData.Aircraft[Master.Aircraft].icon;

            if (aircraftName !=null)
                aircraftName.text = AircraftsData.Aircraft[Master.Aircraft].Title;
        }

        if (AircraftIcon != null && SetupEnable)
        {
            AircraftIcon.spriteName = AircraftsData.Aircraft[aircrafts[page]].icon;

            // Defaults when nothing is stored: fuel 0.5, passengers 0, load 0.
            Slider_AircraftSetup_StartFuel.value = PlayerPrefs.GetFloat("AircraftSetup_StartFuel" + aircrafts[page], 0.5f); 
            Slider_AircraftSetup_Passenger.value = PlayerPrefs.GetFloat("AircraftSetup_Passenger" + aircrafts[page], 0f);
            Slider_AircraftSetup_Load.value = PlayerPrefs.GetFloat("AircraftSetup_Load" + aircrafts[page], 0f);

            refreshDamageGraphics();
        }


    }
    public void DamageLevelClick()
    {
        // Counts clicks for analytics only; the stored level is handled separately.
        damage++;
        int value = PlayerPrefs.GetInt("AircraftSetup_Damage" + aircrafts[page], 0);
        // The stored level cycles 0, 1, 2, 3, then back to 0.
        value = ( value + 1) % 4 ;
        PlayerPrefs.SetInt("AircraftSetup_Damage" + aircrafts[page], value);             
         

        refreshDamageGraphics();
    }
    public void refreshDamageGraphics()
    {
        int value = PlayerPrefs.GetInt("AircraftSetup_Damage" + aircrafts[page], 0);
        // Looks up FAILUREPROB followed by the level, for example FAILUREPROB2.
        FailureDescription.text = Localization.Get("FAILUREPROB" + value.ToString());
        // damageLevelColors needs at least four entries, one per level.
        FailureIcon.color = this.damageLevelColors[value];
    }
	public void NextPage()
	{
		SetDraggingOff();
		// On the last page it wraps to page 0 instead of stopping.
		if ( page < pages -1)
		{
			page ++;
		}else
		{
		 	// Shifts by a whole cycle so the ease keeps moving forward: with 14 pages and pagesize
		 	// 1, x near -13 becomes +1 and then eases to 0.
		 	transform.localPosition = new Vector3(transform.localPosition.x + pages * pagesize,transform.localPosition.y, transform.localPosition.z);

            PanelCamera.localPosition = new Vector3(PanelCamera.localPosition.x + (pages * Offset), PanelCamera.localPosition.y , PanelCameraInitPos.z);

            if (VerticalList)
                VerticalList.transform.localPosition = new Vector3(VerticalList.transform.localPosition.x + (vOffset * pages), 0, 0);

		 	page = 0;
		}
        OnPageChanged();
	}

	public void PrevPage()
	{
		SetDraggingOff();
		if ( page > 0)
		{
			page --;
		}else		
		{
			// Mirror of the NextPage wrap: x near 0 becomes -pages * pagesize and eases toward the
			// last slot.
			transform.localPosition = new Vector3(transform.localPosition.x - pages * pagesize,transform.localPosition.y, transform.localPosition.z);

            PanelCamera.localPosition = new Vector3(PanelCamera.localPosition.x - (pages * Offset), PanelCamera.localPosition.y , PanelCameraInitPos.z);

            if (VerticalList)
                VerticalList.transform.localPosition = new Vector3(VerticalList.transform.localPosition.x - vOffset * pages, 0, 0);

			page = pages -1 ;
		}
        OnPageChanged();

	}

	protected void setScrollImages()
	{
        // Texts come from the aircraft data for the page shown, not from the current aircraft.
        LblAircraftTitle.GetComponent<UILabelWriter>().setText(string.Format("{0}", AircraftsData.Aircraft[aircrafts[page]].Title));
        if (LblAircraftFullDescription!=null)
            LblAircraftFullDescription.GetComponent<UILabelWriter>().setText(AircraftsData.Aircraft[aircrafts[page]].Description);
        if (LblAircraftFullDescription2 != null)
            LblAircraftFullDescription2.GetComponent<UILabelWriter>().setText(AircraftsData.Aircraft[aircrafts[page]].SubDecription);

        // The lock is hidden only for an aircraft that is purchased and needs no update; otherwise
        // the label offers an update or an unlock.
        lockIcon.isHide = AircraftsData.isAircraftPurchased(aircrafts[page]) && !AircraftsData.aircraftNeedUpdate(aircrafts[page]);
        if (!lockIcon.isHide)
        { 
            if (AircraftsData.isAircraftPurchased(aircrafts[page]) && AircraftsData.aircraftNeedUpdate(aircrafts[page]))
                lblShopUpdate.text = Localization.Get("STORE_UPDATE");
            else
                lblShopUpdate.text = Localization.Get("shop_unlock_now");
        }
 
	}

    public virtual void SetPage(float OffsetX, float OffsetY)
    {
        // Adds this object's world position to the offsets given.
        OffsetX += base.transform.position.x;
        OffsetY += base.transform.position.y;
        // With a combined x of -2.7 and pagesize 1, page becomes 2; OnPageChanged runs only when
        // that differs from the current page.
        if (page != Mathf.FloorToInt(Mathf.Abs(OffsetX) / pagesize))
        {
            page = Mathf.FloorToInt(Mathf.Abs(OffsetX) / pagesize);
            OnPageChanged();
        }
    }
    public void SetDraggingOff()
    {
        this.dragging = false;
        this.fingerId = -1;
        this.Slided   = false;

    }
    protected virtual void Update()
    {


        // Touch handling unless keyboard input is set; otherwise mouse handling.
        if (!Master.InputKeyboard)
        {
            if (Input.touches.Length > 0)//MOBILE
            {

                // Only the first touch is read each frame.
                Touch touch = Input.touches[0];

                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        // Touches beginning outside the band are ignored, and the rest of Update
                        // is skipped for that frame.
                        if (!rectBoundingBox.Contains(touch.position))
                        {
                            return;
                        }

                        if (!this.dragging)
                        {
                            this.fingerId = touch.fingerId;
                            // The start point is read from Input.mousePosition rather than
                            // touch.position, in the same units as firstX.
                            firstX   = new Vector2(Input.mousePosition.x / Screen.width, Input.mousePosition.y / (Screen.height / 2f));
                            this.dragging = true;
                        }
                        break;

                    case TouchPhase.Moved:
                        if (this.dragging && touch.fingerId == this.fingerId)
                        {
                            
                            // The larger axis of movement wins; vertical movement is negated, so a
                            // downward drag counts like a rightward one.
                            if (Mathf.Abs(touch.position.x / Screen.width - firstX.x) > Mathf.Abs(touch.position.y / (Screen.height / 2f) - firstX.y))
                            {
                            
                                deltaX = touch.position.x / Screen.width - firstX.x;
                            }
                            else
                            {
       					        deltaX = -touch.position.y / (Screen.height / 2f) + firstX.y;
                            }

                            // Movements of 0.05 or less are zeroed, so small jitters leave the
                            // carousel easing at rest.
                            if (Mathf.Abs(deltaX) > 0.05f)
                            {
                                this.Slided = true;
                            }
                            else
                            {
                                deltaX = 0;
                            }
                        }
                        
                        break;

                    case TouchPhase.Ended:
                        if (this.dragging && touch.fingerId == this.fingerId)
                        {
                            int oldPage = page;
 
                            // A drag over 0.2 goes back a page and one under -0.2 goes forward; at
                            // 1000 px width, moving right by 250 px gives 0.25, which means the
                            // previous page.
                            if ( deltaX > 0.2f)
                            {
                                oldPage = page - 1;
                            }else if( deltaX < -0.2f)
                            {
                                oldPage = page + 1;
                            }

                            if ( oldPage != page)
                            {
                                // Same whole-cycle wrap as PrevPage and NextPage, so the ease
                                // toward the new slot keeps the drag direction.
                                if ( oldPage < 0)
                                {
                                    transform.localPosition = new Vector3(transform.localPosition.x - pages * pagesize,transform.localPosition.y, transform.localPosition.z);


                                    PanelCamera.localPosition = new Vector3(PanelCamera.localPosition.x - (pages * Offset),PanelCamera.localPosition.y,PanelCameraInitPos.z);

                                    if (VerticalList)
                                        VerticalList.transform.localPosition = new Vector3(VerticalList.transform.localPosition.x - vOffset * pages, 0, 0);

                                    page = pages-1;
                                }else if(oldPage > pages -1)
                                {
                                    transform.localPosition = new Vector3(transform.localPosition.x + pages * pagesize,transform.localPosition.y, transform.localPosition.z);


                                    PanelCamera.localPosition = new Vector3(PanelCamera.localPosition.x + (pages * Offset),PanelCamera.localPosition.y,PanelCameraInitPos.z);
                                    
                                    if (VerticalList)
                                        VerticalList.transform.localPosition = new Vector3(VerticalList.transform.localPosition.x + vOffset * pages, 0, 0);

                                    page = 0;                               
                                }else
                                {
                                   page = oldPage; 
                                }
                                
                                OnPageChanged();
                            }

                            
                            // Ends the drag whether or not the page changed.
                            deltaX = 0;
                            this.fingerId = -1;
                            Slided = false;
                            dragging = false;
                        }
                        break;
                }

            }
        }else
        {
            //PC
            if (!this.dragging)
            {
                // The mouse path has no finger tracking; a press inside the band starts the drag.
                if (Input.GetMouseButtonDown(0))
                {
                    if (!rectBoundingBox.Contains(Input.mousePosition))
                    {
                        return;
                    }
                    firstX   = new Vector2(Input.mousePosition.x / Screen.width, Input.mousePosition.y / (Screen.height / 2f));
                    this.dragging = true;
                }
            }
            else
            {
                // On release, the same thresholds and wrap as the touch path apply.
                if (Input.GetMouseButtonUp(0))
                {
                    int oldPage = page;

                    if ( deltaX > 0.2f)
                    {
                        oldPage = page - 1;
                    }else if( deltaX < -0.2f)
                    {
                        oldPage = page + 1;
                    }

                    if ( oldPage != page)
                    {
                        if ( oldPage < 0)
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x - pages * pagesize,transform.localPosition.y, transform.localPosition.z);


                            PanelCamera.localPosition = new Vector3(PanelCamera.localPosition.x - (pages * Offset),PanelCamera.localPosition.y,PanelCameraInitPos.z);
      
                            if (VerticalList)
                                VerticalList.transform.localPosition = new Vector3(VerticalList.transform.localPosition.x - vOffset * pages, 0, 0);

                            page = pages-1;
                        }else if(oldPage > pages -1)
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x + pages * pagesize,transform.localPosition.y, transform.localPosition.z);


                            PanelCamera.localPosition = new Vector3(PanelCamera.localPosition.x + (pages * Offset),PanelCamera.localPosition.y,PanelCameraInitPos.z);

                            if (VerticalList)
                                VerticalList.transform.localPosition = new Vector3(VerticalList.transform.localPosition.x + vOffset * pages, 0, 0);

                            page = 0;                               
                        }else
                        {
                            page = oldPage; 
                        }

                        OnPageChanged();
                    }

                    deltaX = 0;

                    dragging = false;
                    Slided = false;
                    // Returns before the position update, so the ease starts on the next frame.
                    return;
                }


                // Same axis choice and vertical sign flip as the touch path.
                if (Mathf.Abs(Input.mousePosition.x / Screen.width - firstX.x) > Mathf.Abs(Input.mousePosition.y / (Screen.height / 2f) - firstX.y))
                {
                    deltaX = Input.mousePosition.x / Screen.width - firstX.x;
                }
                else
                {
                    deltaX = -Input.mousePosition.y / (Screen.height / 2f) + firstX.y;
                }

                // The threshold here is 0.01, and small values are not zeroed, so the strip
                // follows even tiny mouse moves.
                if (Mathf.Abs(deltaX) > 0.01f)
                {
                    Slided = true;
                }


            }
        }

        // At rest the strip eases toward the slot for page.
        if (deltaX == 0)
        {
            // Uses the real-time gap since the previous frame, which is not scaled by
            // Time.timeScale; Mathf.Lerp clamps the step at 1, so a long gap snaps to the slot.
            transform.localPosition = new Vector3(Mathf.Lerp(transform.localPosition.x, -page * pagesize, (Time.realtimeSinceStartup - lastTime) * 10), transform.localPosition.y, transform.localPosition.z);


            // The camera eases with Time.deltaTime, which is scaled by Time.timeScale.
            PanelCamera.localPosition = new Vector3(Mathf.Lerp(PanelCamera.localPosition.x, PanelCameraInitPos.x - page * Offset, Time.deltaTime * 10), PanelCamera.localPosition.y, PanelCameraInitPos.z);

            if (VerticalList)
                VerticalList.transform.localPosition = new Vector3(VerticalListOffset - vOffset * Mathf.Lerp(transform.localPosition.x, -page * pagesize, (Time.realtimeSinceStartup - lastTime) * 10), 0, 0);
        }
        else
        {
            // While dragging, the strip and camera follow deltaX directly from the page slot
            // instead of easing.
            transform.localPosition = new Vector3(-page * pagesize + deltaX, transform.localPosition.y, transform.localPosition.z);


            PanelCamera.localPosition = new Vector3(PanelCameraInitPos.x - (page * Offset) + deltaX * Offset, PanelCameraInitPos.y, PanelCameraInitPos.z);

            if (VerticalList)
                VerticalList.transform.localPosition = new Vector3(VerticalListOffset - (vOffset * (-page * pagesize + deltaX)), 0, 0);
        }

        // Stored for the next frame's real-time easing step.
        lastTime = Time.realtimeSinceStartup;
    }

    public void AircraftStartFuelChange()
    {
        // Counted only when the slider differs from the stored value; the new value is stored
        // either way.
        if (PlayerPrefs.GetFloat("AircraftSetup_StartFuel" + aircrafts[page], 0.5f) != Slider_AircraftSetup_StartFuel.value)
        {
            fuel++;
        }
        PlayerPrefs.SetFloat("AircraftSetup_StartFuel" + aircrafts[page], Slider_AircraftSetup_StartFuel.value);
    }
    public void AircraftPassengerChange()
    {
        if (PlayerPrefs.GetFloat("AircraftSetup_Passenger" + aircrafts[page], 0f) != Slider_AircraftSetup_Passenger.value)
        {
            passenger++;
        }
        PlayerPrefs.SetFloat("AircraftSetup_Passenger" + aircrafts[page], Slider_AircraftSetup_Passenger.value);
    }
    public void AircraftLoadChange()
    {
        if (PlayerPrefs.GetFloat("AircraftSetup_Load" + aircrafts[page], 0f) != Slider_AircraftSetup_Load.value)
        {
            load++;
        }
        PlayerPrefs.SetFloat("AircraftSetup_Load" + aircrafts[page], Slider_AircraftSetup_Load.value);
    }

    void OnDisable()
    {
        // Failure is reported after any click, while fuel, passenger and load are reported only
        // after more than one change.
        if (damage > 0)
            RAnalytics.DesignEvents(FROM,"Setup","Failure");

        if (fuel > 1)
            RAnalytics.DesignEvents(FROM,"Setup","Fuel");

        if (passenger > 1)
            RAnalytics.DesignEvents(FROM,"Setup","Passenger");

        if (load >1)
            RAnalytics.DesignEvents(FROM,"Setup","Load");
    }

}
