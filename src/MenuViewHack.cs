/*
 * View holding slider and label references assigned in the inspector; Home switches back to the
 * Home view through MenuMaster.
 */
using UnityEngine;

public class MenuViewHack : MenuView
{
	public UISlider Unlockmission;
	public UISlider ProLite;
	public UISlider ADS;
	public UISlider EngineStart;
	
	public UISlider antiZFightingSlider;
	public UILabel antiZFightingLabel;
	
	public UISlider antiZFightingSlider1;
	public UILabel antiZFightingLabel1;
	
	public void Home()
	{
		MenuMaster.instance.LoadView("Home");
	}
	
	public void ChangeAntiZFighting()
	{
	}
	
	public void ChangeAntiZFighting2()
	{
	}
	
	public void TestHeyzap()
	{
		
	}
}
