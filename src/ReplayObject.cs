using UnityEngine;

/// <summary>
/// An object of the level that is recorded for the replay. At start it joins
/// Level.ActiveLevel.ReplayObjectList; Level_Replay then asks it for one frame about 30 times a
/// second and plays the frames back through SetReplayFrame. The base records and applies the
/// world position and angles; subclasses add their own state.
/// </summary>
public class ReplayObject : MonoBehaviour
{
	/// <summary>
	/// Events that happened since the last recorded frame; the recorded frame takes them and
	/// clears the string.
	/// </summary>
	protected string PendingReplayEvents = string.Empty;

	protected virtual void Start()
	{
		Level.ActiveLevel.ReplayObjectList.Add(gameObject);
	}

	public virtual ObjectFrame RecordReplayFrame()
	{
		ObjectFrame frame = new ObjectFrame
		{
			Position = transform.position,
			EulerAngles = transform.eulerAngles
		};
		return frame;
	}

	public virtual void SetReplayFrame(ObjectFrame Frame)
	{
		transform.position = Frame.Position;
		transform.eulerAngles = Frame.EulerAngles;
	}

	/// <summary>
	/// Puts the object at the frame the replay starts from.
	/// </summary>
	public virtual void InitReplay(ObjectFrame Frame)
	{
		SetReplayFrame(Frame);
	}
}
