/*
 * Drives the player character through per-state Init, Update, FixedUpdate and Exit methods that
 * the small State classes call. Update methods read mouse taps and dispatch messages such as JUMP,
 * DOUBLE_JUMP or FALL to this entity's own ID through the MessageDispatcher. FixedUpdate methods
 * set currentSpeed, apply gravity, move the CharacterController2D and then dispatch the next
 * transition based on whether the player is grounded. currentSpeed, jumpStarted and
 * reachedLevelEnd are shared between states, and FSM.PreviousState chooses animations and allowed
 * transitions. Setup has to supply the camera and HUD before Start runs, because Start calls into
 * the camera. Delayed outcomes run through Invoke by method name, and collected coins go to
 * PlayerRunStatus and the HUD.
 */
using UnityEngine;
using Prime31;
using LanteNo;
using iGUI;

public class PlayerController : BaseGameEntity
{
    [Header("Speeds")]
    [SerializeField]
    [Header("Tweakable attributes")]
    private float movementSpeed;
    [SerializeField]
    private float maxFallingSpeed;
    [SerializeField]
    private float gravityMultiplier;
    [SerializeField]
    private float minJumpSpeed;
    [SerializeField]
    private float onAirJumpAddedSpeed;
    [SerializeField]
    private float secondJumpSpeed;
    [SerializeField]
    private float enteringMinigameMinSpeed;
    [SerializeField]
    private Vector2 onCollideWithObstacleKnockbackSpeed;
    [SerializeField]
    private float verticalSpeedOnBounce;
    [Header("Times")]
    [SerializeField]
    private float timeToGetToMinigameSpeed;
    [Header("Animation times")]
    [SerializeField]
    private float standingUpDuration;
    [Header("References")]
    [SerializeField]
    [Space(10)]
    private Animator animator;
    [SerializeField]
    private Collider2D playerCollider;
    [SerializeField]
    private ParticleSystem stepParticlesPrefab;
    [SerializeField]
    private ParticleSystem hitGroundParticlesPrefab;
    [SerializeField]
    private ParticleSystem stepWaterParticlesPrefab;
    [SerializeField]
    private ParticleSystem hitWaterParticlesPrefab;
    [SerializeField]
    private ParticleSystem loseByCollisionParticlesPrefab;
    /// <summary>
    /// Looping emitter. Jump and fall states play it; running, losing, level end and entering a
    /// special event stop it.
    /// </summary>
    [SerializeField]
    private ParticleSystem movementParticlesEmitter;
    [SerializeField]
    private Transform feetParticlesParent;
    [SerializeField]
    private Transform paddleLeftParticlesPosition;
    [SerializeField]
    private Transform paddleRightParticlesParent;
    [Header("Debug")]
    [SerializeField]
    private TextMesh currentStateLabel;


    private CharacterController2D controller2D;
    /// <summary>
    /// Velocity in units per second, which ApplyMovement scales by the fixed step. States write x
    /// and y, and ApplyGravity rebuilds y from controller2D.velocity while the player is airborne.
    /// </summary>
    private Vector2 currentSpeed;
    /// <summary>
    /// Last trigger sent to the animator, which PlayAnimation compares against to skip repeats.
    /// </summary>
    private string currentAnimation;
    /// <summary>
    /// Set once a jump state has seen an airborne step and cleared when the jump states exit. It
    /// gates both the landing RUN message and double-jump input.
    /// </summary>
    private bool jumpStarted = false;
    private PlayerCamera playerCamera;
    /// <summary>
    /// Set by OnLevelEnded. It blocks jump input and makes the running states dispatch
    /// VICTORY_CELEBRATION.
    /// </summary>
    private bool reachedLevelEnd;
    private HUDManager hudManagerRef;
    private float currentTimeToStartGame;
    /// <summary>
    /// SmoothDamp velocity references carried between fixed steps and zeroed by
    /// InitEnteringSpecialEvent.
    /// </summary>
    private float currentDeaccelerationSpeedX;
    private float currentDeaccelerationSpeedY;
    /// <summary>
    /// Seconds spent in the entering-special-event state, compared against
    /// timeToGetToMinigameSpeed.
    /// </summary>
    private float currentTimeToGetToMinigameSpeed;
    /// <summary>
    /// Captured once in Awake. IsInInputArea measures against this value rather than the current
    /// screen size.
    /// </summary>
    private Vector2 screenSize;
    /// <summary>
    /// Static handle that Awake sets to the most recently awakened player. getInstance returns null
    /// until an Awake has run.
    /// </summary>
    private static PlayerController instance;

