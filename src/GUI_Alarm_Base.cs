using UnityEngine;

/// <summary>
/// Base for alarm lights; subclasses supply isInAlarm and the widget colour changes only on state
/// transitions.
/// </summary>
public class GUI_Alarm_Base : UpdateEveryBase { // Only If widget <= 4 && target fps < 40 use this ! Opposite is allow
	public Color offColor, onColor; // Should be used prefab swiches but becuase I need script...
	public bool pulse;
	public float pulseFrequency =0.4f;
	private bool lastState;
	private UIWidget widget;

	void Awake () {
		widget = GetComponent<UIWidget>();	
		widget.color = offColor;
	}
	protected virtual bool isInAlarm()
	{
		return false;
	}
	
	protected override void UpdateEvery () {
		bool alarm = isInAlarm();
		// Pulsing forces the light off during the first half of each period, e.g. 0.4 s gives 0.2
		// s on, 0.2 s off.
		if (pulse && (Time.time%pulseFrequency)<(pulseFrequency/2))
			alarm = false;
		if (alarm != lastState)
		{
			lastState = alarm;
			widget.color = (alarm)?onColor:offColor;
			
		}
	}
}
