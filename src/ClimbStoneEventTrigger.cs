/*
 * Spawns a climbable obstacle for a special event. Setup turns its text parameter into a
 * ClimbableObstacle value and builds a lookup from the inspector list. It then instantiates the
 * matching prefab under this trigger at the marked position and hands its SpriteRenderer to the
 * base class through obstacleSprite. Animation events play a sound for the plunger cue and pass
 * only AnimationEnded on to the base handler; any other event name is ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class ClimbableObstaclePerPrefab {
	public ClimbableObstacle obstacleId;
	public GameObject obstaclePrefab;
}

public class ClimbStoneEventTrigger : SpecialEventTrigger {
	[SerializeField]
	private Transform obstaclePosition;
	[SerializeField]
	private List<ClimbableObstaclePerPrefab> obstaclesPrefabs;
	
	private Dictionary<ClimbableObstacle, GameObject> obstaclesPrefabsDict;
	private Transform obstacleObject;
	
	public override void Setup(string extraParameter) {
		ClimbableObstacle obstacle = GetObstacleIdPerString(extraParameter);
		InitObstaclePrefabs();
		// An unrecognised parameter yields INVALID, so this lookup throws KeyNotFoundException
		// unless the list holds an entry for INVALID.
		obstacleObject = Instantiate<GameObject>(obstaclesPrefabsDict[obstacle]).transform;
		obstacleObject.transform.parent = transform;
		obstacleObject.transform.position = obstaclePosition.position;
		obstacleSprite = obstacleObject.GetComponent<SpriteRenderer>();
	}
	
	
	void InitObstaclePrefabs() {
		obstaclesPrefabsDict = new Dictionary<ClimbableObstacle, GameObject>();
		foreach(ClimbableObstaclePerPrefab obstaclePerPrefab in obstaclesPrefabs) {
			// Dictionary.Add throws ArgumentException if two list entries share an obstacleId.
			obstaclesPrefabsDict.Add(obstaclePerPrefab.obstacleId, obstaclePerPrefab.obstaclePrefab);
		}
	}
	
	
	ClimbableObstacle GetObstacleIdPerString(string obstacleName) {
		// Lowercasing makes the match case-insensitive, e.g. "CoconutTree" becomes "coconuttree"
		// and maps to COCONUT_TREE.
		obstacleName = obstacleName.ToLower();
		if (obstacleName == "rock") {
			return ClimbableObstacle.ROCK;
		}
		else if (obstacleName == "tree") {
			return ClimbableObstacle.TREE;
		}
		else if (obstacleName == "coconuttree") {
			return ClimbableObstacle.COCONUT_TREE;
		}
		else if (obstacleName == "stable") {
			return ClimbableObstacle.STABLE;
		}
		return ClimbableObstacle.INVALID;
	}
	
	
	protected override void AnimationEventHandler(string eventName) {
		
		if(eventName == "PlayPlungerSFX")
		{
			SoundManager.PlaySfx("sfx_action_power_plunger");	
		}else if (eventName == "AnimationEnded") {
			base.AnimationEventHandler(eventName);
		}
	}
}
