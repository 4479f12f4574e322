/*
 * Player state after a minigame is passed or the player gets off water: Enter and Exit call the
 * controller's passing methods, nothing runs per frame, and RUN or RUN_WATER decides whether the
 * player resumes on land or in water.
 */
using UnityEngine;
using LanteNo;

public class PlayerPassingMinigame : State
{
	private PlayerController playerController;

	public override void Enter(BaseGameEntity entity)
	{
		playerController = (PlayerController)entity;
		
		playerController.InitPassingMinigame ();
	}

	public override void Execute(BaseGameEntity entity)
	{
	}

	public override void ExecuteInFixedUpdate(BaseGameEntity entity)
	{
	}

	public override void Exit(BaseGameEntity entity)
	{
		playerController.ExitPassingMinigame ();
	}

	public override bool OnMessage(BaseGameEntity entity, Telegram message)
	{
		switch (message.Message) 
		{
		case MessageType.RUN:
			playerController.ChangeState (new PlayerRunning ());
			return true;

		case MessageType.RUN_WATER:
			playerController.ChangeState (new PlayerRunningWater ());
			return true;

		default:
			return false;
		}
	}
}
