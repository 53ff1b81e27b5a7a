using UnityEngine;

/// <summary>
/// A two-position switch of the cockpit panels, such as the engine switches EngineSwitch1 to
/// EngineSwitch4 of panel 1 and the APU and anti-ice switches of panel 4. Checked is its position
/// (true = on); a click flips it. A switch of an engine (engine from 0) starts in the position of
/// that engine's switch (on after a fire stopped it) and hands each new position to it through
/// InputManager.setEngineSwitch; one of another system (function) hands it to that system's command
/// (InputManager.setApu, setAntiIce). Setting Checked from code, as the aircraft does when it turns
/// an engine off itself, only moves the switch. The switches of the RN123's nose (OptionA) and ramp
/// (OptionB) doors and of the fuel dumps of panel 4 open or close them (setAircraftOptionA/B,
/// setDefuelLeft/Right) from where the aircraft has them, and a door's shows where the aircraft
/// has it, which refuses to open one unless at rest; the gear switches of panels 2 and 0 (Gear)
/// work the gear as the gear key does.
/// </summary>
public class SingleControlManager_Switch : SingleControlManager
{
	public enum Function { None, Apu, AntiIce, OptionA, OptionB, DefuelLeft, DefuelRight, Gear }

	public bool Checked;
	public int engine = -1;
	public Function function;

	void Start()
	{
		if (engine >= 0)
		{
			Checked = Level.ActiveLevel.ActiveAircraft.goEngineManager[engine].SwitchOn;
		}
	}

	void Update()
	{
		if (function == Function.OptionA)
		{
			Checked = Level.ActiveLevel.ActiveAircraft.OptionA;
		}
		else if (function == Function.OptionB)
		{
			Checked = Level.ActiveLevel.ActiveAircraft.OptionB;
		}
	}

	public void OnClick()
	{
		hideEvidence();
		Checked = !Checked;
		if (engine >= 0)
		{
			InputManager.ActiveInputManager.setEngineSwitch(engine, Checked);
		}
		else if (function == Function.Apu)
		{
			InputManager.ActiveInputManager.setApu(Checked);
		}
		else if (function == Function.AntiIce)
		{
			InputManager.ActiveInputManager.setAntiIce(Checked);
		}
		else if (function == Function.OptionA)
		{
			// The aircraft shuts a door that may not open, and the level closes the dumps when another
			// panel is shown: these switch from the aircraft's position.
			Checked = !Level.ActiveLevel.ActiveAircraft.OptionA;
			InputManager.ActiveInputManager.setAircraftOptionA(Checked);
		}
		else if (function == Function.OptionB)
		{
			Checked = !Level.ActiveLevel.ActiveAircraft.OptionB;
			InputManager.ActiveInputManager.setAircraftOptionB(Checked);
		}
		else if (function == Function.DefuelLeft)
		{
			Checked = !Level.ActiveLevel.ActiveAircraft.DefuelLeft;
			InputManager.ActiveInputManager.setDefuelLeft(Checked);
		}
		else if (function == Function.DefuelRight)
		{
			Checked = !Level.ActiveLevel.ActiveAircraft.DefuelRight;
			InputManager.ActiveInputManager.setDefuelRight(Checked);
		}
		else if (function == Function.Gear)
		{
			// As the gear key (KeyBinder): in flight the gear goes up, or down below 150; above 150 it
			// stays up and the GearLimit notice shows.
			InputManager input = InputManager.ActiveInputManager;
			if (input.StatoAereo == eAereoState.ATTERRATO && input.StatoLandingGear == eGearState.DOWN)
			{
				input.AnimLandingGearUp();
			}
			else if (input.StatoAereo == eAereoState.ATTERRATO && input.StatoLandingGear == eGearState.UP)
			{
				if (StateManager.ActiveStateManager.Speed < 150.0f)
				{
					input.AnimLandingGearDown();
				}
				else
				{
					Level.ActiveLevel.showGenericInfoEvidence("GearLimit");
				}
			}
		}
	}
}
