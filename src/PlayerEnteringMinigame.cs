/*
 * Player state for the approach to a special event: Enter starts the entry, each frame and physics
 * step go to the controller, and the INIT_SPECIAL_EVENT message picks the next state from the
 * event id.
 */
using UnityEngine;
using LanteNo;

public class PlayerEnteringMinigame : State
{
	private PlayerController player;
	
	public override void Enter(BaseGameEntity entity)
	{
		// The controller is cached here, so Execute and OnMessage rely on Enter having run first.
		player = (PlayerController)entity;
		
		player.InitEnteringSpecialEvent ();
	}

	public override void Execute(BaseGameEntity entity)
	{
		player.UpdateEnteringSpecialEvent ();
	}

	public override void ExecuteInFixedUpdate(BaseGameEntity entity)
	{
		player.FixedUpdateEnteringSpecialEvent ();
	}

	public override void Exit(BaseGameEntity entity)
	{
	}

	public override bool OnMessage(BaseGameEntity entity, Telegram message)
	{
		switch (message.Message) 
		{
		case MessageType.INIT_SPECIAL_EVENT:
			// Leaving water goes straight to passing without a question; every other event waits
			// for an answer. CurrentSpecialEvent was set by the state that sent the player here.
			if(player.CurrentSpecialEvent.SpecialEventId == SpecialEventId.GET_OFF_WATER)
				player.ChangeState(new PlayerPassingMinigame());
			else
				player.ChangeState(new PlayerWaitingForMinigameInput());

			return true;

		default:
			return false;
		}
	}

}