    public static PlayerController getInstance()
    {
        return instance;
    }

    public void Setup(PlayerCamera playerCamera, HUDManager hudManager)
    {
        this.playerCamera = playerCamera;
        this.hudManagerRef = hudManager;
    }

    public override void Awake()
    {
        instance = this;
        screenSize = new Vector2(Screen.width, Screen.height);
        // Time scale is reset to 1 here because every jump input check accepts taps only when
        // timeScale is exactly 1.
        Time.timeScale = 1;
        base.Awake();
        // The global state is installed and entered after base.Awake, before Start sets the first
        // regular state.
        FSM.GlobalState = new PlayerGlobalState();
        FSM.GlobalState.Enter(this);
        currentSpeed = Vector2.zero;
        controller2D = GetComponent<CharacterController2D>();
        jumpStarted = false;
        reachedLevelEnd = false;
        // Collisions reported by the character controller feed the wall check in
        // OnController2DCollided.
        controller2D.onControllerCollidedEvent += OnController2DCollided;
        // PlayerRunStatus is static and outlives the scene, so its tallies from a previous run are
        // cleared here.
        PlayerRunStatus.Reset();
    }

    public override void Start()
    {
        base.Start();
        ChangeState(new PlayerWaitingGameStart());
        controller2D.warpToGrounded();
        playerCamera.Setup(this);
        // Applies the stored music volume. PlayerPrefs.GetInt returns 0 when no "music" key
        // exists.
        iGUICode_GamePlayTestScene.getInstance().MusicVol(PlayerPrefs.GetInt("music"));
    }

    public void PlayAnimation(string animationName, bool force = false)
    {
        // A trigger is set only when the name changes, unless force is true. For example,
        // InitRunning forces "Running" so that it replays even if it was the last trigger.
        if(currentAnimation != animationName || force)
        {
            animator.SetTrigger(animationName);
            currentAnimation = animationName;
        }
    }

    public void ApplyGravity()
    {
        // While the player is on the ground, currentSpeed.y keeps whatever value the current state
        // wrote.
        if (!controller2D.isGrounded)
        {
            // Builds on controller2D.velocity.y rather than the previous currentSpeed.y, so
            // vertical speed follows the motion the controller actually carried out.
            currentSpeed.y = controller2D.velocity.y + Physics2D.gravity.y * gravityMultiplier * Time.fixedDeltaTime;
            // For example, with maxFallingSpeed at 20, y stays at -20 however long the fall lasts.
            if (currentSpeed.y < -maxFallingSpeed)
            {
                currentSpeed.y = -maxFallingSpeed;
            }
        }
    }

    public void ApplyMovement()
    {
        // Converts per-second speed into this step's displacement using fixedDeltaTime, so it
        // belongs in fixed-update calls.
        controller2D.move(currentSpeed * Time.fixedDeltaTime);
    }

    public void InitWaitingGameStart()
    {
        PlayAnimation("WaitingForGameStart");
        // World 1, level 0 enables a HUD container instead of starting the countdown coroutine.
        if(PlayerStatus.GetCurrentWorld() == 1 && PlayerStatus.GetCurrentLevel() == 0)
        {
            iGUICode_GamePlayTestScene.getInstance().container2.setEnabled(true);
        }
        else
        {
            StartCoroutine(iGUICode_GamePlayTestScene.getInstance().hudCount());
        }
    }

    public void UpdateWaitingGameStart()
    {
        ApplyGravity();
    }

