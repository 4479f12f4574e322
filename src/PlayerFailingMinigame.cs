/*
 * Player state after a failed minigame: Enter caches the controller and runs its failure setup
 * once; the per-frame hooks are empty and every message returns false, so no transition out is
 * made from here.
 */
using UnityEngine;
using LanteNo;

public class PlayerFailingMinigame : State
{
	private PlayerController playerController;

	public override void Enter(BaseGameEntity entity)
	{
		playerController = (PlayerController)entity;
		
		playerController.InitFailingMinigame ();
	}

	public override void Execute(BaseGameEntity entity)
	{

	}

	public override void ExecuteInFixedUpdate(BaseGameEntity entity)
	{

	}

	public override void Exit(BaseGameEntity entity)
	{
	}

	public override bool OnMessage(BaseGameEntity entity, Telegram message)
	{
		return false;
	}
}
