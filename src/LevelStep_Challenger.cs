/// <summary>
/// The one step of a challenge (Level_StandardChallenger): it hands each fixed step to its
/// ChallengerController and is accomplished once the controller has its result, which ends the
/// step list and leads to Win. A failed challenge ends in Level.GameOver instead.
/// </summary>
public class LevelStep_Challenger : LevelStep
{
	private ChallengerController challengerController;

	public LevelStep_Challenger(ChallengerController _challengerController) : base(null)
	{
		challengerController = _challengerController;
	}

	public override void Update()
	{
		challengerController.Update();
		base.Update();
	}

	public override bool isAccomplished()
	{
		return challengerController.isAccomplished();
	}
}
