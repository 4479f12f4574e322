/*
 * Player state before play begins: Enter sets up the wait, each frame calls its update, no physics
 * step is used, and the only way out is RUN, which starts land running.
 */
using UnityEngine;
using LanteNo;

public class PlayerWaitingGameStart : State
{
	private PlayerController playerController;

	public override void Enter(BaseGameEntity entity)
	{
		playerController = (PlayerController)entity;

		playerController.InitWaitingGameStart ();
	}

	public override void Execute(BaseGameEntity entity)
	{
		playerController.UpdateWaitingGameStart ();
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
		case MessageType.RUN:
			playerController.ChangeState (new PlayerRunning ());
			return true;
		default:
			return false;
		}
	}
}
