using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One recorded frame of the replay: the frame of each object of Level.ActiveLevel.ReplayObjectList,
/// keyed by its GameObject, as its ReplayObject recorded it. Level_Replay records about 30 a second
/// and plays them back in order.
/// </summary>
public class ReplayFrame
{
	public Dictionary<GameObject, ObjectFrame> ObjectFrames = new Dictionary<GameObject, ObjectFrame>();
}
