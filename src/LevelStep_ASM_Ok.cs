/// <summary>
/// Accomplished while the stability system works: switched on and not damaged. Mission 0102 polls
/// it to find out whether a damaged ASM has come back.
/// </summary>
public class LevelStep_ASM_Ok : LevelStep
{
	public LevelStep_ASM_Ok(TextMessageEntity _message) : base(_message)
	{
	}

	public override bool isAccomplished()
	{
		Aircraft aircraft = Level.ActiveLevel.ActiveAircraft;
		return aircraft.AsmOn && !aircraft.damageManager.asm.isCurrentyDamaged;
	}
}
