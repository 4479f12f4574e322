/// <summary>
/// Collects animation names as string constants so every caller shares one spelling: two for the
/// game start, a land set of movement and outcome states, a water set, and two item states.
/// </summary>
public class AnimationName
{
	public const string WAITING_FOR_GAME_START = "WaitingForGameStart";
	public const string GAME_START_TO_RUN = "GameStartToRun";

	/// <summary>
	/// Constant names and values don't always match (FALL_AND_RUNNING holds FallAndRun,
	/// FAILING_MINIGAME holds FailingMinigame), so search by value when matching against assets.
	/// </summary>
	public const string FALL_AND_RUNNING = "FallAndRun";
	public const string RUNNING = "Running";
	public const string JUMPING = "Jumping";
	public const string DOUBLE_JUMPING = "DoubleJumping";
	public const string FAILING_MINIGAME = "FailingMinigame";
	public const string FALLING = "Falling";
	public const string FALLING_FROM_PLATFORM = "FallingFromPlatform";
	public const string FALLING_TO_DEATH = "FallingToDeath";
	public const string LOSING_AFTER_COLLISION = "LosingAfterCollision";
	public const string VICTORY = "Victory";
	public const string CHOOSING_ITEM = "ChoosingItem";

	/// <summary>
	/// The water set mirrors running, jumping, falling and fall-and-run from the land set, each
	/// value carrying a Water suffix.
	/// </summary>
	public const string RUNNING_WATER = "RunningWater";
	public const string JUMPING_WATER = "JumpingWater";
	public const string FALLING_WATER = "FallingWater";
	public const string FALL_AND_RUNNING_WATER = "FallAndRunWater";

	public const string COLLECTED = "Collected";
	public const string IDLE = "Idle";

}
