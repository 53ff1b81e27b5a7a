using UnityEngine;

/// <summary>
/// One step of a level's guided sequence (Level.Steps). Level.SetStep calls Init, then
/// DisplayStartMessage unless the step is already accomplished; Level.FixedUpdate calls Update on
/// the current step every frame, and Update moves the level on (Level.NextStep) once the step is
/// accomplished. The base step is a plain message: it is accomplished once its message has been
/// shown. Subclasses override isAccomplished with their own condition, which must tell the
/// present state even for a step that is not running, since missions also poll steps as monitors.
/// </summary>
public class LevelStep
{
	/// <summary>
	/// Message shown when the step starts; null shows nothing.
	/// </summary>
	public TextMessageEntity message;

	/// <summary>
	/// Phase the step belongs to, stamped by LevelPhase.Add; analytics and the missions'
	/// LateUpdate checks read it.
	/// </summary>
	public int levelPhaseID;

	/// <summary>
	/// Seconds from the start of the step to its audio clip and message.
	/// </summary>
	public float delayFromStart;

	/// <summary>
	/// Clip under Audio/ played on the radio when the step starts; empty plays none.
	/// </summary>
	public string audioClipName;

	/// <summary>
	/// Seconds from the audio clip to the message.
	/// </summary>
	public float delayFromAudioClip;

	/// <summary>
	/// Control ("{panel}_{name}", or a tutorial's name) shown and highlighted with tutorialVerb
	/// together with the message; null or empty for none.
	/// </summary>
	public string tutorialControlName;
	public string tutorialVerb;

	/// <summary>
	/// Hints shown in turn, once the start message has been shown, while the step is not
	/// accomplished.
	/// </summary>
	protected TextMessagePool messagePool;

	protected float startTime;
	protected SingleControlManager tutorialControl;
	private bool messageSkipped;

	public LevelStep(TextMessageEntity _message) : this(_message, null, null, null)
	{
	}

	public LevelStep(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb) : this(_message, null, _tutorialControlName, _tutorialVerb)
	{
	}

	public LevelStep(TextMessageEntity _message, TextMessagePool _messagePool, string _tutorialControlName, string _tutorialVerb)
	{
		message = _message;
		messagePool = _messagePool;
		tutorialControlName = _tutorialControlName;
		tutorialVerb = _tutorialVerb;
	}

	/// <summary>
	/// Called each time the step becomes the current one; a step can run more than once when a
	/// mission rebuilds its sequence.
	/// </summary>
	public virtual void Init()
	{
		startTime = Time.time;
		messageSkipped = false;
		tutorialControl = null;
	}

	public virtual void DisplayStartMessage()
	{
		if (!string.IsNullOrEmpty(tutorialControlName))
		{
			tutorialControl = Manager.instance.getControl(tutorialControlName);
		}
		Level.ActiveLevel.StartDisplayCurrentstepMessage(delayFromStart, audioClipName, delayFromAudioClip, message, tutorialControl, tutorialVerb);
	}

	public virtual void Update()
	{
		if (isAccomplished())
		{
			Stop();
			Level.ActiveLevel.NextStep();
		}
		else if (messagePool != null && isMessageShown())
		{
			messagePool.ShowIfCan();
		}
	}

	public virtual bool isAccomplished()
	{
		return isMessageShown();
	}

	/// <summary>
	/// The step is left: a tutorial overlay it opened is hidden again. Cockpit controls it pointed
	/// at stay visible, since the lessons reveal them one by one.
	/// </summary>
	public virtual void Stop()
	{
		if (tutorialControl != null && tutorialControlName.StartsWith("Tutorial_"))
		{
			tutorialControl.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The message box's skip: a start message already on screen is cut short and counts as
	/// shown.
	/// </summary>
	public virtual void skipIfCan()
	{
		if (message != null && !messageSkipped && Time.time >= startTime + delayFromStart + delayFromAudioClip && Manager.instance.GUIMessage.isProcessingAMessage())
		{
			Manager.instance.GUIMessage.Stop();
			messageSkipped = true;
		}
	}

	/// <summary>
	/// True once the start message has had its time on screen (delays included) and the message
	/// box is free again, or once it was skipped. Level shows the message after the two delays and
	/// the box keeps it for message.duration.
	/// </summary>
	protected bool isMessageShown()
	{
		if (messageSkipped)
		{
			return true;
		}
		float shownUntil = startTime + delayFromStart + delayFromAudioClip;
		if (message != null)
		{
			shownUntil += message.duration;
		}
		return Time.time >= shownUntil && !Manager.instance.GUIMessage.isProcessingAMessage();
	}
}
