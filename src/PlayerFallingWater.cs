/*
 * Water counterpart of the falling state: the controller's water fall runs each frame and physics
 * step, and only RUN, which lands into water running, and ENTER_SPECIAL_EVENT are accepted.
 */
using UnityEngine;
using LanteNo;

public class PlayerFallingWater : State
{
	private PlayerController playerController;

	public override void Enter(BaseGameEntity entity)
	{
		playerController = (PlayerController)entity;
		
		playerController.InitFallingWater ();
	}

	public override void Execute(BaseGameEntity entity)
	{
		playerController.UpdateFallingWater ();
	}

	public override void ExecuteInFixedUpdate(BaseGameEntity entity)
	{
		playerController.FixedUpdateFallingWater ();
	}

	public override void Exit(BaseGameEntity entity)
	{
	}

	public override bool OnMessage(BaseGameEntity entity, Telegram message)
	{
		switch (message.Message) 
		{
		case MessageType.RUN:
			playerController.ChangeState (new PlayerRunningWater ());
			return true;

		// The trigger is stored first because the entering state reads its id when
		// INIT_SPECIAL_EVENT arrives.
		case MessageType.ENTER_SPECIAL_EVENT:
			playerController.CurrentSpecialEvent = (SpecialEventTrigger)message.ExtraInfo;
			playerController.ChangeState (new PlayerEnteringMinigame ());

			return true;

		default:
			return false;
		}
	}
}
