namespace LanteNo
{
	/// <summary>
	/// Messages that entities exchange through the MessageDispatcher; the player states react to them.
	/// </summary>
	public enum MessageType
	{
		NO_MESSAGE,
		RUN,
		RUN_WATER,
		JUMP,
		DOUBLE_JUMP,
		FALL,
		FALL_TO_DEATH,
		DIE,
		BOUNCE,
		LEVEL_ENDED,
		VICTORY_CELEBRATION,
		ENTER_SPECIAL_EVENT,
		INIT_SPECIAL_EVENT,
		RIGHT_MINIGAME_ANSWER,
		WRONG_MINIGAME_ANSWER,
		MINIGAME_TIME_UP
	}
}
