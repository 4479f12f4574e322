/// <summary>
/// Holds layer name strings; the values are singular and not always the constant's wording, e.g.
/// Deathzone and Obstacle.
/// </summary>
public class LayerName
{
	public const string SCENARIO_LAYER = "Scenario";
	public const string DEATH_ZONE_LAYER = "Deathzone";
	public const string OBSTACLES_LAYER = "Obstacle";
	public const string CHECKPOINT_LAYER = "Checkpoint";
	public const string PLAYER_LAYER = "Player";
}
