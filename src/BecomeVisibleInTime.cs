/*
 * Hides the given object at Start and reactivates it after timeToBecomeVisible seconds, through an
 * Invoke by method name.
 */
using UnityEngine;

public class BecomeVisibleInTime : MonoBehaviour
{
	[SerializeField] private float timeToBecomeVisible;
	[SerializeField] private GameObject objectToBecomeVisible;
	
	private void Start ()
	{
		objectToBecomeVisible.SetActive (false);
		Invoke ("TurnObjectVisible", timeToBecomeVisible);
	}
	
	private void TurnObjectVisible ()
	{
		objectToBecomeVisible.SetActive (true);
	}
}
