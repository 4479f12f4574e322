/*
 * Player state entered on DIE from running, jumping or falling: Enter starts the loss once, only
 * the physics step runs an update, and every message is ignored.
 */
using UnityEngine;
using LanteNo;

public class PlayerLosing : State
{
	private PlayerController playerController;

	public override void Enter(BaseGameEntity entity)
	{
		playerController = (PlayerController)entity;

		playerController.InitLosing ();
	}

	public override void Execute(BaseGameEntity entity)
	{
	
	}

	public override void ExecuteInFixedUpdate(BaseGameEntity entity)
	{
		playerController.FixedUpdateLosing ();
	}

	public override void Exit(BaseGameEntity entity)
	{
	}

	public override bool OnMessage(BaseGameEntity entity, Telegram message)
	{
		return false;
	}
}
