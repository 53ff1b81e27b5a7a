/*
 * Switches between a fixed set of menu views, keeping one active at a time, and loads scenes.
 * LoadView picks the named view, calls PreCloseView on the other visible views and starts the
 * cross-fade. CrossFadeMiddle then closes those views and initializes the chosen one. Nothing in
 * this class calls CrossFadeMiddle or CrossFadeEnd, so the fade has to trigger them while
 * MenuViewToLoad is still set. LoadViewImmediate does the whole swap in one call. Awake publishes
 * the component as the static instance, and views reach the menu through it.
 */
using UnityEngine;

public class MenuMaster : MonoBehaviour
{
	public string StartView;
	public MenuView[] Views;
	public MenuCrossFade CrossFade;
	public GameObject Loading;
	public AudioClip[] AudioClips;
	public Camera NGUICamera;
	[HideInInspector]
	public static MenuMaster instance;
	[HideInInspector]
	public MenuView MenuViewToLoad;
	[HideInInspector]
	public MenuView ActiveMenuView;
	
	protected virtual void Awake()
	{
		instance=this;
		
		// The ad object is created only for the lite version with ads enabled; the Find keeps a
		// second copy from being made when the scene already has one.
		if(Master.LiteVersion && Master.Ads)
		{
			GameObject iAd=GameObject.Find("iAD");
			if(iAd==null)
			{
				iAd= (GameObject)GameObject.Instantiate(Resources.Load("Menu/iAD")) as GameObject;
				// This is a static call on the iAD type, not on the local iAd, and it runs only
				// when a new instance was just created.
				iAD.StaticLoadInterstitial();
			}
		}
	}

    protected virtual void Start()
	{
		 // An empty StartView leaves every view as the scene set it, with nothing loaded.
		 if (!string.IsNullOrEmpty(StartView))
		{
			LoadView(StartView);
		}
	}
	
	/// <summary>
	/// Linear search by GameObject name; the first match wins, and an unknown name gives null.
	/// </summary>
	public MenuView GetView(string ViewName)
	{
		
			foreach (MenuView Menu in Views)
			{
				if (Menu.name == ViewName)
				{
					return Menu;
				}
			}
			return null;
		
	}
	
	public void LoadView(string ViewName)
	{
		
			// The reset means an unknown name, or the name of the view already active, leaves
			// MenuViewToLoad null and starts no fade.
			MenuViewToLoad = null;
			foreach (MenuView Menu in Views)
			{
				// Asking for the current view does nothing; for example, LoadView("Home") while
				// Home is active changes nothing.
				if (Menu.name == ViewName && Menu != ActiveMenuView)
				{
					MenuViewToLoad = Menu;
					foreach (MenuView Menu2 in Views)
					{
						if (Menu2 != MenuViewToLoad && Menu2.gameObject.activeSelf)
						{
							// PreCloseView only hides Main, so the outgoing views stay active
							// until CrossFadeMiddle closes them.
							Menu2.PreCloseView();
						}
					}
		
					CrossFade.CrossFade();
		
					break;
				}
			}
		
	}
	
	void CrossFadeMiddle()
	{
		foreach (MenuView Menu in Views)
		{
		 	// Every visible view except the incoming one is closed, and its tweens are rewound so
		 	// they play from the start when it opens again.
		 	if (Menu != MenuViewToLoad && Menu.gameObject.activeSelf)
		 	{
				foreach(UITweener twin in Menu.GetComponentsInChildren<UITweener>())
				{
					twin.ResetToBeginning();
				}
				Menu.CloseView();
			}
		}
		ActiveMenuView = MenuViewToLoad;
		ActiveMenuView.InitView();
		
		// Clearing it ends the swap, so a later LoadView starts from a clean state.
		MenuViewToLoad = null;
	}
	
	void CrossFadeEnd()
	{
		// DontRequireReceiver lets views that have no CrossFadeEnd handler ignore the message
		// without an error.
		ActiveMenuView.gameObject.SendMessage("CrossFadeEnd",SendMessageOptions.DontRequireReceiver); 
	}
	
	/// <summary>
	/// Same swap as LoadView with no fade. If the name is unknown, or already active, the error is
	/// logged and no view is changed.
	/// </summary>
	public void LoadViewImmediate(string ViewName)
	{
		
		Debug.Log("LoadViewImmediate:"+ViewName+"  currentView:"+( ActiveMenuView == null ? "null" : ActiveMenuView.name ));
		
			MenuViewToLoad = null;
			foreach (MenuView Menu in Views)
			{
				if (Menu.name== ViewName && Menu != ActiveMenuView)
				{
					MenuViewToLoad = Menu;
					foreach (MenuView Menu2 in Views)
					{
						if (Menu2 != MenuViewToLoad && Menu2.gameObject.activeSelf)
						{
							Menu2.PreCloseView();
						}
					}
					
					break;
				}
			}
		
			foreach (MenuView Menu in Views)
			{
			 	// The close step also checks MenuViewToLoad, so a failed lookup leaves the current
			 	// views open.
			 	if (MenuViewToLoad != null && Menu != MenuViewToLoad && Menu.gameObject.activeSelf)
			 	{
					foreach(UITweener twin in Menu.GetComponentsInChildren<UITweener>())
					{
						twin.ResetToBeginning();
					}
					Menu.CloseView();
				}
			}
			// On a failed lookup, the object and every view name are logged before the error, to
			// make a mistyped name easy to spot.
			if (MenuViewToLoad == null) 
			{
				Debug.Log(gameObject);
				foreach (MenuView Menu in Views)
					Debug.Log(Menu.name);
				Debug.LogError("Menu non trovato:"+ViewName);
				return;
			}
			ActiveMenuView = MenuViewToLoad;
			ActiveMenuView.InitView();
			
			MenuViewToLoad = null;
		
	}
	
	/// <summary>
	/// Keeps the screen awake and shows the large activity indicator before the load;
	/// MenuMasterMenu.Start stops the indicator in the next menu scene.
	/// </summary>
	public static void PlaySceneLevel(string Scene)
	{
			Debug.Log("Play scene "+Scene);
			
			InputManager.ActiveInputManager.ScreenSleepNever();
			
			Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
			Handheld.StartActivityIndicator();
			
			if(QualitySet.forceMemoryRelease)
				Resources.UnloadUnusedAssets();
			
			Application.LoadLevel(Scene);
	}
}
