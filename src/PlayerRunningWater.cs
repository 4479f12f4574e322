/*
 * Player state for running in water: the controller's water run runs each frame and physics step,
 * and only JUMP, to the water jump, and ENTER_SPECIAL_EVENT are accepted.
 */
using UnityEngine;
using LanteNo;

public class PlayerRunningWater : State
{
	private PlayerController playerController;

	public override void Enter(BaseGameEntity entity)
	{
		playerController = (PlayerController)entity;
		
		playerController.InitRunningWater ();
	}

	public override void Execute(BaseGameEntity entity)
	{
		playerController.UpdateRunningWater ();
	}

	public override void ExecuteInFixedUpdate(BaseGameEntity entity)
	{
		playerController.FixedUpdateRunningWater ();
	}

	public override void Exit(BaseGameEntity entity)
	{
	}

	public override bool OnMessage(BaseGameEntity entity, Telegram message)
	{
		switch (message.Message) 
		{
		case MessageType.JUMP:
			playerController.ChangeState (new PlayerJumpingWater ());
			return true;

		// This is the only way out of water running here; the trigger is stored first so the
		// entering state can test for getting off water.
		case MessageType.ENTER_SPECIAL_EVENT:
			playerController.CurrentSpecialEvent = (SpecialEventTrigger)message.ExtraInfo;
			playerController.ChangeState (new PlayerEnteringMinigame ());
			return true;

		default:
			return false;
		}
	}
}
