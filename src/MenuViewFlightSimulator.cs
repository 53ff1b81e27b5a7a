/*
 * Menu view that adds nothing to MenuViewWithScenarios.
 */
using UnityEngine;

public class MenuViewFlightSimulator : MenuViewWithScenarios
{}
