using UnityEngine;

/// <summary>
/// A two-position switch of the cockpit panels, such as the engine switches EngineSwitch1 to
/// EngineSwitch4 of panel 1 and the APU and anti-ice switches of panel 4. Checked is its position
/// (true = on); a click flips it. A switch of an engine (engine from 0) starts in the position of
/// that engine as the level set it and hands each new position to it through
/// InputManager.setEngineSwitch; one of another system (function) hands it to that system's command
/// (InputManager.setApu, setAntiIce). Setting Checked from code, as the aircraft does when it turns
/// an engine off itself, only moves the switch.
/// </summary>
public class SingleControlManager_Switch : SingleControlManager
{
	public enum Function { None, Apu, AntiIce }

	public bool Checked;
	public int engine = -1;
	public Function function;

	void Start()
	{
		if (engine >= 0)
		{
			Checked = Level.ActiveLevel.ActiveAircraft.goEngineManager[engine].CurrentEngineState != Engine.EngineState.Off;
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
	}
}
