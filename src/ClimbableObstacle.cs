/// <summary>
/// Kinds of obstacle a climb event can show; the climb prefab pairs ROCK and TREE with obstacle
/// prefabs.
/// </summary>
public enum ClimbableObstacle
{
	ROCK,
	TREE,
	COCONUT_TREE,
	STABLE,
	INVALID
}
