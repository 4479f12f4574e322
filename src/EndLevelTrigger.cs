/*
 * Acts as a level exit. Awake makes the box collider a trigger on a kinematic body so it detects
 * without pushing, and a Player-layer object entering it is sent LEVEL_ENDED through the
 * dispatcher, addressed by its PlayerController ID.
 */
using UnityEngine;
using LanteNo;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(BoxCollider2D))]
public class EndLevelTrigger : MonoBehaviour {
	private BoxCollider2D endLevelTriggerCollider;
	private Rigidbody2D endLevelRigidbody;
	
	
	void Awake() {
		endLevelTriggerCollider = GetComponent<BoxCollider2D>();
		endLevelRigidbody = GetComponent<Rigidbody2D>();
		endLevelTriggerCollider.isTrigger = true;
		endLevelRigidbody.isKinematic = true;
	}
	
	
	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.gameObject.layer == LayerMask.NameToLayer("Player")) {
			MessageDispatcher.Instance().DispatchMessage(collider.gameObject.GetComponent<PlayerController>().ID, MessageType.LEVEL_ENDED);
		}
	}
}
