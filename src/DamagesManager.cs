/*
 * Keeps one Damage record per aircraft subsystem and rolls random in-flight failures. Each
 * DamagePool call made while the aircraft is INVOLO rolls a failure chance taken from
 * Master.FlightSimulatorFailureProbability and lowered by every earlier failure. On a hit it draws
 * one mask from the list of failures available for the current aircraft type. For every flag in
 * that mask it marks the matching record as damaged; engine flags instead break the matching
 * engine. Setting IceCondition notifies the active aircraft straight away.
 */
using System.Collections.Generic;
public class DamagesManager
{
    /// <summary>
    /// Powers of two, so one list entry may combine flags, for example LeftTank | RightTank = 24
    /// damages both tanks in a single roll. The values 2048 and 4096 are not assigned.
    /// </summary>
    [System.FlagsAttribute]
    public enum DamageMask
    {
        None = 0,
        SpeedSensor = 1,
        AltitudeSensor = 2,
        ASM = 4,
        LeftTank = 8,
        RightTank = 16,
        AirBrake = 32,
        Gear = 64,
        Engine1 = 128,
        Engine2 = 256,
        Engine3 = 512,
        Engine4 = 1024,
        Flaps = 8192,
        Turn=16384,
        Inversor=32768,
        Deflate=65536,
        Rudder=131072,
        Brake=262144,
        Radar = 524288,
    }

    public DamagesManager()
    {

    }
    public enum GearInvolved
    {
        Front,
        Right,
        Left,
        Back
    }
    /// <summary>
    /// Changed only when a Gear failure is rolled; until then it reads Front.
    /// </summary>
    public GearInvolved gearInvolved=GearInvolved.Front;

    public Damage gear=new Damage();
    public Damage leftTank = new Damage();
    public Damage rightTank = new Damage();

    public Damage speedSensor = new Damage();
    public Damage altitudeSensor = new Damage();
    public Damage asm = new Damage();
    public Damage airBrake = new Damage();
    public Damage brake = new Damage();
    public Damage flaps = new Damage();

    public Damage inversor = new Damage();
    public Damage turn = new Damage();

    public Damage control = new Damage();
    public Damage wheelDeflated = new Damage();

    public Damage rudder = new Damage();

    public Damage radar = new Damage();

    protected bool iceCondition;
    /// <summary>
    /// The setter calls updateIceCondition on every assignment, even when the value is unchanged,
    /// so an active level and aircraft must exist.
    /// </summary>
    public bool IceCondition
    {
        get
        {
            return iceCondition;
        }
        set
        {
            iceCondition=value;
            Level.ActiveLevel.ActiveAircraft.updateIceCondition();
        }
    }

    public void Init()
    {
        rudder.rendered = false;
    }

    /// <summary>
    /// Fetched for Master.Aircraft on the first failure and reused for every later roll.
    /// </summary>
    List<DamageMask> damages;

