using UnityEngine;

/// <summary>
/// Controls the aircraft viewer screen, where a title bar and a locker strip slide between open and
/// closed as the Setup or Info pads are toggled. Update animates toward targetMode over 0.3
/// seconds, fading the title background, narrowing the camera field of view and moving the camera
/// in step with how far the panel is closed. Pad handlers ignore presses while an animation runs
/// and activate the matching panel, while select or buy either leaves the screen or, in the lite
/// version, opens the shop for the shown aircraft.
/// </summary>
public class MenuViewAircraft : MenuView {

	/// <summary>
	/// Source tag passed with the analytics events this view sends.
	/// </summary>
	private string FROM = "MAINMENU";
	
	private const float PANEL_OPEN = -29;
	private const float PANEL_CLOSE = -337;
	private const int MOVEAMOUNT = 308;
	private const float EFFECT_TIME = 0.3f;
	private Vector3 CAMERA_MOVE = new Vector3(0, -3, 0);
	
	/* Aircraft Title Mover */
	public static bool fromFreeFlight = false;
	public UILabel LblAircraftTitle;
	public UIAnchor scrollBarAnchor;
	
	
	public Camera aereoCamera;
	public UIWidget lblAircraftTitleBackground;
	private Vector3 cameraFrom;
	int target = 1;
	
	
	public SlideAircraft slider;
	public GameObject SetupPanel;
	public GameObject InfoPanel;
	
	public UIWidget SetupPad;
	public UIWidget InfoPad;
	
	private PanelMode currentMode;
	private PanelMode targetMode;
	
	public LockerHider lockerHider;
	
	public float lockerHiderClose;
	public float lockerHiderOpen;
	
	void Awake () {
		cameraFrom = aereoCamera.transform.position;
		LblAircraftTitle.transform.localPosition = Vector3.up * PANEL_CLOSE;
		lockerHider.height = lockerHiderClose;
		// The title background starts fully transparent, which matches the closed position.
		lblAircraftTitleBackground.color = new Color( lblAircraftTitleBackground.color.r, lblAircraftTitleBackground.color.g, lblAircraftTitleBackground.color.b, 0);
	}
	
	public override void InitView() {
        base.InitView();

		// A free-flight entry tags events "MAINMENU"; any other entry tags them "FLIGHTSIM".
		if ( fromFreeFlight ) {
			FROM = "MAINMENU";
		} else {
			FROM = "FLIGHTSIM";
		}
	}
	
	public void Home() {
		if ( fromFreeFlight ) {
			MenuMaster.instance.LoadView("FlightSimulator");
		} else {
			MenuMaster.instance.LoadView("Home");
		}
	}
	
	public void AircraftSelectOrBuy() {
		if ( AircraftsData.isAircraftPurchased(Master.ShowedAircraft) ) {
			if ( fromFreeFlight ) {
				MenuMaster.instance.LoadView("FlightSimulator");
			} else {
				MenuMaster.instance.LoadView("Home");
			}
		} else {
			// Unpurchased aircraft only lead to the shop in the lite version, opening panel 1 with
			// this aircraft's product ID; otherwise the press does nothing.
			if (Master.LiteVersion) {
			RAnalytics.DesignEvents(FROM, "Info","UnlockNow",Master.ShowedAircraft);
			MenuViewShopAndMore.SourceMenu = MenuMaster.instance.ActiveMenuView.name;
			MenuViewShopAndMore.ProductID = AircraftsData.Aircraft[ Master.ShowedAircraft ].productId;
			MenuViewShopAndMore.TargetPanel = 1;
			MenuMaster.instance.LoadView("ShopAndMore");
			}
			
		}
	}
	
	public void SetupPress() {
		// Toggles between two touch-zone and scrollbar-offset layouts.
		if ( target == 0 ) {
			target = 1;
			slider.RebuondTouchZone(0, 1f);
			scrollBarAnchor.relativePixelOffset = new Vector2(0,66);
		} else {
			target = 0;
			slider.RebuondTouchZone(0.45f, 0.5f);
			scrollBarAnchor.relativePixelOffset = new Vector2(0,414);
		}
		
		moving = true;
	}
	
	private enum PanelMode {
		CLOSE,
		INFO,
		SETUP
	}
	