    public void InitRunning()
    {
        movementParticlesEmitter.Stop();
        // Use a different animation if the player just fell
        if (FSM.PreviousState is PlayerFalling || FSM.PreviousState is PlayerDoubleJumping)
        {
            PlayAnimation("FallAndRun");
        }
        else
        {
            PlayAnimation("Running", true);
        }
        SoundManager.PlaySfx("sfx_action_run");
    }

    public void UpdateRunning()
    {
        // A tap counts as a jump only when the player is grounded, the tap is outside the excluded
        // corner, the level end has not been reached and time scale is 1. The jump itself is
        // requested as a message to this player's own ID.
        if (Input.GetMouseButtonDown(0) && IsInInputArea() && controller2D.isGrounded && !reachedLevelEnd && Time.timeScale == 1)
        {
            MessageDispatcher.Instance().DispatchMessage(ID, MessageType.JUMP);
        }
    }

    public void FixedUpdateRunning()
    {
        // Horizontal speed is reassigned on every step, which overrides any x speed left over from
        // earlier states.
        currentSpeed.x = movementSpeed;

        ApplyGravity();

        ApplyMovement();

        // Fall directly if the player just touched ground (i.e. when the game is starting)
        if (!controller2D.isGrounded && !((FSM.PreviousState is PlayerWaitingGameStart) && controller2D.wasGroundedLastFrame) && !((FSM.PreviousState is PlayerPassingMinigame) 
            && CurrentSpecialEvent != null && CurrentSpecialEvent.ExitPositionIsStartPosition) && !(CurrentSpecialEvent != null && CurrentSpecialEvent.SpecialEventId == SpecialEventId.GET_OFF_WATER))
        {
            MessageDispatcher.Instance().DispatchMessage(ID, MessageType.FALL);
        }else if (reachedLevelEnd)
        {
            MessageDispatcher.Instance().DispatchMessage(ID, MessageType.VICTORY_CELEBRATION);
        }
    }

    public void InitJumping()
    {
        PlayAnimation("Jumping");
        // Both values are set because ApplyGravity reads controller2D.velocity.y while
        // ApplyMovement uses currentSpeed.
        controller2D.velocity.y = minJumpSpeed;
        currentSpeed.y = minJumpSpeed;
        movementParticlesEmitter.Play();
        SoundManager.PlaySfx("sfx_action_jump");
    }

    public void UpdateJumping()
    {
        // A double jump needs jumpStarted, which means the jump has already spent at least one
        // fixed step in the air.
        if (Input.GetMouseButtonDown(0) && IsInInputArea() && jumpStarted && !reachedLevelEnd && Time.timeScale == 1)
        {
            MessageDispatcher.Instance().DispatchMessage(ID, MessageType.DOUBLE_JUMP);
        }
    }

    public void FixedUpdateJumping()
    {
        // Holding the button while rising adds speed. For example, 10 per second at a 0.02 step
        // adds 0.2 per step, and this stops once y reaches zero or below.
        if (!controller2D.isGrounded && Input.GetMouseButton(0) && IsInInputArea() && currentSpeed.y > 0 && Time.timeScale == 1)
        {
            currentSpeed.y += onAirJumpAddedSpeed * Time.fixedDeltaTime;
        }

        // Movement runs before gravity here, the reverse of the running order, so the first step
        // moves at the full jump speed.
        ApplyMovement();
        ApplyGravity();

        // Dispatch landing event avoiding messages when the player is ascending or when the player just pressed play (started in air)
        if (!controller2D.isGrounded)
        {
            jumpStarted = true;
        }
        // FALL takes priority while descending in the air. RUN is sent only once the player is
        // grounded after at least one airborne step.
        if (controller2D.velocity.y < 0 && !controller2D.isGrounded)
        {
            MessageDispatcher.Instance().DispatchMessage(ID, MessageType.FALL);
        }else if (controller2D.isGrounded && jumpStarted)
        {
            MessageDispatcher.Instance().DispatchMessage(ID, MessageType.RUN);
        }
    }
    
