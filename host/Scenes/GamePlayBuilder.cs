// Scene 3, GamePlayTestScene: the level loader with its children, inspector values and prefabs, the
// level and world configs, the camera, the HUD, the GUI, the cutscene manager and the share script.
// Levels count from 1 in the level configs (level N of the game is levelIndex N + 1); world 1's
// levelIndex 7 and 8 hold the two broken maps (prefs world=1, level=6 or 7), 9 a special event with
// an unknown ExtraParameter (level=8). Maps: each world's level 1 events.tmx, world 1 level 0
// tutorial.tmx (run.tmx without a pictogram, as that level has none), the others run.tmx, whose
// pictogram is world 1 level 2's (triathlon).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class GamePlayBuilder
	{
		public static void Build()
		{
			GamePlayGui.Build();
			new GameObject("CutsceneManager").AddComponent<CutsceneManager>();
			new GameObject("shareFiles").AddComponent<shareFiles>();

			GameObject cameraObject = new GameObject("Main Camera");
			cameraObject.tag = "MainCamera";
			cameraObject.transform.position = new Vector3(0, 0, -10);
			cameraObject.AddComponent<Camera>().orthographicSize = 12;
			PlayerCamera playerCamera = cameraObject.AddComponent<PlayerCamera>();
			Gui.Set(playerCamera, "verticalMovementThreshold", 2f);
			Gui.Set(playerCamera, "horizontalPlayerDistanceFromCenter", 8f);
			Gui.Set(playerCamera, "verticalPlayerDistanceFromCenter", 4f);
			Gui.Set(playerCamera, "dumping", 0.3f);
			Gui.Set(playerCamera, "minigameZoomFactor", 0.7f);
			Gui.Set(playerCamera, "onDieShakeScreenAmount", 0.6f);
			Gui.Set(playerCamera, "onDieShakeScreenDuration", 0.5f);

			GameObject loaderObject = new GameObject("LevelLoader");
			foreach (string child in new[] { "LevelContainer", "Checkpoints", "Entities" })
			{
				GamePlayPrefabs.Child(loaderObject, child);
			}
			LevelLoader loader = loaderObject.AddComponent<LevelLoader>();
			Gui.Set(loader, "tilesFinalPosition", new Vector3(-5.12f, -5.12f, 0));
			Gui.Set(loader, "imagesFinalPosition", new Vector3(0, 5.12f, 0));
			Gui.Set(loader, "pixelsPerUnit", 100);
			Gui.Set(loader, "tileDimensions", 128);
			Gui.Set(loader, "finalScale", 4f);
			Gui.Set(loader, "zLayerOffset", 2f);
			Gui.Set(loader, "levelsFolder", "Levels");
			Gui.Set(loader, "deathZonePrefab", GamePlayPrefabs.DeathZone());
			Gui.Set(loader, "checkpointPrefab", GamePlayPrefabs.Checkpoint());
			Gui.Set(loader, "playerPrefab", GamePlayPrefabs.Player());
			Gui.Set(loader, "levelEndTriggerPrefab", GamePlayPrefabs.LevelEnd());
			Gui.Set(loader, "loadingScreenPrefab", GamePlayPrefabs.LoadingScreen());
			GameObject sparkles = GamePlayPrefabs.Particles("CollectedParticles");
			List<GameObject> collectibles = new List<GameObject>
			{
				GamePlayPrefabs.Collectible<NormalCoin>("Coin", sparkles, 1),
				GamePlayPrefabs.Collectible<SpecialCollectibleObject>("BronzeMedal", sparkles, 5, SpecialCollectibleItemId.TOM_BRONZE_MEDAL),
				GamePlayPrefabs.Collectible<SpecialCollectibleObject>("GoldMedal", sparkles, 10, SpecialCollectibleItemId.TOM_GOLD_MEDAL)
			};
			// One pictogram prefab per sport, named as the maps' PrefabName (e.g. Pictogram_TRIATHLON).
			for (SpecialCollectibleItemId id = SpecialCollectibleItemId.SWIMMING; id <= SpecialCollectibleItemId.ATHLETICS; id++)
			{
				collectibles.Add(GamePlayPrefabs.Collectible<SpecialCollectibleObject>("Pictogram_" + id, sparkles, 20, id));
			}
			Gui.Set(loader, "collectiblesPrefabs", collectibles);
			Gui.Set(loader, "playerCamera", playerCamera);
			Gui.Set(loader, "hudManager", Hud());
			Gui.Set(loader, "levelConfigList", Levels());
			Gui.Set(loader, "worldConfigList", Worlds());
			Material bridge = new Material("BridgeMaterial");
			bridge.SetFloat("_TargetColorPredominance", 0);
			Gui.Set(loader, "bridgeMaterial", bridge);
		}

		private static HUDManager Hud()
		{
			GameObject hud = new GameObject("HUD");
			HUDManager manager = hud.AddComponent<HUDManager>();
			Gui.Set(manager, "moneyLabel", GamePlayPrefabs.Child(hud, "MoneyLabel").AddComponent<Text>());
			Gui.Set(manager, "initialCountLabel", GamePlayPrefabs.Child(hud, "InitialCountLabel").AddComponent<Text>());
			Gui.Set(manager, "touchToUnpauseLabel", GamePlayPrefabs.Child(hud, "TouchToUnpauseLabel").AddComponent<Text>());
			Gui.Set(manager, "pauseButton", GamePlayPrefabs.Child(hud, "PauseButton").AddComponent<Button>());

			GameObject container = GamePlayPrefabs.Child(hud, "SpecialCoinsContainer");
			SpecialCoinsContainer coins = container.AddComponent<SpecialCoinsContainer>();
			Gui.Set(coins, "specialObjectsParents", new List<Transform>
			{
				GamePlayPrefabs.Child(container, "Slot1").transform,
				GamePlayPrefabs.Child(container, "Slot2").transform,
				GamePlayPrefabs.Child(container, "Slot3").transform
			});
			Gui.Set(coins, "specialObjectsHUDPrefabs", new List<ItemIdPrefabPair>());
			Gui.Set(manager, "specialObjectsContainer", coins);

			GameObject barObject = GamePlayPrefabs.Child(hud, "MinigameBar");
			MinigameBar bar = barObject.AddComponent<MinigameBar>();
			Gui.Set(bar, "fullBarColor", Color.green);
			Gui.Set(bar, "midBarColor", Color.yellow);
			Gui.Set(bar, "lowBarColor", Color.red);
			GameObject timeBar = GamePlayPrefabs.Child(barObject, "TimeBar");
			Gui.Set(bar, "timeBarParent", timeBar.transform);
			Gui.Set(bar, "timeBarImage", GamePlayPrefabs.Child(timeBar, "Fill").AddComponent<Image>());
			Gui.Set(bar, "buttonsParent", GamePlayPrefabs.Child(barObject, "Buttons").transform);
			// MinigameBar.Start fills both lists with the GUI's items and ticks.
			Gui.Set(bar, "buttons", new List<GameObject>(new GameObject[6]));
			Gui.Set(bar, "ticks", new List<GameObject>(new GameObject[6]));
			Gui.Set(bar, "iconId", new List<int>());
			SpecialEventPrefabs.MinigameItems(bar);
			Gui.Set(manager, "minigameBar", bar);
			return manager;
		}

		private static LevelConfigList Levels()
		{
			List<SpecialEventPrefabPerId> events = SpecialEventPrefabs.SpecialEvents();
			List<LevelConfig> levels = new List<LevelConfig>();
			for (int world = 1; world <= 4; world++)
			{
				for (int level = 1; level <= 6; level++)
				{
					levels.Add(Level(world, level, level == 2 ? "events.tmx" : world == 1 && level == 1 ? "tutorial.tmx" : "run.tmx", events));
				}
			}
			levels.Add(Level(1, 7, "broken_tilesize.tmx", events));
			levels.Add(Level(1, 8, "broken_image.tmx", events));
			levels.Add(Level(1, 9, "unknown_event.tmx", events));
			LevelConfigList list = new GameObject("LevelConfigList").AddComponent<LevelConfigList>();
			Gui.Set(list, "levelConfigs", levels);
			return list;
		}

		private static LevelConfig Level(int world, int level, string path, List<SpecialEventPrefabPerId> events)
		{
			LevelConfig config = new LevelConfig();
			Gui.Set(config, "worldIndex", world);
			Gui.Set(config, "levelIndex", level);
			Gui.Set(config, "levelPath", path);
			Gui.Set(config, "numberOfGroundTileSets", 1);
			Gui.Set(config, "initialParallaxVerticalPosition", 12f);
			Gui.Set(config, "predominancePerTileset", new List<float> { 1 });
			Gui.Set(config, "specialEventsPrefabs", events);
			return config;
		}

		private static WorldConfigList Worlds()
		{
			float[] reactionTimes = { 6, 5, 4.5f, 4 };
			List<WorldConfig> worlds = new List<WorldConfig>();
			for (int world = 1; world <= 4; world++)
			{
				WorldConfig config = new WorldConfig();
				Gui.Set(config, "minigameNumberOfButtons", world + 2);
				Gui.Set(config, "minigameReactionTimes", reactionTimes[world - 1]);
				Gui.Set(config, "parallaxPrefab", GamePlayPrefabs.Parallax(world));
				Gui.Set(config, "finishFlagPrefab", GamePlayPrefabs.FinishFlag(world));
				Gui.Set(config, "drumsEventAnimals", new List<TambourineEventAnimal> { TambourineEventAnimal.CRAB, TambourineEventAnimal.OCTOPUS });
				Gui.Set(config, "obstaclesPrefabs", new List<GameObject> { GamePlayPrefabs.Obstacle(world, 1), GamePlayPrefabs.Obstacle(world, 2) });
				worlds.Add(config);
			}
			WorldConfigList list = new GameObject("WorldConfigList").AddComponent<WorldConfigList>();
			Gui.Set(list, "worldConfigs", worlds);
			return list;
		}
	}
}
