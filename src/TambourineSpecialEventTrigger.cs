/*
 * Spawns the animal named by Setup's string as the blocking obstacle and hands its sprite to the
 * base class, so entering the trigger blinks that animal. Its animation handler adds a dance and a
 * drum sound, and only "AnimationEnded" reaches the base handler, which sends the win message.
 */
using UnityEngine;

public class TambourineSpecialEventTrigger : SpecialEventTrigger {

	[SerializeField] private Transform animalPosition;
	[SerializeField] private System.Collections.Generic.List<AnimalPerPrefab> animalsPrefabs;
	private System.Collections.Generic.Dictionary<TambourineEventAnimal, GameObject> animalsPrefabsDict;

	private Animator blockingAnimalAnimator;

	public override void Setup (string extraParameter) {
		// Matching is case-insensitive; a null string throws, and any other name gives INVALID,
		// which fails the lookup below unless the list has an INVALID entry.
		TambourineEventAnimal animalId = GetAnimalIdPerString(extraParameter);

		// Rebuilt on every Setup call; duplicate animal ids in the list throw here.
		InitAnimalsPrefabs();

		blockingAnimalAnimator = Instantiate(animalsPrefabsDict[animalId]).GetComponent<Animator>();
		blockingAnimalAnimator.transform.parent = this.transform;
		blockingAnimalAnimator.transform.position = animalPosition.position;

		// Setting this selects the single-sprite blink path, so Setup must run before the player
		// enters.
		obstacleSprite = blockingAnimalAnimator.GetComponentInChildren<SpriteRenderer>();
	}

	private void InitAnimalsPrefabs () {
		animalsPrefabsDict = new System.Collections.Generic.Dictionary<TambourineEventAnimal, GameObject>();

		foreach (AnimalPerPrefab animalPerPrefab in animalsPrefabs) {
			animalsPrefabsDict.Add(animalPerPrefab.animalId, animalPerPrefab.animalPrefab);
		}
	}

	protected override void AnimationEventHandler (string eventName) {
		// There is no default case, so event names not listed here are ignored instead of sending
		// the win message.
		switch (eventName) {
		case "AnimationEnded":
			base.AnimationEventHandler(eventName);
			break;

		case "AnimalDance":
			blockingAnimalAnimator.SetTrigger("Dancing");
			break;

		case "PlayTambourineSFX":
			SoundManager.PlaySfx("sfx_action_power_drums");
			break;
		}
	}

	private TambourineEventAnimal GetAnimalIdPerString (string animalName) {
		animalName = animalName.ToLower();

		if (animalName == "crab") {
			return TambourineEventAnimal.CRAB;
		}

		if (animalName == "octopus") {
			return TambourineEventAnimal.OCTOPUS;
		}

		return TambourineEventAnimal.INVALID;
	}
}

[System.Serializable]
public class AnimalPerPrefab {
	public TambourineEventAnimal animalId;
	public GameObject animalPrefab;
}