    /// <summary>
    /// Number of failures rolled so far; each one lowers the next chance.
    /// </summary>
    int damageCount = 0;
    public void DamagePool()
    {
        // Failures are rolled only while the aircraft is in flight.
        if (Level.ActiveLevel.ActiveAircraft.Stato != eAereoState.INVOLO) return;
        
        // The result is a percentage compared against 0–100. With a setting of 50 the chance is
        // 0.5% per call, then 0.495% after one failure. After 100 failures it reaches 0, and since
        // the roll is never below 0, no more failures occur.
        float ProbabilityOfDamage = Master.FlightSimulatorFailureProbability*0.01f-(damageCount*0.005f);
        if (UnityEngine.Random.Range(0f, 100f) < ProbabilityOfDamage)
        {
            damageCount++;
            if (damages == null) damages = AircraftsData.getDamagesAvailableForAircraft(Master.Aircraft);

            // The integer Range excludes its upper bound, so every index is valid; the list must
            // not be empty.
            int damageCode = UnityEngine.Random.Range(0, damages.Count);
            DamageMask damageType = damages[damageCode];
            UnityEngine.Debug.Log("Damage:" + damageType);
            if (damageType.HasFlag(DamageMask.SpeedSensor))
            {
                speedSensor.isCurrentyDamaged = true;
            }
            if (damageType.HasFlag(DamageMask.AltitudeSensor))
            {
                altitudeSensor.isCurrentyDamaged = true;
            }
            if (damageType.HasFlag(DamageMask.ASM))
            {
                asm.isCurrentyDamaged = true;
            }
            if (damageType.HasFlag(DamageMask.LeftTank))
            {
                leftTank.isCurrentyDamaged = true;
            }
            if (damageType.HasFlag(DamageMask.RightTank))
            {
                rightTank.isCurrentyDamaged = true;
            }
            if (damageType.HasFlag(DamageMask.AirBrake))
            {
                airBrake.isCurrentyDamaged = true;
            }
            if (damageType.HasFlag(DamageMask.Gear))
            {
                gear.isCurrentyDamaged = true;
                // RBJ30 and OG60 always lose the front gear. For others, a roll of 51–99 out of
                // 0–99 picks Left (49%) and anything else picks Right (51%).
                if (Master.Aircraft.Equals("RBJ30") || Master.Aircraft.Equals("OG60") ) gearInvolved = GearInvolved.Front;
                else if (UnityEngine.Random.Range(0, 100) > 50) gearInvolved = GearInvolved.Left;
                else gearInvolved = GearInvolved.Right;
            }
            // An engine is hit only at exactly full efficiency, so an engine that is already
            // degraded is not broken again; the random value from 0.001 to 0.01 is passed to
            // BrokeEngine.
            if (damageType.HasFlag(DamageMask.Engine1) && Level.ActiveLevel.ActiveAircraft.goEngineManager[0].Efficency==1)
            {
                Level.ActiveLevel.ActiveAircraft.goEngineManager[0].BrokeEngine(UnityEngine.Random.Range(0.001f, 0.01f));
            }
            if (damageType.HasFlag(DamageMask.Engine2) && Level.ActiveLevel.ActiveAircraft.goEngineManager[1].Efficency == 1)
            {
                Level.ActiveLevel.ActiveAircraft.goEngineManager[1].BrokeEngine(UnityEngine.Random.Range(0.001f, 0.01f));
            }
            if (damageType.HasFlag(DamageMask.Engine3) && Level.ActiveLevel.ActiveAircraft.goEngineManager[2].Efficency == 1)
            {
                Level.ActiveLevel.ActiveAircraft.goEngineManager[2].BrokeEngine(UnityEngine.Random.Range(0.001f, 0.01f));
            }

            if (damageType.HasFlag(DamageMask.Engine4) && Level.ActiveLevel.ActiveAircraft.goEngineManager[3].Efficency == 1)
            {
                Level.ActiveLevel.ActiveAircraft.goEngineManager[3].BrokeEngine(UnityEngine.Random.Range(0.001f, 0.01f));
            }
            if (damageType.HasFlag(DamageMask.Flaps))
            {
                flaps.isCurrentyDamaged = true;
                
            }
            if (damageType.HasFlag(DamageMask.Turn ))
            {
                turn.isCurrentyDamaged = true;
               
            }
            if (damageType.HasFlag(DamageMask.Inversor ))
            {
                inversor.isCurrentyDamaged = true;
             
            }

            if (damageType.HasFlag(DamageMask.Deflate ))
            {
                wheelDeflated.isCurrentyDamaged = true;
       
            }

            if (damageType.HasFlag(DamageMask.Rudder ))
            {
                // The rudder offset is set only on its first failure. Its size is 0.5 to 1.4, and
                // the sign is flipped on a roll of 0–49, about half the time.
                if (rudder.isCurrentyDamaged == false)
                {
                    rudder.isCurrentyDamaged = true;
                    rudder.damageAmount = UnityEngine.Random.Range(0.5f, 1.4f);
                    if (UnityEngine.Random.Range(0, 100) < 50) rudder.damageAmount *= -1;//Randomize sign
                }
            }
            if (damageType.HasFlag(DamageMask.Brake ))
            {
                brake.isCurrentyDamaged = true;
            }
            if (damageType.HasFlag(DamageMask.Radar))
            {
                radar.isCurrentyDamaged = true;
            }
        }
    }
}
