/*
 * Holds per-level settings edited in the Unity inspector and serves them by world and level
 * number. LevelConfigList builds a lookup keyed by (world, level) on the first GetLevelConfig
 * call. Each LevelConfig likewise builds its special-event prefab lookup on first request and
 * picks ground tilesets at random, weighted by predominancePerTileset.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelConfigList : MonoBehaviour {

	[SerializeField] private List<LevelConfig> levelConfigs;
	/// <summary>
	/// Keys are Vector2(world, level) with the ints stored as floats; null until the first lookup.
	/// </summary>
	private Dictionary<Vector2, LevelConfig> levelConfigsDict;

	private void InitLevelConfigsDictionary () {
		levelConfigsDict = new Dictionary<Vector2, LevelConfig>();

		foreach (LevelConfig levelconfig in levelConfigs) {
			// Dictionary.Add throws if two configs share the same world and level.
			levelConfigsDict.Add(new Vector2(levelconfig.WorldIndex, levelconfig.LevelIndex), levelconfig);
		}
	}

	public LevelConfig GetLevelConfig (int world, int level) {
		if (levelConfigsDict == null) {
			InitLevelConfigsDictionary();
		}

		// A pair with no config throws KeyNotFoundException rather than returning null.
		return levelConfigsDict[new Vector2(world, level)];
	}
}

[System.Serializable]
public class LevelConfig {
	[SerializeField] private int worldIndex;
	[SerializeField] private int levelIndex;
	[SerializeField] private string levelPath;
	[SerializeField] private int numberOfGroundTileSets;
	[SerializeField] private float initialParallaxVerticalPosition;
	[SerializeField] private List<float> predominancePerTileset;
	[SerializeField] private List<SpecialEventPrefabPerId> specialEventsPrefabs;
	
	private float predominancesSum;
	private Dictionary<SpecialEventId, GameObject> specialEventsPrefabsDict;

	private void InitPredominanceSum () {
		// The sum is cached after the first call, but a zero sum (all weights zero or an empty
		// list) is recomputed on every call.
		if (predominancesSum == 0) {
			predominancesSum = 0f;
			
			foreach (float predominance in predominancePerTileset) {
				predominancesSum += predominance;
			}
		}
	}

	/// <summary>
	/// Weighted pick: with weights [1, 3] the sum is 4; a draw of 2.5 passes index 0 (accumulator
	/// 1) and stops at index 1 (accumulator 4), so index 1 comes up about three times in four.
	/// </summary>
	public int GetTilesetIndexOffset() {
		InitPredominanceSum();

		float randomValue = Random.Range(0, predominancesSum);
		float accumulator = 0;

		for (int i = 0; i < predominancePerTileset.Count; i ++) {
			accumulator += predominancePerTileset[i];

			if (randomValue < accumulator) {
				return i;
			}
		}

		// Reached when the draw equals the sum exactly, since the float Random.Range can return
		// its upper bound, or when the list is empty.
		return 0;
	}

	private void InitSpecialEventsPrefabsDict () {
		specialEventsPrefabsDict = new Dictionary<SpecialEventId, GameObject>();

		foreach (SpecialEventPrefabPerId specialEventPerPrefab in specialEventsPrefabs) {
			// Duplicate ids throw here; ids missing from the list later throw in
			// GetSpecialEventPrefab.
			specialEventsPrefabsDict.Add(specialEventPerPrefab.id, specialEventPerPrefab.prefab);
		}
	}

	public GameObject GetSpecialEventPrefab (SpecialEventId id) {
		if (specialEventsPrefabsDict == null) {
			InitSpecialEventsPrefabsDict();
		}

		return specialEventsPrefabsDict[id];
	}

	public int WorldIndex {
		get {
			return worldIndex;
		}
	}

	public int LevelIndex {
		get {
			return levelIndex;
		}
	}

	public string LevelPath {
		get {
			return levelPath;
		}
	}

	public int NumberOfGroundTileSets {
		get {
			return numberOfGroundTileSets;
		}
	}

	public List<float> PredominancePerTileset {
		get {
			return predominancePerTileset;
		}
	}

	/// <summary>
	/// Stays 0 until GetTilesetIndexOffset has run once.
	/// </summary>
	public float PredominancesSum {
		get {
			return predominancesSum;
		}
	}

	public float InitialParallaxVerticalPosition {
		get {
			return initialParallaxVerticalPosition;
		}
		set {
		    initialParallaxVerticalPosition = value;
		}
	}
}

[System.Serializable]
public class SpecialEventPrefabPerId {
	public SpecialEventId id;
	public GameObject prefab;
}
