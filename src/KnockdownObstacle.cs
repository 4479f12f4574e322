/// <summary>
/// Kinds of obstacle a knockdown event can show; the knockdown prefab pairs TRUNK and SURFBOARD
/// with prefabs.
/// </summary>
public enum KnockdownObstacle
{
	SURFBOARD,
	TRUNK,
	LADDER,
	STRAW,
	INVALID
}
