// Scene 3, GamePlayTestScene: the special event prefabs that the level loader instantiates from
// the maps' SpecialEvents objects, their obstacles and animals, and the minigame bar's items.
using System;
using System.Collections.Generic;
using LanteNo;
using UnityEngine;

namespace Host
{
	public static class SpecialEventPrefabs
	{
		/// <summary>The item that answers each event's question, in SpecialEventId order; GET_OFF_WATER asks none.</summary>
		private static readonly string[] Items = { "plunger", "umbrella", "tambourine", "ball", "float" };

		/// <summary>Items that answer no event, offered as wrong ones.</summary>
		private static readonly string[] OtherItems = { "kite", "shovel", "hammer" };

		/// <summary>The exit on the ground (the trigger stands half a tile above it), clear of the trigger.</summary>
		private static readonly Vector3 Ahead = new Vector3(10, -2.56f, 0);

		/// <summary>
		/// The minigame bar's items: the right texture of each event, and the wrong ones (every item,
		/// at the same index as its right one, then the others; one more than the most buttons).
		/// </summary>
		public static void MinigameItems(MinigameBar bar)
		{
			List<Texture2D> right = new List<Texture2D>();
			List<SpecialEventId> ids = new List<SpecialEventId>();
			for (int i = 0; i < Items.Length; i++)
			{
				ids.Add((SpecialEventId)i);
				right.Add(Gui.Texture("Items/" + Items[i]));
			}
			List<Texture2D> wrong = new List<Texture2D>(right);
			foreach (string item in OtherItems)
			{
				wrong.Add(Gui.Texture("Items/" + item));
			}
			Gui.Set(bar, "itemsIds", ids);
			Gui.Set(bar, "itemsRightTextures", right);
			Gui.Set(bar, "itemsWrongTextures", wrong);
		}

		/// <summary>
		/// A special event: its trigger box, camera focus, exit position, message on a win and the
		/// success animation (inactive) whose events reach the trigger's AnimationEventHandler, the
		/// given ones then AnimationEnded.
		/// </summary>
		public static GameObject SpecialEvent<T>(string name, SpecialEventId id, MessageType onWin, float focus, Vector3 exit, AnimationEvent[] events, Action<GameObject, T> fill = null) where T : SpecialEventTrigger
		{
			return Engine.Prefab(name, p =>
			{
				GamePlayPrefabs.Box(p, 2, 10, true);
				T trigger = p.AddComponent<T>();
				Gui.Set(trigger, "specialEventId", id);
				Gui.Set(trigger, "cameraFocusPosition", GamePlayPrefabs.Child(p, "CameraFocus", new Vector3(focus, 2, 0)).transform);
				Gui.Set(trigger, "exitPosition", GamePlayPrefabs.Child(p, "ExitPosition", exit).transform);
				Gui.Set(trigger, "messageOnWinMinigame", onWin);
				GameObject success = GamePlayPrefabs.Child(p, "SuccessAnimation");
				List<AnimationEvent> all = new List<AnimationEvent>(events);
				all.Add(new AnimationEvent(2, "OnAnimationEvent", AnimationEventName.ANIMATION_ENDED));
				success.AddComponent<Animator>().AddState("Success", 2, false, all.ToArray());
				success.AddComponent<AnimationEventHandler>().Setup(p, "AnimationEventHandler");
				success.SetActive(false);
				Gui.Set(trigger, "animationObject", success);
				if (fill != null)
				{
					fill(p, trigger);
				}
			});
		}

		/// <summary>What stands in an event's way: a sprite, with an animator of the given states.</summary>
		public static GameObject EventObstacle(string name, params string[] states)
		{
			return Engine.Prefab(name, p =>
			{
				p.AddComponent<SpriteRenderer>().sprite = GamePlayPrefabs.Blank("Sprites/" + name.ToLower());
				if (states.Length > 0)
				{
					Animator animator = p.AddComponent<Animator>();
					foreach (string state in states)
					{
						animator.AddState(state, 1, state == "Idle" || state == "Dancing");
					}
				}
			});
		}

		/// <summary>Animation events sent to OnAnimationEvent, the first at 0.3 s, then every 0.5 s.</summary>
		private static AnimationEvent[] Events(params string[] names)
		{
			AnimationEvent[] events = new AnimationEvent[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				events[i] = new AnimationEvent(0.3f + 0.5f * i, "OnAnimationEvent", names[i]);
			}
			return events;
		}

