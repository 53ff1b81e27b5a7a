/// <summary>
/// A lightning strike on the aircraft: the storm's thunder (RainFollow's, when the level has
/// rain) sounds as the step starts, and the step passes on at once, so that what the strike
/// breaks follows it.
/// </summary>
public class LevelStep_Thunder : LevelStep
{
	private bool struck;

	public LevelStep_Thunder() : base(null)
	{
	}

	public override void Init()
	{
		base.Init();
		if (RainFollow.instance != null && RainFollow.instance.ThunderAudio != null)
		{
			RainFollow.instance.ThunderAudio.Play();
		}
		struck = true;
	}

	public override bool isAccomplished()
	{
		return struck;
	}
}
