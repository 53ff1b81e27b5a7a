/// <summary>
/// Told how a long loading goes (the world around the level, RW_WorldManager.LoadWorld): the part
/// done so far, from 0 to 1, as it grows, then Completed once everything is in place.
/// </summary>
public interface IUpdateProgress
{
	void UpdateProgress(float complete);

	void Completed();
}
