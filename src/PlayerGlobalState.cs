/*
 * Player state that only caches the controller on Enter; its per-frame hooks are empty and every
 * message returns false, so it adds no behavior of its own.
 */
using UnityEngine;
using LanteNo;

public class PlayerGlobalState : State
{
	private PlayerController playerController;

	public override void Enter(BaseGameEntity entity)
	{
		playerController = (PlayerController)entity;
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
