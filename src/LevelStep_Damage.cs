/// <summary>
/// Breaks the aircraft systems named in the mask when the step starts, then passes on. With a
/// Damage given, that object (with its repair chances) takes the place of each system's damage
/// record, as it comes; otherwise the system's own record is marked damaged.
/// </summary>
public class LevelStep_Damage : LevelStep
{
	private DamagesManager.DamageMask mask;
	private Damage damage;

	public LevelStep_Damage(DamagesManager.DamageMask _mask) : this(_mask, null)
	{
	}

	public LevelStep_Damage(DamagesManager.DamageMask _mask, Damage _damage) : base(null)
	{
		mask = _mask;
		damage = _damage;
	}

	public override void Init()
	{
		base.Init();
		DamagesManager manager = Level.ActiveLevel.ActiveAircraft.damageManager;
		apply(DamagesManager.DamageMask.SpeedSensor, ref manager.speedSensor);
		apply(DamagesManager.DamageMask.AltitudeSensor, ref manager.altitudeSensor);
		apply(DamagesManager.DamageMask.ASM, ref manager.asm);
		apply(DamagesManager.DamageMask.LeftTank, ref manager.leftTank);
		apply(DamagesManager.DamageMask.RightTank, ref manager.rightTank);
		apply(DamagesManager.DamageMask.AirBrake, ref manager.airBrake);
		apply(DamagesManager.DamageMask.Gear, ref manager.gear);
		apply(DamagesManager.DamageMask.Flaps, ref manager.flaps);
		apply(DamagesManager.DamageMask.Turn, ref manager.turn);
		apply(DamagesManager.DamageMask.Inversor, ref manager.inversor);
		apply(DamagesManager.DamageMask.Deflate, ref manager.wheelDeflated);
		apply(DamagesManager.DamageMask.Rudder, ref manager.rudder);
		apply(DamagesManager.DamageMask.Brake, ref manager.brake);
		apply(DamagesManager.DamageMask.Radar, ref manager.radar);
	}

	public override bool isAccomplished()
	{
		return true;
	}

	private void apply(DamagesManager.DamageMask system, ref Damage record)
	{
		if ((mask & system) == 0)
		{
			return;
		}
		if (damage != null)
		{
			record = damage;
		}
		else
		{
			record.isCurrentyDamaged = true;
		}
	}
}
