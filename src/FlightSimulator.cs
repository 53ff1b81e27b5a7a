/*
 * Builds the starting description of a flight-simulator session from the current flight plan: a
 * scenario with airport ident, reverse-runway flag and relative start position, a weather set, and
 * an aircraft start state. GetFlightSimulator is the only creation path, since the constructor is
 * private, and it returns null when the flight plan has no points.
 */
using System;
using UnityEngine;

public class FlightSimulator
{
	public enum FlightSimulatorType
	{
		TakeOff,
		Land,
		FastLand
	}

	public FlightSimulatorType type;

	public ChallengerScenario scenario;

	public RW_Weather weatherCondition;

	public RW_Airport airport;

	private ChallengerAircraftState aereoState;

	public ChallengerAircraftState AereoState
	{
		get
		{
			return aereoState;
		}
	}

	private FlightSimulator(ChallengerScenario _scenario, RW_Weather _weatherCondition, ChallengerAircraftState _aircraftState, FlightSimulatorType _type)
	{
		type = _type;
		aereoState = _aircraftState;
		scenario = _scenario;
		weatherCondition = _weatherCondition;
		// The airport is resolved from the scenario's ident, so scenario must be assigned first.
		airport = RW_Main.getAirport(scenario.airportIdent);
	}

	public static FlightSimulator GetFlightSimulator(FlightSimulatorType _type, bool reverse)
	{
		if (RW_Main.FlightPlan.Points.Count == 0)
		{
			return null;
		}
		// Random weather is the default; the "settings" engine replaces it with configured
		// weather, and the "real" engine takes the origin's weather for take-off and the
		// destination's otherwise, moved to the current UTC time.
		RW_Weather random = RW_Weather.GetRandom();
		if (Master.WeatherEngine == "settings")
		{
			random = RW_Weather.GetFromSettings();
		}
		if (Master.WeatherEngine == "real")
		{
			random = ((_type != FlightSimulatorType.TakeOff) ? RW_Main.FlightPlan.GetDestinationWeather() : RW_Main.FlightPlan.GetOriginWeather());
			random.UpdateDateTimeTo(DateTime.UtcNow);
		}
		if (_type == FlightSimulatorType.TakeOff)
		{
			// Take-off starts at the first plan point on the ground with zero radial, altitude,
			// speed and gear values; whether the engines run comes from
			// Master.EngineStartedAtFlightSimulator.
			string ident = RW_Main.FlightPlan.Points[0].Ident;
			ChallengerAircraftState challengerAircraftState = new ChallengerAircraftState(false, Master.EngineStartedAtFlightSimulator);
			challengerAircraftState.startTankLeft = 0.5f;
			challengerAircraftState.startTankRight = 0.5f;
			float startAltitudeFt = 0f;
			float startRadialDeg = 0f;
			float startSpeedKnots = 0f;
			float currentGearState = 0f;
			ChallengerRelativePosition relativePosition = new ChallengerRelativePosition(false, startRadialDeg, startAltitudeFt, startSpeedKnots, currentGearState);
			ChallengerScenario scenario = new ChallengerScenario(ident, reverse, relativePosition);
			return new FlightSimulator(scenario, random, challengerAircraftState, _type);
		}
		if (_type == FlightSimulatorType.FastLand)
		{
			string ident2 = RW_Main.FlightPlan.Points[RW_Main.FlightPlan.Points.Count - 1].Ident;
			ChallengerAircraftState challengerAircraftState2 = new ChallengerAircraftState(true, true);
			challengerAircraftState2.startTankLeft = 0.5f;
			challengerAircraftState2.startTankRight = 0.5f;
			// Unity's integer Random.Range excludes its maximum: the radial is -5 to 4, the speed
			// value adds another -5 to 4 to it for -10 to 8, altitude is fixed at 5000 and gear is
			// 0 to 99.
			float num = UnityEngine.Random.Range(-5, 5);
			float startSpeedKnots2 = num + (float)UnityEngine.Random.Range(-5, 5);
			float startAltitudeFt2 = 5000f;
			float currentGearState2 = UnityEngine.Random.Range(0, 100);
			ChallengerRelativePosition relativePosition2 = new ChallengerRelativePosition(true, num, startAltitudeFt2, startSpeedKnots2, currentGearState2);
			// Only values 51 to 99 pass, so the reversed runway is chosen 49 times in 100.
			ChallengerScenario scenario2 = new ChallengerScenario(ident2, UnityEngine.Random.Range(0, 100) > 50, relativePosition2);
			return new FlightSimulator(scenario2, random, challengerAircraftState2, _type);
		}
		if (_type == FlightSimulatorType.Land)
		{
			string ident3 = RW_Main.FlightPlan.Points[RW_Main.FlightPlan.Points.Count - 1].Ident;
			ChallengerAircraftState challengerAircraftState3 = new ChallengerAircraftState(true, true);
			challengerAircraftState3.startTankLeft = 0.5f;
			challengerAircraftState3.startTankRight = 0.5f;
			// Same pattern with wider ranges: radial -45 to 44, speed value -90 to 88, altitude
			// 9000 to 12999 and gear 0 to 1999.
			float num2 = UnityEngine.Random.Range(-45, 45);
			float startSpeedKnots3 = num2 + (float)UnityEngine.Random.Range(-45, 45);
			float startAltitudeFt3 = 9000 + UnityEngine.Random.Range(0, 4000);
			float currentGearState3 = UnityEngine.Random.Range(0, 2000);
			ChallengerRelativePosition relativePosition3 = new ChallengerRelativePosition(true, num2, startAltitudeFt3, startSpeedKnots3, currentGearState3);
			ChallengerScenario scenario3 = new ChallengerScenario(ident3, UnityEngine.Random.Range(0, 100) > 50, relativePosition3);
			return new FlightSimulator(scenario3, random, challengerAircraftState3, _type);
		}
		UnityEngine.Debug.LogError("FLIGHT SIM MODE Non implementato");
		return null;
	}
}
