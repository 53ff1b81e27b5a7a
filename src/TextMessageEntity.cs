/*
 * Localized on-screen message carrying its display duration, sprite name, urgency and
 * end-of-display hiding. Every CreateLocalized overload forwards to the five-argument one, where a
 * duration of -1 means the duration is derived from text length. Show hands the values to the GUI
 * message display.
 */
using System;
using UnityEngine;

public class TextMessageEntity
{
	public enum MessageUrgency
	{
		Normal,
		Moderate,
		Priority
	}

	public enum Expression
	{
		Normal
	}

	public MessageUrgency urgency;

	public string text = string.Empty;

	public float duration = 6f;

	public string expression = string.Empty;

	public bool hideAtEnd = true;

	public static string DefaultExpression = "co_normal";

	public static string getSpriteNameFromExpression(Expression expression)
	{
		// Indexed by the enum value, so Normal (0) maps to co_normal.
		string[] array = new string[2] { "co_normal", "empty" };
		return array[(int)expression];
	}

	public static TextMessageEntity CreateLocalized(string _text)
	{
		return CreateLocalized(_text, Expression.Normal, MessageUrgency.Normal, -1f, false);
	}

	public static TextMessageEntity CreateLocalized(string _text, float _duration)
	{
		return CreateLocalized(_text, Expression.Normal, MessageUrgency.Normal, _duration, false);
	}

	public static TextMessageEntity CreateLocalized(string _text, Expression _expression, MessageUrgency _urgency)
	{
		return CreateLocalized(_text, _expression, _urgency, -1f, false);
	}

	public static TextMessageEntity CreateLocalized(string _text, Expression _expression)
	{
		return CreateLocalized(_text, _expression, MessageUrgency.Normal, -1f, false);
	}

	public static TextMessageEntity CreateLocalized(string _text, Expression _expression, MessageUrgency _urgency, float _duration, bool _hideAtEnd)
	{
		TextMessageEntity textMessageEntity = new TextMessageEntity();
		if (string.IsNullOrEmpty(_text))
		{
			// A null or empty key yields empty text shown for 6 seconds.
			textMessageEntity.text = string.Empty;
			textMessageEntity.duration = 6f;
		}
		else
		{
			textMessageEntity.text = Localization.Get(_text);
			// Integer division: a 50-character text lasts 3 + 3 = 6 seconds, or 6 + 5 = 11 when
			// the language is Chinese.
			textMessageEntity.duration = 3 + textMessageEntity.text.Length / 15;
			if (Localization.language.Equals("chinese", StringComparison.OrdinalIgnoreCase))
			{
				textMessageEntity.duration = 6 + textMessageEntity.text.Length / 9;
			}
		}
		// Any explicit duration other than -1 overrides the computed one.
		if (_duration != -1f)
		{
			textMessageEntity.duration = _duration;
		}
		textMessageEntity.urgency = _urgency;
		textMessageEntity.expression = getSpriteNameFromExpression(_expression);
		textMessageEntity.hideAtEnd = _hideAtEnd;
		return textMessageEntity;
	}

	public void Show()
	{
		Manager.instance.GUIMessage.DisplayMessage(text, duration, expression, hideAtEnd);
	}
}
