/*
 * Player state for a fatal fall: Enter sets it up once, only the physics step runs an update, and
 * every message is ignored, so nothing here moves the player out of it.
 */
using UnityEngine;
using LanteNo;

public class PlayerFallingToDeath : State
{
	private PlayerController playerController;
	
	public override void Enter(BaseGameEntity entity)
	{
		playerController = (PlayerController)entity;

		playerController.InitFallingToDeath ();
	}

	public override void Execute(BaseGameEntity entity)
	{
	
	}

	public override void ExecuteInFixedUpdate(BaseGameEntity entity)
	{
		playerController.FixedUpdateFallingToDeath ();
	}

	public override void Exit(BaseGameEntity entity)
	{
	}

	public override bool OnMessage(BaseGameEntity entity, Telegram message)
	{
		return false;
	}
}
