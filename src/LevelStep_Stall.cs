/// <summary>
/// Stall recovery, put in front of the current step by Level.isStallInProgress: accomplished as
/// soon as the aircraft is out of the stall, whether or not its message has been shown.
/// </summary>
public class LevelStep_Stall : LevelStep
{
	public LevelStep_Stall(TextMessageEntity _message, TextMessagePool _messagePool) : base(_message, _messagePool, null, null)
	{
	}

	/// <summary>
	/// The stall warning and, while the stall lasts, recovery hints every 10 seconds.
	/// </summary>
	public static LevelStep_Stall getWithDefaultMessages()
	{
		return new LevelStep_Stall(TextMessageEntity.CreateLocalized("msg_mss_stall"),
			new TextMessagePool(10f,
				TextMessageEntity.CreateLocalized("msg_mss_stall_sol_a"),
				TextMessageEntity.CreateLocalized("msg_mss_stall_sol_b")));
	}

	public override bool isAccomplished()
	{
		return !Level.ActiveLevel.ActiveAircraft.Stallo;
	}
}
