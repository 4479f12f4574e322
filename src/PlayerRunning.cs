/*
 * Player state for running on land, the hub of land movement: Enter starts the run, each frame and
 * physics step call the running updates, and messages lead to jumping, falling, a deadly fall,
 * death, victory, a special event or a bounce.
 */
using UnityEngine;
using LanteNo;

public class PlayerRunning : State
{
	private PlayerController playerController;

	public override void Enter(BaseGameEntity entity)
	{
		playerController = (PlayerController)entity;
		
		playerController.InitRunning ();
	}

	public override void Execute(BaseGameEntity entity)
	{
		playerController.UpdateRunning ();
	}

	public override void ExecuteInFixedUpdate(BaseGameEntity entity)
	{
		playerController.FixedUpdateRunning ();
	}

	public override void Exit(BaseGameEntity entity)
	{
	}

	public override bool OnMessage(BaseGameEntity entity, Telegram message)
	{
		switch (message.Message) 
		{
		// Running has no DOUBLE_JUMP case, so a double jump is only reachable from jumping or
		// falling.
		case MessageType.JUMP:
			playerController.ChangeState (new PlayerJumping ());
			return true;

		case MessageType.FALL:
			playerController.ChangeState (new PlayerFalling ());
			return true;

		case MessageType.FALL_TO_DEATH:
			playerController.ChangeState (new PlayerFallingToDeath ());
			return true;

		case MessageType.DIE:
			playerController.ChangeState (new PlayerLosing ());
			return true;

		// LEVEL_ENDED is handed to the controller without a state change here.
		case MessageType.LEVEL_ENDED:
			playerController.OnLevelEnded ();
			return true;

		case MessageType.VICTORY_CELEBRATION:
			playerController.ChangeState (new PlayerReachedLevelEnd ());
			return true;

		case MessageType.ENTER_SPECIAL_EVENT:
			playerController.CurrentSpecialEvent = (SpecialEventTrigger)message.ExtraInfo;
			playerController.ChangeState (new PlayerEnteringMinigame ());
			return true;
		
		case MessageType.BOUNCE:
			playerController.ChangeState (new PlayerBouncing ());
			return true;

		default:
			return false;
		}
	}
}
