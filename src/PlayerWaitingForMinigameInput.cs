/*
 * Player state while a minigame question is open: Enter starts the wait, each frame calls its
 * update, and the answer messages decide the outcome.
 */
using UnityEngine;
using LanteNo;

public class PlayerWaitingForMinigameInput : State
{
	private PlayerController player;
	
	public override void Enter(BaseGameEntity entity)
	{
		player = (PlayerController)entity;

		player.InitWaitingForMinigameInput ();
	}

	public override void Execute(BaseGameEntity entity)
	{
		player.UpdateWaitingForMinigameInput ();
	}

	public override void ExecuteInFixedUpdate(BaseGameEntity entity)
	{
	}

	public override void Exit(BaseGameEntity entity)
	{
	}

	public override bool OnMessage(BaseGameEntity entity, Telegram message)
	{
		switch (message.Message) 
		{
		// Running out of time and a wrong answer share one outcome; a right answer leads to the
		// passing state, which then waits for RUN or RUN_WATER.
		case MessageType.MINIGAME_TIME_UP:
		case MessageType.WRONG_MINIGAME_ANSWER:
			player.ChangeState (new PlayerFailingMinigame ());
			return true;
		case MessageType.RIGHT_MINIGAME_ANSWER:
			player.ChangeState (new PlayerPassingMinigame ());
			return true;

		default:
			return false;
		}
	}

}
