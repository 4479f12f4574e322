/*
 * Special pickup carrying an id, a coin value and an appearance order. On collection it hides its
 * transparent sprite and reports itself with that order to the player.
 * SetAlreadyCollectedAppearance instead swaps the normal sprite for the transparent one.
 */
using UnityEngine;

public class SpecialCollectibleObject : CollectibleItem {
	[SerializeField]
	protected SpecialCollectibleItemId id;
	[SerializeField]
	protected int coinValue;
	[SerializeField]
	protected float alreadyCollectedAlpha;
	[SerializeField]
	protected SpriteRenderer spriteTransparent;
	public int AppearanceOrder { get; set; }
	
	
	protected override void Awake() {
		base.Awake();
	}
	
	
	protected override void OnCollected(PlayerController player) {
		base.OnCollected(player);
		
		// Unity's object bool test skips a missing or destroyed renderer.
		if (spriteTransparent) {
			spriteTransparent.gameObject.SetActive(false);
		}
		
		player.OnCollectSpecialObject(this, AppearanceOrder);
	}
	
	
	public void SetAlreadyCollectedAppearance() {
		if (spriteTransparent) {
			sprite.gameObject.SetActive(false);
			spriteTransparent.gameObject.SetActive(true);
		}
	}
	
	
	public int CoinValue {
		get {
			return coinValue;
		}
	}
	
	
	public SpecialCollectibleItemId Id {
		get {
			return id;
		}
	}
}
