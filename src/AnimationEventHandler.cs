/*
 * Forwards animation events to another GameObject by method name. The target and the method names
 * come from the inspector or from Setup. Each event handler passes its event name on, and does
 * nothing when no target is set. The reversed handler uses its own method name, which Setup leaves
 * unchanged.
 */
using System;
using UnityEngine;

public class AnimationEventHandler : MonoBehaviour
{
	[SerializeField] private GameObject callbackTarget;
	[SerializeField] private string callback;
	[SerializeField] private string callbackReversedAnimations;
	
	public void Setup (GameObject callbackTarget, string callback)
	{
		this.callbackTarget = callbackTarget;
		this.callback = callback;
	}
	
	private void OnAnimationEvent (String eventName)
	{
		if (callbackTarget != null)
			callbackTarget.SendMessage (callback, eventName, SendMessageOptions.DontRequireReceiver); // Send message to one callback
	}

	private void OnAnimationReversedEvent (String eventName)
	{
		if (callbackTarget != null)
			callbackTarget.SendMessage (callbackReversedAnimations, eventName, SendMessageOptions.DontRequireReceiver); // Send message to one callback
	}
}
