/*
 * Step list that stamps its phase id on every step added through this Add.
 */
using System.Collections.Generic;

public class LevelPhase : List<LevelStep>
{
	private int levelPhaseID;

	public LevelPhase(int _id)
	{
		levelPhaseID = _id;
	}

	public new LevelStep Add(LevelStep step)
	{
		step.levelPhaseID = levelPhaseID;
		base.Add(step);
		return step;
	}
}
