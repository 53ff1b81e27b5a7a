/// <summary>
/// Fly path: the points the hoops of the path give as the aircraft flies through them
/// (FlyPathCollider calls addPoint on instance), counted once the aircraft has landed and stands
/// still; higher is better.
/// </summary>
public class ChallengerController_FlyPath : ChallengerController
{
	public static ChallengerController_FlyPath instance;

	protected int points;

	public override void Init(ChallengerBase _challenger)
	{
		points = 0;
		currentValue = 0f;
		base.Init(_challenger);
		instance = this;
	}

	/// <summary>
	/// Adds the points of a hoop; the GUI shows them beside the total.
	/// </summary>
	public void addPoint(int point)
	{
		if (isOver)
		{
			return;
		}
		points += point;
		currentValue = points;
		gui.addValue.text = "+" + point;
		ShowState();
	}

	protected override void Measure()
	{
		if (isStopped)
		{
			Success(points);
		}
	}
}
