/*
 * Player state for a fall on land: Enter starts it and each frame and physics step call the
 * controller's falling updates. Messages lead to landing, a double jump, a deadly fall, death,
 * victory, a special event or a bounce; LEVEL_ENDED is passed to the controller with no state
 * change here.
 */
using UnityEngine;
using LanteNo;

public class PlayerFalling : State
{
	private PlayerController playerController;

	public override void Enter(BaseGameEntity entity)
	{
		playerController = (PlayerController)entity;
		
		playerController.InitFalling ();
	}

	public override void Execute(BaseGameEntity entity)
	{
		playerController.UpdateFalling ();
	}

	public override void ExecuteInFixedUpdate(BaseGameEntity entity)
	{
		playerController.FixedUpdateFalling ();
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

		// A double jump is still accepted while falling, but a plain JUMP is not, since only
		// listed messages return true.
		case MessageType.DOUBLE_JUMP:
			playerController.ChangeState (new PlayerDoubleJumping ());
			return true;

		case MessageType.FALL_TO_DEATH:
			playerController.ChangeState (new PlayerFallingToDeath ());
			return true;

		case MessageType.DIE:
			playerController.ChangeState (new PlayerLosing ());
			return true;

        case MessageType.LEVEL_ENDED:
            playerController.OnLevelEnded ();
            return true;

		case MessageType.VICTORY_CELEBRATION:
			playerController.ChangeState (new PlayerReachedLevelEnd ());
			return true;

		case MessageType.ENTER_SPECIAL_EVENT:
			// ExtraInfo is cast to SpecialEventTrigger and stored before the change so the
			// entering state can read its id; a payload of another type throws
			// InvalidCastException.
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
