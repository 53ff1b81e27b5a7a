/*
 * Holds the bronze, silver and gold target values for a challenge together with the player's
 * record, last record and last play.
 */
using UnityEngine;

public class ChallengerTargets
{
	public float bronze;
	public float silver;
	public float gold;
	public float userRecord;
	public float lastRecord;
	public float lastPlay;

	/// <summary>
	/// The arguments come in gold, silver, bronze order, the reverse of the field order.
	/// </summary>
	public ChallengerTargets(float g, float s, float b)
	{
		bronze = b;
		silver = s;
		gold = g;
	}

	public override string ToString()
	{
		return string.Format("[ChallengerTargets b:{0:0.00} s:{1:0.00} g:{2:0.00} c:{3:0.00}]", new object[] { bronze, silver, gold, userRecord });
	}
}
