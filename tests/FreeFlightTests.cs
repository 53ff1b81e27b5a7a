using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A free flight in the simulator, with its loads and its random failures.</summary>
public class FreeFlightTests : LevelTest
{
    static int Failures()
    {
        return FrameLoop.Logs.Count(l => l.StartsWith("Damage:"));
    }

    [Fact]
    public void TheSimulatorCarriesTheChosenLoadsAndFailsAtTheChosenChanceOnly()
    {
        Master.Aircraft = "R340";
        PlayerPrefs.SetFloat("AircraftSetup_StartFuelR340", 0.8f);
        PlayerPrefs.SetFloat("AircraftSetup_PassengerR340", 0.5f);
        PlayerPrefs.SetFloat("AircraftSetup_LoadR340", 0.2f);
        RW_Main.Init();
        Master.WeatherEngine = "settings";
        LevelScene level = LevelScene.Boot(PlayBox.GetFlightSimulator(FlightSimulator.FlightSimulatorType.Land, false));

        AircraftsData.AircraftData data = AircraftsData.Aircraft["R340"];
        Assert.IsType<Level_FlightSimulator>(level.Level);
        Assert.Equal(data.maxPax * 70 * 0.5f + data.maxKgLoad * 0.2f, level.Aircraft.fuelManager.extraMass, 3);
        Assert.Equal(0.8f, level.Aircraft.fuelManager.getTankRatio(), 3);

        level.StartMission();
        Assert.False(((Level_FlightSimulator)level.Level).TimeHider.isHide);
        Assert.IsType<LevelStep_FlightSimulator>(level.Level.Steps.Single());
        level.Run(2f);
        Assert.Equal(eAereoState.INVOLO, level.Aircraft.Stato);
        Assert.Equal(0, Failures());

        // Each failure lowers the chance by 0.005%: level 1 (0.01% a roll) fails twice at most.
        PlayerPrefs.SetInt("AircraftSetup_DamageR340", 1);
        for (int i = 0; i < 400000; i++)
            level.Aircraft.damageManager.DamagePool();
        Assert.Equal(2, Failures());

        // A chance of 100% per step: the next step in flight fails something.
        PlayerPrefs.SetInt("AircraftSetup_DamageR340", 10000);
        FrameLoop.Step();
        Assert.True(Failures() > 0);
    }

    [Fact]
    public void ATakeOffIsDoneOnlyOnceItHasLeftTheGroundAndStoppedAtThePlansLastAirport()
    {
        PlayerPrefs.SetString("UserFlightPlan", "LIPX");
        RW_Main.Init();
        Master.WeatherEngine = "settings";
        LevelScene level = LevelScene.Boot(PlayBox.GetFlightSimulator(FlightSimulator.FlightSimulatorType.TakeOff, false));
        level.StartMission();
        Aircraft aircraft = level.Aircraft;
        level.Run(1f);
        Assert.Equal(eAereoState.ATTERRATOBASE, aircraft.Stato);
        Assert.Equal("LIPX", aircraft.AtterratoIn);
        Assert.NotNull(level.Level.CurrentStep);

        // Off the ground and back at LIPX, the plan's one airport.
        aircraft.Stato = eAereoState.INVOLO;
        Assert.True(level.RunUntil(() => level.Level.CurrentStep == null, 2f));
        Assert.Equal("LIPX", aircraft.AtterratoIn);
        Assert.True(level.RunUntil(() => Master.GameState == eGameState.WIN, 5f));
    }

    [Fact]
    public void AFlightAtLevelZeroAfterOneWhoseGearFailedStartsWithNoFailure()
    {
        Master.Aircraft = "R340";
        RW_Main.Init();
        Master.WeatherEngine = "settings";
        // A failure at each step until the gear fails, then a take-off at level 0 in another copy of the prefab.
        PlayerPrefs.SetInt("AircraftSetup_DamageR340", 10000);
        LevelScene level = LevelScene.Boot(PlayBox.GetFlightSimulator(FlightSimulator.FlightSimulatorType.Land, false));
        level.StartMission();
        Assert.True(level.RunUntil(() => level.Aircraft.damageManager.gear.isCurrentyDamaged, 5f));

        PlayerPrefs.SetInt("AircraftSetup_DamageR340", 0);
        level = LevelScene.Boot(PlayBox.GetFlightSimulator(FlightSimulator.FlightSimulatorType.TakeOff, false));
        level.StartMission();
        Assert.False(level.Aircraft.damageManager.gear.isCurrentyDamaged);
    }
}
