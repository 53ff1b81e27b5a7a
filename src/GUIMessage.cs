using UnityEngine;

/// <summary>
/// The message box of the flight, held by Manager: it shows a text with the co-pilot's
/// expression. A message is being processed for its duration (game time, so a pause holds it);
/// then the box hides if the message asks for it, otherwise the text stays until the next
/// message or Stop.
/// </summary>
public class GUIMessage : MonoBehaviour
{
	public UILabel Label;
	public UISprite ExpressionSprite;

	private float duration;
	private float timeElapsed;
	private bool processing;
	private bool hideAtEnd;

	void Update()
	{
		if (!processing)
		{
			return;
		}

		timeElapsed += Time.deltaTime;
		if (timeElapsed >= duration)
		{
			processing = false;
			if (hideAtEnd)
			{
				Hide();
			}
		}
	}

	/// <summary>
	/// Step messages: normal expression, the text stays after its time.
	/// </summary>
	public void DisplayMessage(string text, float duration)
	{
		DisplayMessage(text, duration, TextMessageEntity.DefaultExpression, false);
	}

	public void DisplayMessage(string text, float duration, string expression, bool hideAtEnd)
	{
		gameObject.SetActive(true);

		Label.text = text;
		ExpressionSprite.spriteName = expression;

		this.duration = duration;
		this.hideAtEnd = hideAtEnd;
		timeElapsed = 0f;
		processing = true;
	}

	public bool isProcessingAMessage()
	{
		return processing;
	}

	/// <summary>
	/// Ends the message on screen at once and hides the box.
	/// </summary>
	public void Stop()
	{
		processing = false;
		Hide();
	}

	private void Hide()
	{
		Label.text = string.Empty;
		gameObject.SetActive(false);
	}
}