	private bool moving;
	private float positionTime;
	void Update() {
		if ( targetMode != currentMode ) {
			positionTime += Time.deltaTime;
			// Reaches 1 after 0.3 seconds; the lerp starts from the current position each frame,
			// so motion eases out before the final snap.
			float percent = Mathf.Clamp01(positionTime / EFFECT_TIME);
			
			float lockerTarget = lockerHiderOpen;
			float target = PANEL_OPEN;
			if ( targetMode == PanelMode.CLOSE ) {
				target = PANEL_CLOSE;
				lockerTarget = lockerHiderClose;
			}
			
			// A direct swap between Info and Setup first runs a closing pass.
			if ( targetMode == PanelMode.INFO && currentMode == PanelMode.SETUP || targetMode == PanelMode.SETUP && currentMode == PanelMode.INFO ) {
				target = PANEL_CLOSE;
				lockerTarget = lockerHiderClose;
			}
			
			float position = Mathf.Lerp(LblAircraftTitle.transform.localPosition.y, target, percent);
			lockerHider.height = Mathf.Lerp(lockerHider.height, lockerTarget, percent);
			
			if ( percent == 1 ) {
				position = target;
				if ( targetMode == PanelMode.CLOSE ) {
					slider.RebuondTouchZone(0.1f, 0.9f);
				}
				// currentMode follows the target only when one side is CLOSE; a swap instead ends
				// in CLOSE with the timer reset, so the next frames open the new panel.
				if ( targetMode == PanelMode.CLOSE || currentMode == PanelMode.CLOSE ) {
					currentMode = targetMode;
				}
				// La situazione rara in cui si apre uno e chiude l'altro
				if ( targetMode == PanelMode.INFO && currentMode == PanelMode.SETUP || targetMode == PanelMode.SETUP && currentMode == PanelMode.INFO ) {
					if ( targetMode == PanelMode.INFO ) {
						SetupPanel.gameObject.SetActive(false);
						InfoPanel.gameObject.SetActive(true);	
					} else {
						SetupPanel.gameObject.SetActive(true);
						InfoPanel.gameObject.SetActive(false);
					}
					currentMode = PanelMode.CLOSE;
					positionTime = 0;
				}
			}
			LblAircraftTitle.transform.localPosition = Vector3.up * (position);
			// distance is 0 fully open (-29) and 1 fully closed (-337); halfway gives about 0.5,
			// so alpha 0.5, a field of view of 40 and the camera 1.5 units below its start.
			float distance = (position - PANEL_OPEN) / -MOVEAMOUNT;
			
			lblAircraftTitleBackground.color = new Color( lblAircraftTitleBackground.color.r, lblAircraftTitleBackground.color.g, lblAircraftTitleBackground.color.b, 1f - distance);
			aereoCamera.fieldOfView = 50f - (20 * distance);
			aereoCamera.transform.position = Vector3.Lerp(cameraFrom + CAMERA_MOVE, cameraFrom, distance);
		}
	}
	
	public void CloseOpen_Setup() {
		// Presses are ignored until the running animation finishes.
		if ( targetMode != currentMode  ) return;
		positionTime = 0;
		SetupPad.color = PadColors_Active;
		InfoPad.color = PadColors_Deactive;
		// When Info is settled open, Setup replaces it at once, without animation.
		if ( targetMode == currentMode && currentMode == PanelMode.INFO ) {
			SetupPanel.gameObject.SetActive(true);
			InfoPanel.gameObject.SetActive(false);	
			targetMode = currentMode = PanelMode.SETUP;
			return;
		}
		
		// Closes an open Setup; otherwise opens it from closed, logging the view and setting the
		// touch zone to 0.5, 0.5.
		if ( currentMode == PanelMode.SETUP ) {
			targetMode = PanelMode.CLOSE;
			SetupPad.color = PadColors_Deactive;
		} else {
			RAnalytics.DesignEvents(FROM,"Setup","View");
			slider.RebuondTouchZone(0.5f, 0.5f);
			targetMode = PanelMode.SETUP;
		}
		// Panels are swapped here only when starting from closed, so a closing pass keeps the
		// current panel visible.
		if ( currentMode == PanelMode.CLOSE ) {
			SetupPanel.gameObject.SetActive(true);
			InfoPanel.gameObject.SetActive(false);
		}
	}
	
	public void CloseOpen_Info() {
		// Mirrors CloseOpen_Setup for the Info pad, without the analytics event.
		if ( targetMode != currentMode  ) return;
		positionTime = 0;
		SetupPad.color = PadColors_Deactive;
		InfoPad.color = PadColors_Active;
		if ( targetMode == currentMode && currentMode == PanelMode.SETUP ) {
			SetupPanel.gameObject.SetActive(false);
			InfoPanel.gameObject.SetActive(true);
			targetMode = currentMode = PanelMode.INFO;
			return;
		}
		
		if ( currentMode == PanelMode.INFO ) {
			targetMode = PanelMode.CLOSE;
			InfoPad.color = PadColors_Deactive;
		} else {
			slider.RebuondTouchZone(0.5f, 0.5f);
			targetMode = PanelMode.INFO;
		}
		if ( currentMode == PanelMode.CLOSE ) {
			SetupPanel.gameObject.SetActive(false);
			InfoPanel.gameObject.SetActive(true);
		}
	}
	
	public Color PadColors_Active;
	public Color PadColors_Deactive;
	
}
