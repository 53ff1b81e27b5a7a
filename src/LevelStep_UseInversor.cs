/// <summary>
/// Slowing down with the thrust reversers: accomplished while the reverse lever is engaged and the
/// speed (m/s) is down to the given value. Slowing down without them does not count.
/// </summary>
public class LevelStep_UseInversor : LevelStep
{
	private float speed;

	public LevelStep_UseInversor(TextMessageEntity _message, float _speed) : base(_message)
	{
		speed = _speed;
	}

	public override bool isAccomplished()
	{
		return InputManager.ActiveInputManager.Inversori > 0f && StateManager.ActiveStateManager.Speed <= speed;
	}
}
