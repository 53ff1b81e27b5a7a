using UnityEngine;

/// <summary>
/// Fuel asymmetry: accomplished once fuel moved between the tanks has brought them level again,
/// their filled fractions within 0.05 of each other.
/// </summary>
public class LevelStep_ASY : LevelStep
{
	private const float maxRatioDifference = 0.05f;

	public LevelStep_ASY(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb) : base(_message, _tutorialControlName, _tutorialVerb)
	{
	}

	public override bool isAccomplished()
	{
		FuelManager fuel = Level.ActiveLevel.ActiveAircraft.fuelManager;
		return Mathf.Abs(fuel.getTankRatio(FuelManager.TankPosition.Left) - fuel.getTankRatio(FuelManager.TankPosition.Right)) <= maxRatioDifference;
	}
}
