// The host's start: what the engine's project settings and build settings hold (layers, tags, the
// scenes in build order), and the boot of a run on a persistent data folder.
using System.IO;
using UnityEngine;

namespace Host
{
	public static class Game
	{
		public const int IntroScene = 0;
		public const int MenuScene = 1;
		public const int LevelSelectionScene = 2;
		public const int GamePlayScene = 3;
		public const int VideoGalleryScene = 4;
		public const int VideosScene = 5;

		/// <summary>Starts a run: clean engine, saved prefs of the data folder, scene builders.</summary>
		public static void Boot(string dataFolder)
		{
			Engine.Reset();
			if (dataFolder != null)
			{
				Application.persistentDataPath = dataFolder;
			}
			PlayerPrefs.Load();
			AudioController.MuteSound(false);
			GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
			LayerMask.Define(0, "Default");
			LayerMask.Define(8, LayerName.SCENARIO_LAYER);
			LayerMask.Define(9, LayerName.DEATH_ZONE_LAYER);
			LayerMask.Define(10, LayerName.OBSTACLES_LAYER);
			LayerMask.Define(11, LayerName.CHECKPOINT_LAYER);
			LayerMask.Define(12, LayerName.PLAYER_LAYER);
			foreach (string tag in new[] { "Respawn", "Finish", "MainCamera", "Player", "GameController", "Bridge" })
			{
				Engine.Tags.Add(tag);
			}
			// The level maps are read from paths relative to the Resources folder.
			Directory.SetCurrentDirectory(Application.dataPath + "/Resources");
			Engine.RegisterScene(IntroScene, "Intro", IntroBuilder.Build);
			Engine.RegisterScene(VideoGalleryScene, "VideoGallery", VideoGalleryBuilder.Build);
			Engine.RegisterScene(VideosScene, "Videos", VideosBuilder.Build);
			Engine.RegisterScene(LevelSelectionScene, "LevelSelection", LevelSelectionBuilder.Build);
			Engine.RegisterScene(MenuScene, "Menu", MenuBuilder.Build);
			Engine.RegisterScene(GamePlayScene, "GamePlayTestScene", GamePlayBuilder.Build);
		}

		/// <summary>Ends a run as the engine does on quit: the prefs are written.</summary>
		public static void Quit()
		{
			PlayerPrefs.Save();
		}
	}
}
