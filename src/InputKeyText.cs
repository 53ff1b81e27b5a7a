using System;
using UnityEngine;

/// <summary>
/// One row of the Keys menu: LblKey shows the key bound to the action KeyPrefCode (InputKeys). A
/// click on the row waits for the next key pressed and binds it to the action, saved under the
/// action's code in PlayerPrefs and read back through InputKeys.Load; Escape gives up waiting and
/// keeps the binding.
/// </summary>
public class InputKeyText : MonoBehaviour {

	public string KeyPrefCode;
	public UILabel LblKey;

	private bool waitingKey;

	void OnEnable()
	{
		Reload();
	}

	/// <summary>
	/// Shows the key bound now, and stops waiting for a new one.
	/// </summary>
	public void Reload()
	{
		waitingKey = false;
		LblKey.text = InputKeys.getKeyCodeOf(KeyPrefCode).ToString();
	}

	public void OnClick()
	{
		waitingKey = true;
		LblKey.text = "?";
	}

	void Update()
	{
		if (!waitingKey)
		{
			return;
		}
		foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
		{
			// Only keyboard keys: the mouse and joystick codes come after them.
			if (key == KeyCode.None || key >= KeyCode.Mouse0 || !Input.GetKeyDown(key))
			{
				continue;
			}
			if (key != KeyCode.Escape)
			{
				PlayerPrefs.SetString(KeyPrefCode, key.ToString());
				InputKeys.Load();
			}
			Reload();
			return;
		}
	}
}
