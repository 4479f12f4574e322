/// <summary>
/// Holds the event name string an animation reports when it has finished playing.
/// </summary>
public class AnimationEventName
{
	public const string ANIMATION_ENDED = "AnimationEnded";
}
