/*
 * Acts as a kill volume. Awake forces the box collider to be a trigger on a kinematic body, and
 * any Player-layer object entering it is sent FALL_TO_DEATH through the dispatcher, addressed by
 * its PlayerController ID.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(BoxCollider2D))]
public class DeathZone : MonoBehaviour {
	private BoxCollider2D deathZoneCollider;
	private Rigidbody2D deathZoneRigidbody;
	
	
	void Awake() {
		deathZoneCollider = GetComponent<BoxCollider2D>();
		deathZoneRigidbody = GetComponent<Rigidbody2D>();
		deathZoneCollider.isTrigger = true;
		deathZoneRigidbody.isKinematic = true;
	}
	
	
	void OnTriggerEnter2D(Collider2D collider) {
		//if the player was the one who collided with it, kills the player
		if (collider.gameObject.layer == LayerMask.NameToLayer("Player")) {
			LanteNo.MessageDispatcher.Instance().DispatchMessage(collider.gameObject.GetComponent<PlayerController>().ID, LanteNo.MessageType.FALL_TO_DEATH);
		}
	}
}
