/*
 * Water version of the jump: Enter, each frame, each physics step and Exit go to the controller's
 * water jump methods, and only RUN, FALL and ENTER_SPECIAL_EVENT are accepted.
 */
using UnityEngine;
using LanteNo;

public class PlayerJumpingWater : State
{
	private PlayerController playerController;

	public override void Enter(BaseGameEntity entity)
	{
		playerController = (PlayerController)entity;
		
		playerController.InitJumpingWater ();
	}

	public override void Execute(BaseGameEntity entity)
	{
		playerController.UpdateJumpingWater ();
	}

	public override void ExecuteInFixedUpdate(BaseGameEntity entity)
	{
		playerController.FixedUpdateJumpingWater ();
	}

	public override void Exit(BaseGameEntity entity)
	{
		playerController.ExitJumpingWater ();
	}

	public override bool OnMessage(BaseGameEntity entity, Telegram message)
	{
		switch (message.Message) 
		{
		case MessageType.RUN:
			playerController.ChangeState (new PlayerRunningWater ());

			return true;

		// FALL keeps the player in the water set; unlike the land jump there is no double jump,
		// death, bounce or level end from here.
		case MessageType.FALL:
			playerController.ChangeState (new PlayerFallingWater ());

			return true;

		case MessageType.ENTER_SPECIAL_EVENT:
			playerController.CurrentSpecialEvent = (SpecialEventTrigger)message.ExtraInfo;
			playerController.ChangeState (new PlayerEnteringMinigame ());
			
			return true;

		default:
			return false;
		}
	}
}
