using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keyboard bindings of the cockpit actions. Each binding is kept in PlayerPrefs under the action's
/// code ("KeyBrake", ...) as the name of its KeyCode ("B"); Load reads them, writing the default
/// of each action that has none, or of every action when asked to.
/// </summary>
public class InputKeys
{
	/// <summary>
	/// The actions (the codes of the Keys menu, and the help key) with their default keys.
	/// </summary>
	static string[,] defaultKeys = new string[,] {
		//Engine
		{ "KeyThrottleUp", "W" },
		{ "KeyThrottleDown", "S" },
		{ "KeyThrottleUp2", "E" },
		{ "KeyThrottleDown2", "D" },
		{ "KeyThrottleUp3", "R" },
		{ "KeyThrottleDown3", "F" },
		{ "KeyThrottleUp4", "T" },
		{ "KeyThrottleDown4", "G" },
		{ "KeyFlapsUp", "Q" },
		{ "KeyFlapsDown", "A" },
		{ "KeyGear", "L" },
		{ "KeyGearFront", "I" },
		{ "KeyGearBack", "K" },
		{ "KeyGearLeft", "J" },
		{ "KeyGearRight", "O" },
		{ "KeyBrake", "B" },
		{ "KeyRudderLeft", "Z" },
		{ "KeyRudderRight", "X" },
		{ "KeyEngineSwitch1", "Alpha1" },
		{ "KeyEngineSwitch2", "Alpha2" },
		{ "KeyEngineSwitch3", "Alpha3" },
		{ "KeyEngineSwitch4", "Alpha4" },
		{ "KeyEngineStart1", "Alpha5" },
		{ "KeyEngineStart2", "Alpha6" },
		{ "KeyEngineStart3", "Alpha7" },
		{ "KeyEngineStart4", "Alpha8" },
		{ "KeyEngineFire1", "F1" },
		{ "KeyEngineFire2", "F2" },
		{ "KeyEngineFire3", "F3" },
		{ "KeyEngineFire4", "F4" },
		{ "KeyFuelMoveL", "F5" },
		{ "KeyFuelMoveR", "F6" },
		{ "KeyFuelJetL", "F7" },
		{ "KeyFuelJetR", "F8" },
		{ "KeyAPU", "P" },
		{ "KeyASM", "M" },
		{ "KeyOptionA", "N" },
		{ "KeyOptionB", "V" },
		{ "KeyILSRunway", "C" },

		//Autopilot
		{ "KeyAutoSPDUp", "Keypad7" },
		{ "KeyAutoSPDDown", "Keypad4" },
		{ "KeyAutoSPDOn", "Keypad1" },

		{ "KeyAutoHDGUp", "Keypad8" },
		{ "KeyAutoHDGDown", "Keypad5" },
		{ "KeyAutoHDGOn", "Keypad2" },

		{ "KeyAutoALTUp", "Keypad9" },
		{ "KeyAutoALTDown", "Keypad6" },
		{ "KeyAutoALTOn", "Keypad3" },

		{ "KeyAutoVSUp", "KeypadPlus" },
		{ "KeyAutoVSDown", "KeypadMinus" },
		{ "KeyAutoVSOn", "KeypadEnter" },

		{ "KeyAutoSelector", "Keypad0" },

		{ "KeyAutoTime", "Tab" },

		{ "KeyHelp", "H" }
	};

	static Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>();

	/// <summary>
	/// Reads every binding from PlayerPrefs. With setDefaults every action gets its default key
	/// back first (the Keys menu's reset); otherwise only the actions with no binding get it.
	/// </summary>
	public static void Load(bool setDefaults = false)
	{
		keys.Clear();
		for (int i = 0; i < defaultKeys.GetLength(0); i++)
		{
			string code = defaultKeys[i, 0];
			if (setDefaults || !PlayerPrefs.HasKey(code))
			{
				PlayerPrefs.SetString(code, defaultKeys[i, 1]);
			}
			keys[code] = toKeyCode(PlayerPrefs.GetString(code));
		}
	}

	/// <summary>
	/// The key bound to the action; KeyCode.None for an action that is not known.
	/// </summary>
	public static KeyCode getKeyCodeOf(string code)
	{
		KeyCode keyCode;
		if (keys.TryGetValue(code, out keyCode))
		{
			return keyCode;
		}
		return KeyCode.None;
	}

	static KeyCode toKeyCode(string name)
	{
		KeyCode keyCode;
		if (Enum.TryParse(name, out keyCode))
		{
			return keyCode;
		}
		return KeyCode.None;
	}
}