    public void ExitJumping()
    {
        // Clearing the flag means the next jump again has to be airborne for a step before it can
        // land or double jump.
        jumpStarted = false;
    }

    public void InitDoubleJumping()
    {
        PlayAnimation("DoubleJumping");
        controller2D.velocity.y = secondJumpSpeed;
        currentSpeed.y = secondJumpSpeed;
        SoundManager.PlaySfx("sfx_action_doublejump");
    }

    public void UpdateDoubleJumping()
    {}

    public void FixedUpdateDoubleJumping()
    {
        ApplyGravity();

        ApplyMovement();

        // FALL is dispatched while descending, but the double jump state has no case for it. A
        // grounded step sends RUN and spawns ground-hit particles at the feet.
        if (controller2D.velocity.y < 0 && !controller2D.isGrounded)
        {
            MessageDispatcher.Instance().DispatchMessage(ID, MessageType.FALL);
        }
        else if (controller2D.isGrounded)
        {
            MessageDispatcher.Instance().DispatchMessage(ID, MessageType.RUN);
            Instantiate(hitGroundParticlesPrefab, feetParticlesParent.position, Quaternion.identity);
        }
    }

    public void ExitDoubleJumping()
    {}

    public void InitFalling()
    {
        // Vertical speed is zeroed and one move is made at once, so the fall starts with no
        // vertical speed but keeps the x speed from the previous state.
        currentSpeed.y = 0;
        ApplyMovement();
        // Use a different animation if the player ran before falling
        if (FSM.PreviousState is PlayerRunning)
        {
            PlayAnimation("FallingFromPlatform");
        }
        else
        {
            PlayAnimation("Falling");
        }
        
        // Start emitting particles
        movementParticlesEmitter.Play();
    }

    public void UpdateFalling()
    {
        if (Input.GetMouseButtonDown(0) && IsInInputArea())
        {
            // A double jump from a fall is allowed only if the fall came from jumping or running,
            // so falling after a double jump cannot jump again.
            if (FSM.PreviousState is PlayerJumping || FSM.PreviousState is PlayerRunning)
            {
                if (!reachedLevelEnd && Time.timeScale == 1)
                {
                    MessageDispatcher.Instance().DispatchMessage(ID, MessageType.DOUBLE_JUMP);
                }
            }
        }
    }

    public void FixedUpdateFalling()
    {
        ApplyGravity();

        ApplyMovement();

        if (controller2D.isGrounded)
        {
            MessageDispatcher.Instance().DispatchMessage(ID, MessageType.RUN);
            Instantiate(hitGroundParticlesPrefab, feetParticlesParent.position, Quaternion.identity);
        }
    }

    public void InitFallingToDeath()
    {
        PlayAnimation("FallingToDeath");
        // Motion stops and the camera holds its current position. ResetScene runs 1.5 seconds
        // later, called by name through Invoke.
        currentSpeed = Vector2.zero;
        ApplyMovement();
        playerCamera.FocusOnPosition(playerCamera.transform.position, Vector2.zero, false);
        Invoke("ResetScene", 1.5f);

        // Start emitting particles
        movementParticlesEmitter.Play();
        SoundManager.PlaySfx("sfx_char_fall");
    }

    public void FixedUpdateFallingToDeath()
    {
        // Because Init zeroed x, from here on only gravity moves the player.
        ApplyMovement();
        ApplyGravity();
    }

    public void InitLosing()
    {
        movementParticlesEmitter.Stop();
        Handheld.Vibrate();
        PlayAnimation("LosingAfterCollision");
        transform.position -= Vector3.forward;
        currentSpeed = Vector2.zero;
        ApplyMovement();
        playerCamera.FocusOnPosition(playerCamera.transform.position, Vector2.zero, false);
        playerCamera.ShakeScreenOnPlayersDeath();
        Instantiate(loseByCollisionParticlesPrefab, transform.position, Quaternion.identity);
        // The retry flow starts after 3 seconds, compared with 1.5 seconds for falling to death.
        Invoke("ResetScene", 3f);
        SoundManager.PlaySfx("sfx_char_dizzy");
    }

