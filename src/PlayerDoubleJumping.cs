/*
 * Player state for the second jump. Enter caches the controller and starts the double jump, frame
 * and fixed-step calls forward to it, and Exit calls its cleanup method. Messages switch to
 * running, falling to death, losing, the level-end celebration, entering a special event or
 * bouncing. LEVEL_ENDED only records the flag and keeps this state. FALL, which
 * FixedUpdateDoubleJumping sends while descending, has no case here and returns false.
 */
using LanteNo;

public class PlayerDoubleJumping : State
{
    private PlayerController playerController;

    public override void Enter(BaseGameEntity entity)
    {
        playerController = (PlayerController)entity;
        playerController.InitDoubleJumping();
    }

    public override void Execute(BaseGameEntity entity)
    {
        playerController.UpdateDoubleJumping();
    }

    public override void ExecuteInFixedUpdate(BaseGameEntity entity)
    {
        playerController.FixedUpdateDoubleJumping();
    }

    public override void Exit(BaseGameEntity entity)
    {
        playerController.ExitDoubleJumping();
    }

    public override bool OnMessage(BaseGameEntity entity, Telegram message)
    {
        switch (message.Message)
        {
            case MessageType.RUN:
                playerController.ChangeState(new PlayerRunning());
                return true;
            case MessageType.FALL_TO_DEATH:
                playerController.ChangeState(new PlayerFallingToDeath());
                return true;
            case MessageType.DIE:
                playerController.ChangeState(new PlayerLosing());
                return true;
            case MessageType.LEVEL_ENDED:
                // Only records that the level has ended. The celebration state is entered later,
                // on VICTORY_CELEBRATION.
                playerController.OnLevelEnded();
                return true;
            case MessageType.VICTORY_CELEBRATION:
                playerController.ChangeState(new PlayerReachedLevelEnd());
                return true;
            case MessageType.ENTER_SPECIAL_EVENT:
                // ExtraInfo is cast to SpecialEventTrigger and stored before the state change,
                // because the controller's special-event methods read CurrentSpecialEvent.
                playerController.CurrentSpecialEvent = (SpecialEventTrigger) message.ExtraInfo;
                playerController.ChangeState(new PlayerEnteringMinigame());
                return true;
            case MessageType.BOUNCE:
                playerController.ChangeState(new PlayerBouncing());
                return true;
            default:
                return false;
        }
    }
}
