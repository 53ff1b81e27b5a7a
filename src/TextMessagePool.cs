/*
 * Shows a set of hint messages in turn, at most one per minSecondsBetweenMessage and never while
 * the GUI is busy.
 */
using UnityEngine;

public class TextMessagePool
{
	private GUIMessage guiMessage;

	private TextMessageEntity[] messages;

	public float minSecondsBetweenMessage;

	private float nextValidTimeToShowMessage;

	private int nextMessageIndex;

	public TextMessagePool(float _minSecondsBetweenMessage, params TextMessageEntity[] _messages)
	{
		guiMessage = Manager.instance.GUIMessage;
		messages = _messages;
		minSecondsBetweenMessage = _minSecondsBetweenMessage;
		nextValidTimeToShowMessage = 0f;
	}

	public bool ShowIfCan()
	{
		// Zero means no message has been shown yet, so the first call is not held back by time.
		if (nextValidTimeToShowMessage == 0f)
		{
			nextValidTimeToShowMessage = Time.time;
		}
		if (Time.time < nextValidTimeToShowMessage)
		{
			return false;
		}
		if (guiMessage.isProcessingAMessage())
		{
			return false;
		}
		messages[nextMessageIndex].Show();
		// Wraps round: with three messages, index 2 goes back to 0.
		nextMessageIndex = (nextMessageIndex + 1) % messages.Length;
		nextValidTimeToShowMessage = Time.time + minSecondsBetweenMessage;
		return true;
	}
}