    public void FixedUpdateLosing()
    {
        ApplyMovement();
        ApplyGravity();
    }

    public void InitReachedLevelEnd()
    {
        movementParticlesEmitter.Stop();
        PlayAnimation("Victory");
        currentSpeed = Vector2.zero;

        //Camera focus on level end
        playerCamera.FocusOnPosition(LevelLoader.CurrentInstance.Checkpoints[1].transform.position, Vector2.zero, false);

        ApplyMovement();
        SoundManager.PlaySfx("sfx_level_complete");
        // EndScene runs 3 seconds later and starts the win coroutine.
        Invoke("EndScene",3);
    }

    /// <summary>
    /// shouldRun comes from the calling state. When it is false, the victory animation from Init
    /// keeps playing and the player stays still.
    /// </summary>
    public void UpdateReachedLevelEnd(bool shouldRun)
    {
        if (shouldRun)
        {
            PlayAnimation("Running");
        }
    }

    public void FixedUpdateReachedLevelEnd(bool shouldRun)
    {
        if (shouldRun)
        {
            currentSpeed.x = movementSpeed;
            ApplyGravity();
            ApplyMovement();
        }
    }

    public void InitEnteringSpecialEvent()
    {
        // Initialize animation
        movementParticlesEmitter.Stop();
        if (controller2D.isGrounded)
        {
            // The animation is chosen only if the player is grounded on entry; otherwise
            // FixedUpdateEnteringSpecialEvent picks it once the player lands.
            if(CurrentSpecialEvent.SpecialEventId != SpecialEventId.GET_OFF_WATER)
            {
                PlayAnimation("Running");
            }
            else
            {
                PlayAnimation("RunningWater");
            }
        }

        // The SmoothDamp references and the timer are reset so that each special event eases from
        // a fresh start.
        currentDeaccelerationSpeedX = 0;
        currentDeaccelerationSpeedY = 0;
        currentTimeToGetToMinigameSpeed = 0;

        // Position camera
        playerCamera.FocusOnPosition(CurrentSpecialEvent.CameraFocusPosition.position,
            CurrentSpecialEvent.ExitPositionIsStartPosition ? transform.position : CurrentSpecialEvent.ExitPosition, true);
    }

    public void UpdateEnteringSpecialEvent()
    {
        // Accumulates frame time. Once the total reaches timeToGetToMinigameSpeed,
        // INIT_SPECIAL_EVENT is dispatched every frame until the state changes.
        currentTimeToGetToMinigameSpeed += Time.deltaTime;
        if(currentTimeToGetToMinigameSpeed >= timeToGetToMinigameSpeed)
        {
            MessageDispatcher.Instance().DispatchMessage(ID, MessageType.INIT_SPECIAL_EVENT);
        }
    }

    public void FixedUpdateEnteringSpecialEvent()
    {
        // Eases x toward enteringMinigameMinSpeed over roughly timeToGetToMinigameSpeed seconds.
        // For example, x going from 8 toward 2 ends near 2 by then.
        currentSpeed.x = Mathf.SmoothDamp(currentSpeed.x, enteringMinigameMinSpeed, ref currentDeaccelerationSpeedX, timeToGetToMinigameSpeed);
        // While the player is airborne, ApplyGravity then replaces this y value with one built
        // from the controller velocity.
        currentSpeed.y = Mathf.SmoothDamp(currentSpeed.y, enteringMinigameMinSpeed, ref currentDeaccelerationSpeedY, timeToGetToMinigameSpeed);
        // The animation slows with the player. When x is half of movementSpeed, the animator plays
        // at 0.5.
        animator.speed = (currentSpeed.x / movementSpeed);
        ApplyGravity();
        ApplyMovement();

        if (controller2D.isGrounded)
        {
            if (CurrentSpecialEvent.SpecialEventId != SpecialEventId.GET_OFF_WATER)
            {
                PlayAnimation("Running");
            }
            else
            {
                PlayAnimation("RunningWater");
            }
        }
    }

