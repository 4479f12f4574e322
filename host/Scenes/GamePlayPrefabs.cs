// Scene 3, GamePlayTestScene: the prefabs that the level loader instantiates (checkpoint, death
// zone, level end, loading screen, collectibles, obstacles, finish flags, parallax backgrounds)
// and the player. The special events are in SpecialEventPrefabs.cs.
using System;
using System.Collections.Generic;
using LanteNo;
using Prime31;
using UnityEngine;

namespace Host
{
	public static class GamePlayPrefabs
	{
		public static GameObject Child(GameObject parent, string name, Vector3 localPosition = default(Vector3))
		{
			GameObject child = new GameObject(name);
			child.transform.SetParent(parent.transform, false);
			child.transform.localPosition = localPosition;
			return child;
		}

		/// <summary>A child with a sprite of a blank placeholder texture.</summary>
		public static SpriteRenderer Sprite(GameObject parent, string name, string texture)
		{
			SpriteRenderer renderer = Child(parent, name).AddComponent<SpriteRenderer>();
			renderer.sprite = Blank(texture);
			return renderer;
		}

		public static Sprite Blank(string texture)
		{
			Texture2D image = Gui.Texture(texture);
			return UnityEngine.Sprite.Create(image, new Rect(0, 0, image.width, image.height), new Vector2(0.5f, 0.5f));
		}

		/// <summary>A box collider with a kinematic body, of a size in world units, its base on the pivot.</summary>
		public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger, float offsetY = 0)
		{
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(width, height);
			box.offset = new Vector2(0, offsetY);
			box.isTrigger = trigger;
			go.AddComponent<Rigidbody2D>().isKinematic = true;
			return box;
		}

		public static GameObject Particles(string name)
		{
			return Engine.Prefab(name, p => p.AddComponent<ParticleSystem>());
		}

		public static GameObject Checkpoint()
		{
			return Engine.Prefab("Checkpoint", p => p.layer = LayerMask.NameToLayer(LayerName.CHECKPOINT_LAYER));
		}

		public static GameObject DeathZone()
		{
			return Engine.Prefab("DeathZone", p =>
			{
				p.layer = LayerMask.NameToLayer(LayerName.DEATH_ZONE_LAYER);
				Box(p, 5.12f, 5.12f, true);
				p.AddComponent<DeathZone>();
			});
		}

		public static GameObject LevelEnd()
		{
			return Engine.Prefab("LevelEnd", p =>
			{
				Box(p, 1, 20, true);
				p.AddComponent<EndLevelTrigger>();
			});
		}

		public static GameObject LoadingScreen()
		{
			return Engine.Prefab("LoadingScreen", p =>
			{
				Gui.Build<iGUICode_Loading>("root1", "root1: container1\ncontainer1: image1 loadingIndicator1").transform.SetParent(p.transform, false);
			});
		}

		public static GameObject FinishFlag(int world)
		{
			return Engine.Prefab("FinishFlag" + world, p => Sprite(p, "Flag", "Sprites/finish_flag"));
		}

		/// <summary>An obstacle whose pivot is at its base: it stands on the ground it snaps onto.</summary>
		public static GameObject Obstacle(int world, int index)
		{
			return Engine.Prefab("Obstacle" + world + "_" + index, p =>
			{
				p.layer = LayerMask.NameToLayer(LayerName.OBSTACLES_LAYER);
				Box(p, 2, 2, true, 1);
				p.AddComponent<Obstacle>();
				Sprite(p, "Sprite", "Sprites/obstacle_" + world + "_" + index);
			});
		}

		public static ParallaxBackground Parallax(int world)
		{
			GameObject prefab = Engine.Prefab("Parallax" + world, p =>
			{
				ParallaxBackground parallax = p.AddComponent<ParallaxBackground>();
				List<Transform> layers = new List<Transform>();
				foreach (string layer in new[] { "Far", "Middle", "Near" })
				{
					layers.Add(Sprite(p, layer, "Sprites/parallax_" + world + "_" + layer.ToLower()).transform);
				}
				Gui.Set(parallax, "layers", layers);
				Gui.Set(parallax, "factors", new List<float> { 0.9f, 0.6f, 0.3f });
			});
			return prefab.GetComponent<ParallaxBackground>();
		}

		/// <summary>A coin or special item: trigger, Idle and Collected states, sprite, particles.</summary>
		public static GameObject Collectible<T>(string name, GameObject particles, int coinValue, SpecialCollectibleItemId id = 0) where T : CollectibleItem
		{
			return Engine.Prefab(name, p =>
			{
				p.AddComponent<BoxCollider2D>().isTrigger = true;
				p.GetComponent<BoxCollider2D>().size = new Vector2(2, 2);
				Animator animator = p.AddComponent<Animator>()
					.AddState("Idle", 1, true)
					.AddState("Collected", 0.5f, false, new AnimationEvent(0.5f, "OnAnimationEvent", "AnimationEnded"));
				T item = p.AddComponent<T>();
				Gui.Set(item, "animator", animator);
				Gui.Set(item, "onCollectedParticles", particles.GetComponent<ParticleSystem>());
				Gui.Set(item, "coinValue", coinValue);
				Sprite(p, "Sprite", "Sprites/" + name.ToLower());
				if (item is SpecialCollectibleObject)
				{
					SpriteRenderer transparent = Sprite(p, "SpriteTransparent", "Sprites/" + name.ToLower() + "_transparent");
					transparent.gameObject.SetActive(false);
					Gui.Set(item, "id", id);
					Gui.Set(item, "alreadyCollectedAlpha", 0.4f);
					Gui.Set(item, "spriteTransparent", transparent);
				}
			});
		}

