/*
 * Component that only exposes an inspector-set MinigameIconId as a read-only property.
 */
using UnityEngine;

public class MinigameIcon : MonoBehaviour {
	[SerializeField]
	private MinigameIconId iconId;
	
	public MinigameIconId IconId {
		get {
			return iconId;
		}
	}
}
