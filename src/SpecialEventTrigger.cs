/*
 * Turns a child collider into a trigger that, when a PlayerController enters, sends
 * ENTER_SPECIAL_EVENT with itself to the player and starts blinking an obstacle. The blink tweens
 * either one sprite set by a subclass in Setup or, failing that, every sprite tagged tagToBlink,
 * by repeatedly swinging the material float _TargetColorPredominance through iTween callbacks.
 * Afterwards PlaySuccessAnimation shows the success animation, and animation events routed to
 * AnimationEventHandler play sounds or send messageOnWinMinigame.
 */
using UnityEngine;

public class SpecialEventTrigger : MonoBehaviour {

	[SerializeField] private SpecialEventId specialEventId;
	[SerializeField] private Transform cameraFocusPosition;
	[SerializeField] private GameObject animationObject;
	[SerializeField] private Transform exitPosition;
	/// <summary>
	/// When true, the exit point is moved to wherever the player stands at success, so ExitPosition
	/// returns that spot.
	/// </summary>
	[SerializeField] private bool exitPositionIsStartPosition;
	[SerializeField] private LanteNo.MessageType messageOnWinMinigame = LanteNo.MessageType.RUN;

	[SerializeField] private float timeToStartBlinking = 0.5f;
	[SerializeField] private float blinkObstacleInterval = 0.5f;
	[SerializeField] private float blinkObstacleMaxColorIntensity = 0.75f;
	[SerializeField] private int numberOfTimesToBlinkObstacle = 3;

	[SerializeField] private string tagToBlink;
		
	protected BoxCollider2D triggerCollider;
	protected Rigidbody2D triggerRigidbody;
	protected PlayerController player;
	protected SpriteRenderer obstacleSprite;

	/// <summary>
	/// Counts downward swings of the blink and is never reset here, so the blink sequence runs
	/// through its count only once per component.
	/// </summary>
	private int currentNumberOfBlinks;

	private System.Collections.Generic.List<SpriteRenderer> taggedObstacles;

	public virtual void Setup (string extraParameter) {
		
	}

	void Awake () {
		triggerCollider = GetComponentInChildren<BoxCollider2D>();
		triggerRigidbody = GetComponentInChildren<Rigidbody2D>();

		triggerCollider.isTrigger = true;
		// Kinematic so physics forces never move the trigger.
		triggerRigidbody.isKinematic = true;

		if (!string.IsNullOrEmpty(tagToBlink))
		{
			taggedObstacles = new System.Collections.Generic.List<SpriteRenderer>();

			// Collected once in Awake, so tagged objects created later are not blinked; each needs
			// a SpriteRenderer for the material access during blinking.
			GameObject[] obstaclesArray = GameObject.FindGameObjectsWithTag(tagToBlink);
			foreach (GameObject obstacle in obstaclesArray)
			{
				taggedObstacles.Add(obstacle.GetComponent<SpriteRenderer>());
			}
		}
	}

	void OnTriggerEnter2D (Collider2D collider) {
		OnSpecialEventTriggered(collider);
	}

	protected virtual void OnSpecialEventTriggered (Collider2D collider) {
		// player stays set afterwards and is read by PlaySuccessAnimation and
		// AnimationEventHandler, so those need a player to have entered first.
		player = collider.gameObject.GetComponent<PlayerController>();

		if (player != null) {
			StartBlinking();
			LanteNo.MessageDispatcher.Instance().DispatchMessage(player.ID, LanteNo.MessageType.ENTER_SPECIAL_EVENT, this);
		}
	}

	public void PlaySuccessAnimation () {
		animationObject.SetActive(true);

		if (exitPositionIsStartPosition) {
			// Recorded before the warp so the exit point is where the player stood, not where
			// WarpToGrounded puts them.
			exitPosition.position = player.transform.position;
			player.WarpToGrounded();
		}
	}

	protected virtual void AnimationEventHandler (string eventName) {
		switch (eventName) {
		case "PlayGetOffWaterSFX":
			SoundManager.PlaySfx("sfx_action_power_float_exit");
			break;

		case "PlayEnterWaterSFX":
			SoundManager.PlaySfx("sfx_action_power_float");
			break;

		case "PlayUmbrellaSFX":
			SoundManager.PlaySfx("sfx_action_power_umbrella");
			break;

		// Any event name not listed above sends the win message, which is RUN unless changed in
		// the inspector.
		default:
			LanteNo.MessageDispatcher.Instance().DispatchMessage(player.ID, messageOnWinMinigame);
			break;
		}
	}

	private void StartBlinking () {
		// A sprite assigned by a subclass wins over the tag; with neither, nothing blinks.
		if (obstacleSprite)
		{
			// Invoke finds the method by name after the delay, so renaming it stops the blink
			// without a compile error.
			Invoke("BlinkObstacle", timeToStartBlinking);
		}
		else if (!string.IsNullOrEmpty(tagToBlink))
		{
			Invoke("BlinkTaggedObstacles", timeToStartBlinking);
		}
	}

	private void BlinkObstacle () {
		if (currentNumberOfBlinks < numberOfTimesToBlinkObstacle)
		{
			float currentValue = obstacleSprite.material.GetFloat("_TargetColorPredominance");

			float fromValue = currentValue;
			// Tweens to the mirror of the current value: with max 0.75, 0 goes to 0.75 and 0.75
			// goes back to 0. Only the move down (target below 0.375) counts, so three blinks give
			// three full up-and-down cycles ending at 0.
			float toValue = blinkObstacleMaxColorIntensity - currentValue;

			if (toValue < blinkObstacleMaxColorIntensity / 2)
			{
				currentNumberOfBlinks ++;
			}

			// iTween passes the tweened value to UpdateBlink each frame and calls BlinkObstacle
			// again on completion, which forms the loop until the count runs out.
			iTween.ValueTo(this.gameObject, iTween.Hash("from", fromValue, "to", toValue, "time", blinkObstacleInterval, "onupdate", "UpdateBlink", "oncomplete", "BlinkObstacle"));
		}
	}

	private void BlinkTaggedObstacles ()
	{
		if (currentNumberOfBlinks < numberOfTimesToBlinkObstacle)
		{
			// The first tagged sprite drives the value for all of them, since UpdateTaggedBlink
			// writes the same value to each.
			float currentValue = taggedObstacles[0].material.GetFloat("_TargetColorPredominance");

			float fromValue = currentValue;
			float toValue = blinkObstacleMaxColorIntensity - currentValue;

			if (toValue < blinkObstacleMaxColorIntensity / 2)
			{
				currentNumberOfBlinks ++;
			}

			iTween.ValueTo(this.gameObject, iTween.Hash("from", fromValue, "to", toValue, "time", blinkObstacleInterval, "onupdate", "UpdateTaggedBlink", "oncomplete", "BlinkTaggedObstacles"));
		}
	}

	private void UpdateBlink (float newValue) {
		obstacleSprite.material.SetFloat("_TargetColorPredominance", newValue);
	}

	private void UpdateTaggedBlink (float newValue)
	{
		foreach (SpriteRenderer obstacle in taggedObstacles)
		{
			obstacle.material.SetFloat("_TargetColorPredominance", newValue);
		}
	}

	public SpecialEventId SpecialEventId {
		get {
			return specialEventId;
		}
	}

	public Transform CameraFocusPosition {
		get {
			return cameraFocusPosition;
		}
	}

	public Vector3 ExitPosition {
		get {
			return exitPosition.position;
		}
	}

	public bool ExitPositionIsStartPosition {
		get {
			return exitPositionIsStartPosition;
		}
	}
}
