/*
 * Shows a collected special item in the HUD. The bronze and gold medal ids each enable their own
 * iGUI image. Any other id is treated as a pictogram. Its enum name becomes a resource name, and
 * its display name is looked up in the pictogram table by language. Both are then pushed into
 * iGUICode_GamePlayTestScene widgets.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class ItemIdPrefabPair {
	public SpecialCollectibleItemId itemId;
	public GameObject prefab;
}

public class SpecialCoinsContainer : MonoBehaviour {
	[SerializeField]
	private List<Transform> specialObjectsParents;
	[SerializeField]
	private List<ItemIdPrefabPair> specialObjectsHUDPrefabs;
	
	private List<GameObject> currentSpecialObjects;
	private Dictionary<SpecialCollectibleItemId, GameObject> specialObjectsHUDPrefabsDict;
	
	
	void Awake() {
		currentSpecialObjects = new List<GameObject>();
		InitSpecialObjectsHUDPrefabsDict();
	}
	
	
	void InitSpecialObjectsHUDPrefabsDict() {
		specialObjectsHUDPrefabsDict = new Dictionary<SpecialCollectibleItemId, GameObject>();
		foreach(ItemIdPrefabPair pair in specialObjectsHUDPrefabs) {
			// Add throws ArgumentException on a repeated itemId.
			specialObjectsHUDPrefabsDict.Add(pair.itemId, pair.prefab);
		}
	}
	
	
	public void AddSpecialObject(SpecialCollectibleItemId itemId, int appearanceOrder) {
		switch(itemId) {
			case SpecialCollectibleItemId.TOM_BRONZE_MEDAL:
				print("Bronze");
				iGUICode_GamePlayTestScene.getInstance().image27.setEnabled(true);
				break;
				
			case SpecialCollectibleItemId.TOM_GOLD_MEDAL:
				print("Gold");
				iGUICode_GamePlayTestScene.getInstance().image5.setEnabled(true);
				break;
				
			default : 
				print("Pictogram");
				
				// Example: an id named AB_CD becomes "abcd" and is loaded from Resources under
				// Collections/Pictos.
				string itemSprite = itemId.ToString().Replace("_", string.Empty).ToLower();
				string itemName = string.Empty;
				int pos = 0;
				// Scans a fixed 23 table entries and keeps the last match; with no match pos stays
				// 0, so entry 0's name is shown.
				for(int i = 0; i < 23; i++)
				{
					if(iGUICode_GamePlayTestScene.getInstance().pictogramsNames[i].pictoId == itemId)
					{
						pos = i;
					}
				}
				// Language 1 takes the pictoEN name; any other value falls to pictoPT.
				switch(iGUICode_GamePlayTestScene.getInstance().lang)
				{
				default:
					itemName = iGUICode_GamePlayTestScene.getInstance().pictogramsNames[pos].pictoPT;
					break;
					
				case 1:
					itemName = iGUICode_GamePlayTestScene.getInstance().pictogramsNames[pos].pictoEN;
					break;
				}
				iGUICode_GamePlayTestScene.getInstance().card = itemSprite;
				
				
				iGUICode_GamePlayTestScene.getInstance().image6.image = (Texture2D) Resources.Load("Collections/Pictos/" + itemSprite);
				
				iGUICode_GamePlayTestScene.getInstance().image20.image = (Texture2D) Resources.Load("Collections/Pictos/" + itemSprite);
				iGUICode_GamePlayTestScene.getInstance().label4.label.text = itemName;
				iGUICode_GamePlayTestScene.getInstance().picto.setEnabled(false);
				iGUICode_GamePlayTestScene.getInstance().image6.setEnabled(true);	
				break;
				
		}
	}
}