    public void InitFallingWater()
    {
        currentSpeed.y = 0;
        ApplyMovement();
        PlayAnimation("FallingWater");

        // Start emitting particles
        movementParticlesEmitter.Play();
    }

    public void UpdateFallingWater()
    {
    }

    public void FixedUpdateFallingWater()
    {
        ApplyGravity();

        ApplyMovement();

        if (controller2D.isGrounded)
        {
            MessageDispatcher.Instance().DispatchMessage(ID, MessageType.RUN);
            Instantiate(hitWaterParticlesPrefab, paddleRightParticlesParent.position, Quaternion.identity);
        }
    }

    public void InitWaitingForMinigameInput()
    {
        currentSpeed.x = 0;
        currentSpeed.y = 0;
        PlayAnimation("ChoosingItem");

        // The HUD bar is given OnGiveAnswer as its callback, and that method turns the answer into
        // a message.
        hudManagerRef.ShowMinigameBar(CurrentSpecialEvent.SpecialEventId, OnGiveAnswer);
    }

    public void InitBouncing()
    {
        // Sends the player backward at running speed with verticalSpeedOnBounce as vertical speed,
        // making the first move at once.
        PlayAnimation("FallingFromPlatform");
        controller2D.velocity.y = 0;
        currentSpeed.y = verticalSpeedOnBounce;
        currentSpeed.x = -movementSpeed;
        ApplyMovement();
    }

    public void UpdateBouncing()
    {
    }

    public void FixedUpdateBouncing()
    {
        ApplyGravity();
        ApplyMovement();
        if (controller2D.isGrounded)
        {
            MessageDispatcher.Instance().DispatchMessage(ID, MessageType.RUN);
            Instantiate(hitGroundParticlesPrefab, feetParticlesParent.position, Quaternion.identity);
        }
    }

    public void OnGiveAnswer(bool rightAnswer)
    {
        if (rightAnswer)
        {
            MessageDispatcher.Instance().DispatchMessage(ID, MessageType.RIGHT_MINIGAME_ANSWER);
        }
        else
        {
            MessageDispatcher.Instance().DispatchMessage(ID, MessageType.WRONG_MINIGAME_ANSWER);
        }
    }

    public void UpdateWaitingForMinigameInput()
    {
        // Each frame on which UpdateMinigameBar returns true dispatches MINIGAME_TIME_UP.
        if(hudManagerRef.UpdateMinigameBar())
        {
            MessageDispatcher.Instance().DispatchMessage(ID, MessageType.MINIGAME_TIME_UP);
        }
    }

    public void InitFailingMinigame()
    {
        PlayAnimation("FailingMinigame");
        
        // Animator speed goes back to 1 because entering the event scaled it down with the slowing
        // run.
        animator.speed = 1;
        // Chains two delays: after 1.5 seconds the bar is hidden and the camera returns to the
        // player, and after another 1.5 seconds ResetScene runs.
        Invoke("HideMinigameBarAfterFailing", 1.5f);
    }

    void HideMinigameBarAfterFailing()
    {
        hudManagerRef.HideMinigameBar();
        playerCamera.FocusOnPlayer();
        Invoke("ResetScene", 1.5f);

    }

    void HideMinigameDelayed()
    {
        hudManagerRef.HideMinigameBar();
    }

    public void InitPassingMinigame()
    {
        // Victory animation
        PlayAnimation("Victory");
        CurrentSpecialEvent.PlaySuccessAnimation();
        
        animator.speed = 1;
        // The animator's object is hidden while the event plays its own success animation.
        // ExitPassingMinigame shows it again.
        animator.gameObject.SetActive(false);
        Invoke("HideMinigameDelayed", 2.5f);

        // The player is warped to the ground before any repositioning. When the exit is elsewhere,
        // only x and y take ExitPosition and z is kept.
        controller2D.warpToGrounded();
        if (!CurrentSpecialEvent.ExitPositionIsStartPosition)
        {
            Vector3 newPosition = transform.position;
            newPosition.x = CurrentSpecialEvent.ExitPosition.x;
            newPosition.y = CurrentSpecialEvent.ExitPosition.y;
            transform.position = newPosition;
        }
        ApplyGravity();
    }

