/*
 * Base class for pickups. A Player-layer trigger contact disables the collider, plays the
 * Collected animation and spawns particles, and the item destroys itself when the animator reports
 * AnimationEnded. Subclasses extend OnCollected to credit the player.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class CollectibleItem : MonoBehaviour {
	[SerializeField]
	protected Animator animator;
	[SerializeField]
	protected ParticleSystem onCollectedParticles;
	protected Collider2D trigger;
	protected SpriteRenderer sprite;
	
	
	protected virtual void Awake() {
		trigger = GetComponent<Collider2D>();
		sprite = GetComponentInChildren<SpriteRenderer>();
	}
	
	
	void Start() {
		animator.SetTrigger("Idle");
	}
	
	
	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.gameObject.layer == LayerMask.NameToLayer("Player")) {
			OnCollected(collider.gameObject.GetComponent<PlayerController>());
		}
	}
	
	
	protected virtual void OnCollected(PlayerController player) {
		// Disabling the trigger first stops a second contact from collecting the item again while
		// the animation plays.
		trigger.enabled = false;
		sprite.gameObject.SetActive(true);
		animator.SetTrigger("Collected");
		Instantiate(onCollectedParticles, transform.position, Quaternion.identity);
	}
	
	
	protected virtual void OnAnimationEvent(string animationEvent) {
		if (animationEvent == "AnimationEnded") {
			Destroy(gameObject);
		}
	}
}