		/// <summary>
		/// The player: controller, mover on the Scenario layer, box and kinematic body on the Player
		/// layer, the animator child whose events reach PlayerController.AnimationEventHandler,
		/// particles, feet and paddle points, and the state label. On the sample maps (5.12 units a
		/// tile) a tap jumps about 3.7 units high and 9.8 far, over an obstacle; a held tap or a second
		/// jump clears a gap or a one-tile wall; a wall bounces the player back some 6 units.
		/// </summary>
		public static GameObject Player()
		{
			Dictionary<string, GameObject> particles = new Dictionary<string, GameObject>();
			foreach (string name in new[] { "step", "hitGround", "stepWater", "hitWater", "loseByCollision" })
			{
				particles[name] = Particles(name + "Particles");
			}
			return Engine.Prefab("Player", p =>
			{
				p.layer = LayerMask.NameToLayer(LayerName.PLAYER_LAYER);
				p.tag = "Player";
				Box(p, 1.6f, 2.8f, false, 1.4f);
				p.AddComponent<CharacterController2D>().platformMask = LayerMask.GetMask(LayerName.SCENARIO_LAYER);
				PlayerController player = p.AddComponent<PlayerController>();
				Gui.Set(player, "movementSpeed", 8f);
				Gui.Set(player, "maxFallingSpeed", 20f);
				Gui.Set(player, "gravityMultiplier", 2f);
				Gui.Set(player, "minJumpSpeed", 12f);
				Gui.Set(player, "onAirJumpAddedSpeed", 15f);
				Gui.Set(player, "secondJumpSpeed", 12f);
				Gui.Set(player, "enteringMinigameMinSpeed", 1f);
				Gui.Set(player, "onCollideWithObstacleKnockbackSpeed", new Vector2(-3, 6));
				Gui.Set(player, "verticalSpeedOnBounce", 8f);
				Gui.Set(player, "timeToGetToMinigameSpeed", 1f);
				Gui.Set(player, "standingUpDuration", 0.5f);
				Gui.Set(player, "playerCollider", p.GetComponent<BoxCollider2D>());

				GameObject model = Child(p, "Model");
				Sprite(model, "Sprite", "Sprites/player");
				Animator animator = model.AddComponent<Animator>();
				animator.AddState("WaitingForGameStart", 1, true);
				animator.AddState("Running", 0.6f, true, new AnimationEvent(0.15f, "OnAnimationEvent", "SpawnStepParticles"), new AnimationEvent(0.45f, "OnAnimationEvent", "SpawnStepParticles"));
				animator.AddState("RunningWater", 0.8f, true, new AnimationEvent(0.2f, "OnAnimationEvent", "SpawnWaterStepParticlesRight"), new AnimationEvent(0.6f, "OnAnimationEvent", "SpawnWaterStepParticlesLeft"));
				animator.AddState("Victory", 1.5f, false, new AnimationEvent(1.5f, "OnAnimationEvent", "AnimationEnded"));
				animator.AddState("LosingAfterCollision", 1.5f, false, new AnimationEvent(0.2f, "OnAnimationEvent", "ReactToCollision"));
				foreach (string state in new[] { "FallAndRun", "FallAndRunWater", "Jumping", "JumpingWater", "DoubleJumping", "Falling", "FallingFromPlatform", "FallingWater", "FallingToDeath", "ChoosingItem", "FailingMinigame" })
				{
					animator.AddState(state, 0.5f, false);
				}
				model.AddComponent<AnimationEventHandler>().Setup(p, "AnimationEventHandler");
				Gui.Set(player, "animator", animator);

				Gui.Set(player, "stepParticlesPrefab", particles["step"].GetComponent<ParticleSystem>());
				Gui.Set(player, "hitGroundParticlesPrefab", particles["hitGround"].GetComponent<ParticleSystem>());
				Gui.Set(player, "stepWaterParticlesPrefab", particles["stepWater"].GetComponent<ParticleSystem>());
				Gui.Set(player, "hitWaterParticlesPrefab", particles["hitWater"].GetComponent<ParticleSystem>());
				Gui.Set(player, "loseByCollisionParticlesPrefab", particles["loseByCollision"].GetComponent<ParticleSystem>());
				Gui.Set(player, "movementParticlesEmitter", Child(p, "MovementParticles").AddComponent<ParticleSystem>());
				Gui.Set(player, "feetParticlesParent", Child(p, "Feet").transform);
				Gui.Set(player, "paddleLeftParticlesPosition", Child(p, "PaddleLeft", new Vector3(-1, 0.5f, 0)).transform);
				Gui.Set(player, "paddleRightParticlesParent", Child(p, "PaddleRight", new Vector3(1, 0.5f, 0)).transform);
				Gui.Set(player, "currentStateLabel", Child(p, "StateLabel", new Vector3(0, 3.5f, 0)).AddComponent<TextMesh>());
			});
		}
	}
}