    public void ExitPassingMinigame()
    {
        animator.gameObject.SetActive(true);
        playerCamera.FocusOnPlayer();
    }

    public void InitRunningWater()
    {
        movementParticlesEmitter.Stop();
        // Use a different animation if the player just fell
        if (FSM.PreviousState is PlayerFallingWater)
        {
            PlayAnimation("FallAndRunWater");
        }
        else
        {
            PlayAnimation("RunningWater", true);
        }
    }

    public void UpdateRunningWater()
    {
        if (Input.GetMouseButtonDown(0) && IsInInputArea() && controller2D.isGrounded && !reachedLevelEnd && Time.timeScale == 1)
        {
            MessageDispatcher.Instance().DispatchMessage(ID, MessageType.JUMP);
        }
    }

    public void FixedUpdateRunningWater()
    {
        currentSpeed.x = movementSpeed;

        ApplyGravity();

        ApplyMovement();

        // Fall directly if the player just touched ground (i.e. when the game is starting)
        if (!controller2D.isGrounded && !((FSM.PreviousState is PlayerWaitingGameStart) && controller2D.wasGroundedLastFrame) && !((FSM.PreviousState is PlayerPassingMinigame)
            && CurrentSpecialEvent != null && CurrentSpecialEvent.ExitPositionIsStartPosition))
        {
            MessageDispatcher.Instance().DispatchMessage(ID, MessageType.FALL);
        }
        else if (reachedLevelEnd)
        {
            MessageDispatcher.Instance().DispatchMessage(ID, MessageType.VICTORY_CELEBRATION);
        }
    }

    public void InitJumpingWater()
    {
        PlayAnimation("JumpingWater");
        // Same as the land jump, including writing both velocities, but with water animation and
        // sound.
        controller2D.velocity.y = minJumpSpeed;
        currentSpeed.y = minJumpSpeed;
        movementParticlesEmitter.Play();
        SoundManager.PlaySfx("sfx_action_waterjump");
    }

    public void UpdateJumpingWater()
    {}
    
    public void FixedUpdateJumpingWater()
    {
        if (!controller2D.isGrounded && Input.GetMouseButton(0) && IsInInputArea() && currentSpeed.y > 0 && Time.timeScale == 1)
        {
            currentSpeed.y += onAirJumpAddedSpeed * Time.fixedDeltaTime;
        }

        ApplyMovement();
        ApplyGravity();

        // Dispatch landing event avoiding messages when the player is ascending or when the player just pressed play (started in air)
        if (!controller2D.isGrounded)
        {
            jumpStarted = true;
        }
        // As on land, FALL wins while descending, and RUN needs jumpStarted so the take-off step
        // is not counted as a landing.
        if (controller2D.velocity.y < 0 && !controller2D.isGrounded)
        {
            MessageDispatcher.Instance().DispatchMessage(ID, MessageType.FALL);
        }
        else if (controller2D.isGrounded && jumpStarted)
        {
            MessageDispatcher.Instance().DispatchMessage(ID, MessageType.RUN);
        }
    }

    public void ExitJumpingWater()
    {
        jumpStarted = false;
    }

    public override void ChangeState(State newState)
    {
        base.ChangeState(newState);
        // The label is written after the base change, using the new state's ToString.
        currentStateLabel.text = newState.ToString();
    }
    /// <summary>
    /// Set from ENTER_SPECIAL_EVENT messages. It has to be set before the special-event methods
    /// run, because they read it without a null check.
    /// </summary>
    public SpecialEventTrigger CurrentSpecialEvent { get; set; }

    public Vector2 FeetPosition {
        get {
            return feetParticlesParent.position;
        }
    }

    private void ResetScene()
    {
        StartCoroutine(iGUICode_GamePlayTestScene.getInstance().hudTryAgain());
    }

