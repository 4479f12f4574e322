/*
 * Spawns a knockdown obstacle for a special event. Setup turns its text parameter into a
 * KnockdownObstacle value, builds a lookup from the inspector list, instantiates that prefab under
 * this trigger at the marked position, and keeps its Animator and SpriteRenderer. Events from the
 * trigger's own animation then drive the obstacle: BallHitObstacle fires its Hit trigger,
 * PlayBallEventSfx plays a sound, and AnimationEnded goes to the base handler.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class ObstaclePerPrefab {
	public KnockdownObstacle obstacleId;
	public GameObject obstaclePrefab;
}

public class KnockdownObstacleEventTrigger : SpecialEventTrigger {
	[SerializeField]
	private Transform obstaclePosition;
	[SerializeField]
	private List<ObstaclePerPrefab> obstaclesPrefabs;
	
	private Dictionary<KnockdownObstacle, GameObject> obstaclesPrefabsDict;
	private Animator obstacleAnimator;
	
	public override void Setup(string extraParameter) {
		KnockdownObstacle obstacle = GetObstacleIdPerString(extraParameter);
		InitObstaclePrefabs();
		// An unknown parameter gives INVALID, which throws here unless the list has an INVALID
		// entry; the prefab also needs an Animator on its root object.
		obstacleAnimator = Instantiate<GameObject>(obstaclesPrefabsDict[obstacle]).GetComponent<Animator>();
		obstacleAnimator.transform.parent = transform;
		obstacleAnimator.transform.position = obstaclePosition.position;
		obstacleSprite = obstacleAnimator.GetComponent<SpriteRenderer>();
	}
	
	
	void InitObstaclePrefabs() {
		obstaclesPrefabsDict = new Dictionary<KnockdownObstacle, GameObject>();
		foreach(ObstaclePerPrefab obstaclePerPrefab in obstaclesPrefabs) {
			// Add throws ArgumentException on a repeated obstacleId.
			obstaclesPrefabsDict.Add(obstaclePerPrefab.obstacleId, obstaclePerPrefab.obstaclePrefab);
		}
	}
	
	
	protected override void AnimationEventHandler(string eventName) {
		if (eventName == "AnimationEnded") {
			base.AnimationEventHandler(eventName);
		} else if (eventName == "BallHitObstacle") {
			obstacleAnimator.SetTrigger("Hit");
		} else if (eventName == "PlayBallEventSfx") {
			SoundManager.PlaySfx("sfx_action_power_ball");
		}
	}
	
	
	KnockdownObstacle GetObstacleIdPerString(string obstacleName) {
		obstacleName = obstacleName.ToLower();
		if (obstacleName == "surfboard") {
			return KnockdownObstacle.SURFBOARD;
		}
		else if (obstacleName == "trunk") {
			return KnockdownObstacle.TRUNK;
		}
		else if (obstacleName == "ladder") {
			return KnockdownObstacle.LADDER;
		}
		else if (obstacleName == "hay") {
			// The text "hay" maps to STRAW.
			return KnockdownObstacle.STRAW;
		}
		return KnockdownObstacle.INVALID;
	}
}
