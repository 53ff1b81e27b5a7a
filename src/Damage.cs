/*
 * Holds the failure state of one aircraft subsystem: whether it is damaged now, the repair odds
 * and the number of successful repair rolls still needed, plus an amount and a rendered flag used
 * by rudder code.
 */
using UnityEngine;

public class Damage
{
    //Data
    public float probability;
    public int maxOccur;

    public float recoverableProbability;
    public int numberOfAttemForRecovery;
    public bool isCurrentyDamaged;

    public float damageAmount;

    //Specific
    public bool rendered; //Used with rudder

    public Damage()
    {
        DamageInit(false);
    }

    public Damage(bool startDamaged)
    {
        DamageInit(startDamaged);
    }

    public void DamageInit(bool startDamaged)
    {
        probability = 0;
        maxOccur = 0;
        damageAmount = 0;
        rendered = false;

        recoverableProbability = 0;
        // Effectively unlimited by default: without a smaller value, a repair needs 9999
        // successful rolls.
        numberOfAttemForRecovery = 9999;
        isCurrentyDamaged = startDamaged;
    }

    //return true if repair is success
    public bool RepairWillSuccess()
    {
        // Succeeds when a uniform fraction exceeds 1 − recoverableProbability, so 0.3 gives about
        // a 30% chance per try. Each success only decrements the counter, and true comes from the
        // success that finds it at 1. With a value of 3, the third successful roll returns true.
        // It never clears isCurrentyDamaged itself.
        bool success = (Random.Range(0f, 100f) / 100f) > (1f - recoverableProbability);
        Debug.Log("Repair Try, success:" + success + "recoverableProbability:" + recoverableProbability + " numberOfAttemp:" + numberOfAttemForRecovery);
        if (success == false)
        {
            //Remains as it is
            return false;
        }
        else
        {
            if (numberOfAttemForRecovery == 1)
            {
                return true;
            }
            else
            {
                numberOfAttemForRecovery--;
                return false;
            }
        }
    }
}
