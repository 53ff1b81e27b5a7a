/*
 * Exit confirmation: KeyPause or Exit quits the application, and Escape or Back returns to Home.
 */
using UnityEngine;

public class MenuViewExit : MenuView
{
	public void Back()
	{
		MenuMaster.instance.LoadView("Home");
	}
	public void Exit()
	{
		Application.Quit();
	}
	
	void Update()
	{
		if(Input.GetButtonUp("KeyPause"))
		{
			Exit();
		}
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Back();
		}
	}
}
