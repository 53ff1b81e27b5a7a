/// <summary>
/// The terrain a world is built with: SD, the plain terrain whose sea is a flat plane at height 0,
/// or HD, whose sea and shores are modelled, so that the pieces of a wreck (EmitOnCollisionHD) need
/// to be sunk into the sea plane only on SD.
/// </summary>
public enum RW_TerrainMode
{
	SD,
	HD
}
