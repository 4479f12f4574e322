/*
 * Destroys its own GameObject when an animation event calls OnAnimationEvent.
 */
using UnityEngine;

public class AutoDestroyOnAnimationEvent : MonoBehaviour
{
	private void OnAnimationEvent ()
	{
		Destroy (gameObject); // Destroy this GameObject
	}
}
