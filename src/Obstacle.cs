/*
 * Obstacle objects sit on the ground and send a death message to any player that touches them.
 * Start drops the obstacle onto the "Scenario" surface below it, and OnTriggerEnter2D reacts to
 * overlaps.
 */
using UnityEngine;
using LanteNo;

[RequireComponent(typeof(Collider2D))]
[RequireComponent(typeof(Rigidbody2D))]
public class Obstacle : MonoBehaviour
{
    private Collider2D obstacleCollider;
    private Rigidbody2D obstacleRigidbody;

    private void Awake()
    {
        obstacleCollider = GetComponent<Collider2D>();
        obstacleRigidbody = GetComponent<Rigidbody2D>();

        // With a trigger collider and a kinematic body, the obstacle is not pushed by physics but
        // still gets trigger callbacks.
        obstacleCollider.isTrigger = true;
        obstacleRigidbody.isKinematic = true;
    }

    private void Start()
    {
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.down, 10, LayerMask.GetMask("Scenario"));

        if (hit.collider)
        {
            // The obstacle moves down by the distance to the first hit within 10 units; for
            // example, at y=3 with ground hit at y=1 it moves down 2.
            transform.position += Vector3.down * Mathf.Abs(transform.position.y - hit.point.y);
        }
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            // The touching object must carry a PlayerController, whose ID is the recipient of the
            // DIE message.
            MessageDispatcher.Instance().DispatchMessage(collider.gameObject.GetComponent<PlayerController>().ID, MessageType.DIE);
        } 
    }
}