    private void EndScene()
    {
        StartCoroutine(iGUICode_GamePlayTestScene.getInstance().hudWinner());
    }

    public void OnLevelEnded()
    {
        reachedLevelEnd = true;
    }

    public void OnCollectCoin(NormalCoin coin)
    {
        SoundManager.PlaySfx("sfx_collect_coin");
        PlayerRunStatus.OnCollectCoin(coin);
        hudManagerRef.SetMoney(PlayerRunStatus.GetMoneyAmount());
    }

    public void OnCollectSpecialObject(SpecialCollectibleObject specialObject, int appearanceOrder)
    {
        PlayerRunStatus.OnCollectSpecialObject(specialObject);
        hudManagerRef.SetMoney(PlayerRunStatus.GetMoneyAmount());
        hudManagerRef.AddSpecialObject(specialObject.Id, appearanceOrder);
        SoundManager.PlaySfx("sfx_collect_pictogram");
    }

    /// <summary>
    /// Animation events are matched by exact string; any name not listed does nothing.
    /// </summary>
    public void AnimationEventHandler(string eventName)
    {
        if(eventName == "AnimationEnded")
        {
            MessageDispatcher.Instance().DispatchMessage(ID, MessageType.RUN);
        }else if (eventName == "ReactToCollision")
        {
            // Replaces the whole velocity with the knockback and moves once immediately.
            currentSpeed = onCollideWithObstacleKnockbackSpeed;
            ApplyMovement();
            // Disables this object's collider and toggles the Scenario layer in platformMask with
            // XOR, so the player stops colliding with scenery. A second call would toggle the
            // layer back on.
            GetComponent<Collider2D>().enabled = false;
            controller2D.platformMask ^= LayerMask.GetMask("Scenario");
        }else if(eventName == "SpawnStepParticles")
        {
            Instantiate(stepParticlesPrefab, feetParticlesParent.position, Quaternion.identity);
            SoundManager.PlaySfx("sfx_action_run");
        }
        else if(eventName == "SpawnWaterStepParticlesRight")
        {
            Instantiate(stepWaterParticlesPrefab, paddleRightParticlesParent.position, Quaternion.identity);
            SoundManager.PlaySfx("sfx_action_rowing");
        }
        else if(eventName == "SpawnWaterStepParticlesLeft")
        {
            Instantiate(stepWaterParticlesPrefab, paddleLeftParticlesPosition.position, Quaternion.identity);
            SoundManager.PlaySfx("sfx_action_rowing");
        }
    }

    void OnController2DCollided(RaycastHit2D hit)
    {
        // BOUNCE is sent only for a right-side hit whose normal x is exactly -1, meaning a wall
        // facing left, and whose collider is not a PolygonCollider2D.
        if (controller2D.collisionState.right)
        {
            if(hit.normal.x == -1 && !(hit.collider is PolygonCollider2D))
            {    
                MessageDispatcher.Instance().DispatchMessage(ID, MessageType.BOUNCE);
            }
        }
    }

    public void WarpToGrounded()
    {
        controller2D.warpToGrounded();
    }

    public bool IsInInputArea()
    {
        // Excludes taps in the top-right corner: the rightmost eighth and the top 1/5.2 of the
        // screen, measured with y counted from the bottom. For example, on a 1920x1080 screen, a
        // tap with x above 1680 and y above about 872.3 is ignored.
        return !(Input.mousePosition.x > screenSize.x - (screenSize.x/8) && Input.mousePosition.y > screenSize.y - (screenSize.y / 5.2f));
    }

    public bool IsGrounded
    {
        get
        {
            return controller2D.isGrounded;
        }
    }

    public bool MovingUp
    {
        get
        {
            return controller2D.velocity.y > 0;
        }
    }

    public bool MovingDown
    {
        get
        {
            // The threshold is 0.1, not 0, so standing still and slight upward motion also count
            // as moving down.
            return controller2D.velocity.y < 0.1f;
        }
    }
}
