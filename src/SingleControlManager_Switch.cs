using UnityEngine;

/// <summary>
/// A two-position switch of the cockpit panels, such as the engine switches EngineSwitch1 to
/// EngineSwitch4 of panel 1. Checked is its position (true = on); a click flips it. A switch of an
/// engine (engine from 0) starts in the position of that engine as the level set it and hands each
/// new position to it through InputManager.setEngineSwitch; setting Checked from code, as the
/// aircraft does when it turns an engine off itself, only moves the switch.
/// </summary>
public class SingleControlManager_Switch : SingleControlManager
{
	public bool Checked;
	public int engine = -1;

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
	}
}
