/*
 * In-flight HUD view. On the view button, a tap shorter than 0.3 s changes the camera view, and a
 * hold past 0.3 s switches to the base view from Update. Keyboard shortcuts work only when the
 * game is not paused. Skip ends the mission as a win once per level. The weather and time editors
 * exclude each other and disable touch camera and cockpit input while open. TimeAccPressed toggles
 * between 1x and 3x speed.
 */
using UnityEngine;

public class MenuViewInGame : MenuView
{
	public SingleControlManager BtnView;
	
	public GameObject SkipButton;
	
	public GameObject MeteoEditor;
	
	public GameObject TimeEditor;
	
	public GameObject SetupEditor;
	
	public GameObject MeteoButton;
	public GameObject TimeButton;
	
	/// <summary>
	/// Zero means no press is pending; OnViewPress sets it on press down.
	/// </summary>
	float pressTime=0;
	
	public override void InitView()
	{
		base.InitView();
	}
	
	public void Pause()
	{
		if(!Master.Paused)
		{
			InputManager.ActiveInputManager.SetPaused();
		}else
		{
			InputManager.ActiveInputManager.SetResumed();
		}
		
	}
	
	public void OnViewPress(bool pressed)
	{
		if(pressed)
		{
			pressTime = Time.realtimeSinceStartup;
		}else{
			
			
			// A release within 0.3 s counts as a tap.
			if(Time.realtimeSinceStartup - pressTime < 0.3f)
			{
				InputManager.ActiveInputManager.SetViewChanged();
			}
			
			pressTime = 0;
		}
	}
	
	void Update()
	{
		// Clearing pressTime first makes the hold action fire once; on the later release the
		// elapsed time since 0 is large, so no tap is counted.
		if(pressTime>0 && (Time.realtimeSinceStartup - pressTime) >0.3f )
		{
			pressTime=0;
			//DO ON PRESS
			InputManager.ActiveInputManager.SetViewBase();
		}
		if(!Master.Paused && Master.InputKeyboard)
		{
			if(Input.GetButtonDown("KeyView") && BtnView.gameObject.activeSelf)
			{
				InputManager.ActiveInputManager.SetViewChanged();
			}
			
			// Pausing from the keyboard needs the view button to be active.
			if(Input.GetKeyUp(KeyCode.Escape) || Input.GetButtonUp("KeyPause"))
			{
				if(BtnView.gameObject.activeSelf)
				{
					InputManager.ActiveInputManager.SetPaused();
				}
			}
			
			// The same KeyPause release can both pause and skip in one frame when both buttons are
			// active.
			if(Input.GetButtonUp("KeyPause") && SkipButton.gameObject.activeSelf)
			{
				Skip();
			}
		}
	}
	
	public void CrossFadeEnd()
	{
	}
	
	public MapInGame mapInGame;
	
	public void MapSelectionChanged(MapPin pin)
	{
		mapInGame.MapSelectionChanged(pin);
	}
	
	public void Skip()
	{
		// skipPressed makes this run once per level; MenuViewEnd also reads it to decide on an
		// interstitial.
		if(Level.ActiveLevel.skipPressed)
		{
			return;
		}
		Level.ActiveLevel.skipPressed=true;
		SkipButton.SetActive(false);
		// If the aircraft has exploded, skip only hides the button; otherwise Win runs unless the
		// game is already won, and the summary shows either way.
		if(Level.ActiveLevel.ActiveAircraft.Stato!=eAereoState.ESPLOSO )
		{
			if(Master.GameState !=eGameState.WIN)
				Level.ActiveLevel.Win();
			Level.ActiveLevel.ShowWinSummary();
		}
	}
	
	public void ShowMeteoInterface()
	{
		// A second press closes the editor, so the button toggles it.
		if(MeteoEditor.activeSelf){
			HideMeteoInterface();
			return;
		}
		
		// Opening the weather editor closes the time editor, which also restores input before it
		// is disabled again below.
		if(TimeEditor.activeSelf)
		{
			HideTimeInterface();
		}
		
		MeteoEditor.SetActive(true);
		
		Level.ActiveLevel.touchCamera.InteractionEnabled=false;
		Level.ActiveLevel.cockpitTouch.InteractionEnabled=false;
	}
	
	public void HideMeteoInterface()
	{
		MeteoEditor.SetActive(false);
		Level.ActiveLevel.touchCamera.InteractionEnabled=true;
		Level.ActiveLevel.cockpitTouch.InteractionEnabled=true;
	}
	
	
	public void ShowTimeInterface()
	{
		if(TimeEditor.activeSelf)
		{
			HideTimeInterface();
			return;
		}
		
		if(MeteoEditor.activeSelf)
		{
			HideMeteoInterface();
		}
		
		TimeEditor.SetActive(true);
		Level.ActiveLevel.touchCamera.InteractionEnabled=false;
		Level.ActiveLevel.cockpitTouch.InteractionEnabled=false;
	}
	
	public void HideTimeInterface()
	{
		TimeEditor.SetActive(false);
		Level.ActiveLevel.touchCamera.InteractionEnabled=true;
		Level.ActiveLevel.cockpitTouch.InteractionEnabled=true;
	}
	
	public void EnableSkip()
	{
		// Hides the mission timer when one exists.
		if(Level.ActiveLevel.missionTimer!=null && Level.ActiveLevel.gameObject!=null)
			Level.ActiveLevel.missionTimer.gameObject.SetActive(false);
		
		// After skip is enabled, the weather and time buttons and editors go away, and the hide
		// calls turn touch and cockpit input back on.
		MeteoButton.SetActive(false);
		TimeButton.SetActive(false);
		
		HideMeteoInterface();
		HideTimeInterface();
		SkipButton.SetActive(true);
	}
	
	public void SetupInterface()
	{
		// Input state is read after the toggle, so input is enabled exactly when the editor is
		// hidden.
		SetupEditor.SetActive(!SetupEditor.activeSelf);
		Level.ActiveLevel.touchCamera.InteractionEnabled=!SetupEditor.activeSelf;
		Level.ActiveLevel.cockpitTouch.InteractionEnabled=!SetupEditor.activeSelf;
	}
	
	public void TimeAccPressed()
	{
		// Any scale above 1 returns to 1; anything else, including 0, becomes 3.
		if(Time.timeScale>1f)
			Time.timeScale=1f;
		else Time.timeScale=3f;
	}
}