		private static Transform Position(GameObject p, string name)
		{
			return GamePlayPrefabs.Child(p, name, new Vector3(7, 0, 0)).transform;
		}

		/// <summary>
		/// The special event prefab of each SpecialEventId that the maps use. The player stops about
		/// 4 units past the trigger; the obstacle stands 7 units ahead and the exit is 10 units ahead;
		/// the broken bridge's exit is past the gap after it, the climb's on top of the stone, and
		/// getting off the water leaves from where the player stands.
		/// </summary>
		public static List<SpecialEventPrefabPerId> SpecialEvents()
		{
			GameObject climb = SpecialEvent<ClimbStoneEventTrigger>("ClimbEvent", SpecialEventId.CLIMB, MessageType.RUN, 5, new Vector3(12, 2.56f, 0), Events("PlayPlungerSFX"), (p, t) =>
			{
				Gui.Set(t, "obstaclePosition", Position(p, "ObstaclePosition"));
				Gui.Set(t, "obstaclesPrefabs", new List<ClimbableObstaclePerPrefab>
				{
					new ClimbableObstaclePerPrefab { obstacleId = ClimbableObstacle.ROCK, obstaclePrefab = EventObstacle("Rock") },
					new ClimbableObstaclePerPrefab { obstacleId = ClimbableObstacle.TREE, obstaclePrefab = EventObstacle("Tree") }
				});
			});
			GameObject knockdown = SpecialEvent<KnockdownObstacleEventTrigger>("KnockdownEvent", SpecialEventId.KNOCK_DOWN_OBSTACLE, MessageType.RUN, 5, Ahead, Events("PlayBallEventSfx", "BallHitObstacle"), (p, t) =>
			{
				Gui.Set(t, "obstaclePosition", Position(p, "ObstaclePosition"));
				Gui.Set(t, "obstaclesPrefabs", new List<ObstaclePerPrefab>
				{
					new ObstaclePerPrefab { obstacleId = KnockdownObstacle.TRUNK, obstaclePrefab = EventObstacle("Trunk", "Idle", "Hit") },
					new ObstaclePerPrefab { obstacleId = KnockdownObstacle.SURFBOARD, obstaclePrefab = EventObstacle("Surfboard", "Idle", "Hit") }
				});
			});
			GameObject tambourine = SpecialEvent<TambourineSpecialEventTrigger>("TambourineEvent", SpecialEventId.PLAY_DRUM, MessageType.RUN, 5, Ahead, Events("PlayTambourineSFX", "AnimalDance"), (p, t) =>
			{
				Gui.Set(t, "animalPosition", Position(p, "AnimalPosition"));
				Gui.Set(t, "animalsPrefabs", new List<AnimalPerPrefab>
				{
					new AnimalPerPrefab { animalId = TambourineEventAnimal.CRAB, animalPrefab = EventObstacle("Crab", "Idle", "Dancing") },
					new AnimalPerPrefab { animalId = TambourineEventAnimal.OCTOPUS, animalPrefab = EventObstacle("Octopus", "Idle", "Dancing") }
				});
			});
			GameObject bridge = SpecialEvent<SpecialEventTrigger>("JumpBrokenBridgeEvent", SpecialEventId.JUMP_BROKEN_BRIDGE, MessageType.RUN, 12, new Vector3(26, -2.56f, 0), Events("PlayUmbrellaSFX"), (p, t) => Gui.Set(t, "tagToBlink", "Bridge"));
			GameObject swim = SpecialEvent<SpecialEventTrigger>("SwimEvent", SpecialEventId.SWIM, MessageType.RUN_WATER, 5, Ahead, Events("PlayEnterWaterSFX"));
			GameObject getOff = SpecialEvent<SpecialEventTrigger>("GetOffWaterEvent", SpecialEventId.GET_OFF_WATER, MessageType.RUN, 5, Ahead, Events("PlayGetOffWaterSFX"), (p, t) => Gui.Set(t, "exitPositionIsStartPosition", true));
			List<SpecialEventPrefabPerId> list = new List<SpecialEventPrefabPerId>();
			foreach (GameObject prefab in new[] { climb, bridge, tambourine, knockdown, swim, getOff })
			{
				list.Add(new SpecialEventPrefabPerId { id = prefab.GetComponent<SpecialEventTrigger>().SpecialEventId, prefab = prefab });
			}
			return list;
		}
	}
}
