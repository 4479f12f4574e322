/*
 * Coin pickup: after the base collect effects it passes itself to the player, who reads its
 * CoinValue (default 1).
 */
using UnityEngine;

public class NormalCoin : CollectibleItem {
	[SerializeField]
	private int coinValue = 1;
	
	
	protected override void OnCollected(PlayerController player) {
		base.OnCollected(player);
		player.OnCollectCoin(this);
	}
	
	
	public int CoinValue {
		get {
			return coinValue;
		}
	}
}
