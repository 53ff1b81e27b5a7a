/// <summary>
/// Repairing a failed landing gear (the cockpit's repair command runs
/// AircraftBase.TryRepairGear, which holds the gear UNLOCK while it tries): accomplished once the
/// gear is sound again, or, with attemptOnly, once an attempt has been made, whatever its outcome,
/// as when the mission goes on to tell the player the gear cannot be saved.
/// </summary>
public class LevelStep_GearRepair : LevelStep
{
	private bool attemptOnly;
	private bool attempting;
	private bool attempted;

	public LevelStep_GearRepair(TextMessageEntity _message, bool _attemptOnly) : this(_message, _attemptOnly, null, null, null)
	{
	}

	public LevelStep_GearRepair(TextMessageEntity _message, bool _attemptOnly, string _tutorialControlName, string _tutorialVerb) : this(_message, _attemptOnly, _tutorialControlName, _tutorialVerb, null)
	{
	}

	public LevelStep_GearRepair(TextMessageEntity _message, bool _attemptOnly, string _tutorialControlName, string _tutorialVerb, TextMessagePool _messagePool) : base(_message, _messagePool, _tutorialControlName, _tutorialVerb)
	{
		attemptOnly = _attemptOnly;
	}

	public override void Init()
	{
		base.Init();
		attempting = false;
		attempted = false;
	}

	public override void Update()
	{
		bool unlocked = InputManager.ActiveInputManager.StatoLandingGear == eGearState.UNLOCK;
		if (attempting && !unlocked)
		{
			attempted = true;
		}
		attempting = unlocked;
		base.Update();
	}

	public override bool isAccomplished()
	{
		return !Level.ActiveLevel.ActiveAircraft.damageManager.gear.isCurrentyDamaged || (attemptOnly && attempted);
	}
}
