/*
 * Player state entered on a BOUNCE message. Enter caches the controller and starts the backward
 * bounce, and the frame and fixed-step calls forward to the controller. DIE, RUN and FALL_TO_DEATH
 * switch to the losing, running or falling-to-death states.
 */
using LanteNo;

public class PlayerBouncing : State
{
    private PlayerController playerController;

    public override void Enter(BaseGameEntity entity)
    {
        // Execute and ExecuteInFixedUpdate use this cached controller and ignore their own entity
        // argument, so Enter must run before them.
        playerController = (PlayerController)entity;
        playerController.InitBouncing();
    }

    public override void Execute(BaseGameEntity entity)
    {
        playerController.UpdateBouncing();
    }

    public override void ExecuteInFixedUpdate(BaseGameEntity entity)
    {
        playerController.FixedUpdateBouncing();
    }

    public override void Exit(BaseGameEntity entity)
    {}

    public override bool OnMessage(BaseGameEntity entity, Telegram message)
    {
        switch (message.Message)
        {
            case MessageType.DIE:
                playerController.ChangeState(new PlayerLosing());
                return true;
            case MessageType.RUN:
                playerController.ChangeState(new PlayerRunning());
                return true;
            case MessageType.FALL_TO_DEATH:
                playerController.ChangeState(new PlayerFallingToDeath());
                return true;
            default:
                // Any other message, such as JUMP, returns false, which reports it as not handled
                // in this state.
                return false;
        }
    }
}
