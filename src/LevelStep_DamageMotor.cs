/// <summary>
/// An engine failure, made when the step starts; the step then passes on. Stop shuts the engine
/// down (it can be started again) after taking amount off its efficiency, Damage only takes amount
/// off (at 0 the engine stops), Explode sets it on fire, destroyed.
/// </summary>
public class LevelStep_DamageMotor : LevelStep
{
	public enum DamageType
	{
		Stop,
		Damage,
		Explode
	}

	private int engineIndex;
	private DamageType damageType;
	private float amount;

	public LevelStep_DamageMotor(int _engineIndex, DamageType _damageType) : this(_engineIndex, _damageType, 0f)
	{
	}

	public LevelStep_DamageMotor(int _engineIndex, DamageType _damageType, float _amount) : base(null)
	{
		engineIndex = _engineIndex;
		damageType = _damageType;
		amount = _amount;
	}

	public override void Init()
	{
		base.Init();
		Engine engine = Level.ActiveLevel.ActiveAircraft.goEngineManager[engineIndex];
		switch (damageType)
		{
			case DamageType.Stop:
				engine.BrokeEngine(amount);
				engine.state = Engine.EngineState.Off;
				break;
			case DamageType.Damage:
				engine.BrokeEngine(amount);
				break;
			case DamageType.Explode:
				engine.FireEngine();
				break;
		}
	}

	public override bool isAccomplished()
	{
		return true;
	}
}
