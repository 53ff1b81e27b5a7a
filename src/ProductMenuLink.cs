/*
 * Holds a menu target and a scenario target, both set once by the constructor.
 */
using UnityEngine; 

public class ProductMenuLink
{
    public string menuTarget;
    public string scenarioTarget;

    public ProductMenuLink(string menu, string scenario)
    {
        this.menuTarget = menu;
        this.scenarioTarget = scenario;
    }
}
