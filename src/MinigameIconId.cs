/// <summary>
/// Ids of minigame icons; the enum declares no members at all.
/// </summary>
public enum MinigameIconId
{
}
