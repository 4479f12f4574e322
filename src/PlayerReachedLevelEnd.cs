/*
 * Player state at the level end: Enter starts it and clears shouldRun, and both update hooks pass
 * that flag to the controller.
 */
using UnityEngine;
using LanteNo;

public class PlayerReachedLevelEnd : State
{
	private PlayerController player;
	/// <summary>
	/// Stays false until a RUN message arrives and is not cleared again while this instance is
	/// active; each entry builds a new state whose Enter resets it.
	/// </summary>
	private bool shouldRun;

	public override void Enter(BaseGameEntity entity)
	{
		player = (PlayerController)entity;
		player.InitReachedLevelEnd ();
		shouldRun = false;
	}

	public override void Execute(BaseGameEntity entity)
	{
		player.UpdateReachedLevelEnd (shouldRun);
	}

	public override void ExecuteInFixedUpdate(BaseGameEntity entity)
	{
		player.FixedUpdateReachedLevelEnd (shouldRun);
	}

	public override void Exit(BaseGameEntity entity)
	{
	}

	public override bool OnMessage(BaseGameEntity entity, Telegram message)
	{
		switch (message.Message) 
		{
		case MessageType.RUN:
			shouldRun = true;
			return true;

		default:
			return false;
		}
	}
}
