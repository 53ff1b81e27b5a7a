/*
 * Menu of scenarios: InitView refreshes the purchase state of every scenario menu before the base
 * setup, and Home opens the Home view.
 */
using UnityEngine;

public class MenuViewWithScenarios : MenuView
{
    public ScenarioMenu[] scenariosMenus;
    
    public UIButtonKeysE btnHome;
    public UIButtonKeysE btnNext;
    public UIButtonKeysE btnPrev;

    public void Home()
    {
        MenuMaster.instance.LoadView("Home");
    }

    public override void InitView()
    {
        foreach (var m in scenariosMenus)
        {
            m.refreshPurchaseState();
        }
        base.InitView();
    }

}
