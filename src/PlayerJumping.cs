/*
 * Player state for a jump on land: Enter starts the jump, each frame and physics step call the
 * jumping updates, and unlike running and falling it has an exit step. Messages lead to landing,
 * falling, a double jump, a deadly fall, death, a special event or a bounce.
 */
using UnityEngine;
using LanteNo;

public class PlayerJumping : State
{
	private PlayerController playerController;

	public override void Enter(BaseGameEntity entity)
	{
		playerController = (PlayerController)entity;
		
		playerController.InitJumping ();
	}

	public override void Execute(BaseGameEntity entity)
	{
		playerController.UpdateJumping ();
	}

	public override void ExecuteInFixedUpdate(BaseGameEntity entity)
	{
		playerController.FixedUpdateJumping ();
	}

	public override void Exit(BaseGameEntity entity)
	{
		playerController.ExitJumping ();
	}

	public override bool OnMessage(BaseGameEntity entity, Telegram message)
	{
		switch (message.Message) 
		{
		case MessageType.RUN:
			playerController.ChangeState (new PlayerRunning ());

			return true;

		// FALL moves to the land falling state, from which a double jump remains possible.
		case MessageType.FALL:
			playerController.ChangeState (new PlayerFalling ());

			return true;

		case MessageType.DOUBLE_JUMP:
			playerController.ChangeState (new PlayerDoubleJumping ());

			return true;

		case MessageType.FALL_TO_DEATH:
			playerController.ChangeState (new PlayerFallingToDeath ());

			return true;

		case MessageType.DIE:
			playerController.ChangeState (new PlayerLosing ());

			return true;

        // Unlike running and falling, a jump has no VICTORY_CELEBRATION case, so that message
        // returns false while jumping.
        case MessageType.LEVEL_ENDED:
            playerController.OnLevelEnded ();

            return true;

		// As elsewhere, the trigger is stored before the change so the entering state can check
		// its id.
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
