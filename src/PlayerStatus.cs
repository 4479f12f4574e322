using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Progress saved in PlayerPrefs; each setter saves at once so a crash keeps the value.
/// </summary>
public class PlayerStatus
{
	public const string CURRENT_WORLD_SAVE_NAME = "world";
	public const string CURRENT_LEVEL_SAVE_NAME = "level";
	/// <summary>
	/// Template filled by Replace, not string.Format; world 2 level 3 gives "World2Level3Score".
	/// </summary>
	public const string LEVEL_SCORE_TEMPLATE_SAVE_NAME = "World{0}Level{1}Score";
	public const string GOLD_MEDAL_TEMPLATE_SAVE_NAME = "World{0}Level{1}GoldMedal";
	public const string BRONZE_MEDAL_TEMPLATE_SAVE_NAME = "World{0}Level{1}BronzeMedal";
	public const string PICTOGRAM_TEMPLATE_SAVE_NAME = "World{0}Level{1}Pictogram";
	
	public const int NUMBER_OF_LEVELS_PER_WORLD = 6;
	public const int NUMBER_OF_WORLDS = 4;
	public const int NUMBER_OF_SPECIAL_OBJECTS_PER_WORLD = 18;
	
	
	private static Dictionary <string, SpecialCollectibleItemId> pictogramsPerLevel;
	
	public static void SetCurrentWorld(int world)
	{
		PlayerPrefs.SetInt (CURRENT_WORLD_SAVE_NAME, world);
		PlayerPrefs.Save ();
	}

	public static int GetCurrentWorld()
	{
		// Worlds default to 1 and levels to 0, so worlds count from 1 and levels from 0.
		return PlayerPrefs.GetInt (CURRENT_WORLD_SAVE_NAME, 1);
	}

	public static void SetCurrentLevel(int level)
	{
		PlayerPrefs.SetInt (CURRENT_LEVEL_SAVE_NAME, level);
		PlayerPrefs.Save ();
	}

	public static int GetCurrentLevel()
	{
		return PlayerPrefs.GetInt (CURRENT_LEVEL_SAVE_NAME, 0);
	}

	/// <summary>
	/// Sets the level's high score.
	/// </summary>
	/// <returns><c>true</c>, if hi score setted was set, <c>false</c> otherwise.</returns>
	/// <param name="world">World.</param>
	/// <param name="level">Level.</param>
	/// <param name="score">Score.</param>
	public static bool SetHiScore(int world, int level, int score)
	{
		// Only a strictly higher score is written; an equal or lower score returns false and
		// leaves the stored value unchanged.
		if (GetHiScore (world, level) < score) 
		{
			PlayerPrefs.SetInt (LEVEL_SCORE_TEMPLATE_SAVE_NAME.Replace("{0}", world.ToString()).Replace("{1}", "" + level.ToString ()), score);
			PlayerPrefs.Save ();
			
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Gets the hi score.
	/// </summary>
	/// <returns>The hi score.</returns>
	/// <param name="world">World.</param>
	/// <param name="level">Level.</param>
	public static int GetHiScore(int world, int level)
	{
		return PlayerPrefs.GetInt (LEVEL_SCORE_TEMPLATE_SAVE_NAME.Replace("{0}", world.ToString()).Replace("{1}", "" + level), 0);
	}
	
	/// <summary>
	/// Determines whether level is completed (some result was setted).
	/// </summary>
	/// <returns><c>true</c> if this level is completed; otherwise, <c>false</c>.</returns>
	/// <param name="world">World.</param>
	/// <param name="level">Level.</param>
	public static bool IsLevelFinished(int world, int level)
	{
		// A finished level needs a stored score above 0, so a finish scoring 0 counts as
		// unfinished.
		return GetHiScore(world, level) > 0;
	}

	/// <summary>
	/// Sets the collected gold medal.
	/// </summary>
	/// <param name="world">World.</param>
	/// <param name="level">Level.</param>
	/// <param name="collected">If set to <c>true</c> collected.</param>
	public static void SetCollectedGoldMedal (int world, int level, bool collected)
	{
		PlayerPrefs.SetInt(GOLD_MEDAL_TEMPLATE_SAVE_NAME.Replace ("{0}", world.ToString ()).Replace ("{1}", level.ToString ()), collected ? 1 : 0);
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Gets if Player has collected gold medal or not.
	/// </summary>
	/// <returns><c>true</c>, if collected gold medal was gotten, <c>false</c> otherwise.</returns>
	/// <param name="world">World.</param>
	/// <param name="level">Level.</param>
	public static bool GetCollectedGoldMedal(int world, int level)
	{
		return PlayerPrefs.GetInt (GOLD_MEDAL_TEMPLATE_SAVE_NAME.Replace ("{0}", world.ToString ()).Replace ("{1}", level.ToString ()), 0) == 1;
	}

	/// <summary>
	/// Sets the collected bronze medal.
	/// </summary>
	/// <param name="world">World.</param>
	/// <param name="level">Level.</param>
	/// <param name="collected">If set to <c>true</c> collected.</param>
	public static void SetCollectedBronzeMedal (int world, int level, bool collected)
	{
		PlayerPrefs.SetInt(BRONZE_MEDAL_TEMPLATE_SAVE_NAME.Replace ("{0}", world.ToString ()).Replace ("{1}", level.ToString ()), collected ? 1 : 0);
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Gets if Player has collected bronze medal or not.
	/// </summary>
	/// <returns><c>true</c>, if collected bronze medal was gotten, <c>false</c> otherwise.</returns>
	/// <param name="world">World.</param>
	/// <param name="level">Level.</param>
	public static bool GetCollectedBronzeMedal(int world, int level)
	{
		return PlayerPrefs.GetInt (BRONZE_MEDAL_TEMPLATE_SAVE_NAME.Replace ("{0}", world.ToString ()).Replace ("{1}", level.ToString ()), 0) == 1;
	}

	/// <summary>
	/// Sets the collected pictogram.
	/// </summary>
	/// <param name="world">World.</param>
	/// <param name="level">Level.</param>
	/// <param name="collected">If set to <c>true</c> collected.</param>
	public static void SetCollectedPictogram (int world, int level, bool collected)
	{
		PlayerPrefs.SetInt(PICTOGRAM_TEMPLATE_SAVE_NAME.Replace ("{0}", world.ToString ()).Replace ("{1}", level.ToString ()), collected ? 1 : 0);
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Gets if Player has collected pictogram or not.
	/// </summary>
	/// <returns><c>true</c>, if collected pictogram was gotten, <c>false</c> otherwise.</returns>
	/// <param name="world">World.</param>
	/// <param name="level">Level.</param>
	public static bool GetCollectedPictogram(int world, int level)
	{
		return PlayerPrefs.GetInt (PICTOGRAM_TEMPLATE_SAVE_NAME.Replace ("{0}", world.ToString ()).Replace ("{1}", level.ToString ()), 0) == 1;
	}

	/// <summary>
	/// Gets the pictogram per level.
	/// </summary>
	/// <returns>The pictogram per level.</returns>
	/// <param name="world">World.</param>
	/// <param name="level">Level.</param>
	public static SpecialCollectibleItemId GetPictogramPerLevel(int world, int level)
	{
		if (pictogramsPerLevel == null)
		{
			pictogramsPerLevel = new Dictionary<string, SpecialCollectibleItemId>();
			// World 1 has no level 0 entry, which matches the one fewer collectable counted for
			// world 1.
			pictogramsPerLevel.Add ("W1L1", SpecialCollectibleItemId.SWIMMING);
			pictogramsPerLevel.Add ("W1L2", SpecialCollectibleItemId.TRIATHLON);
			pictogramsPerLevel.Add ("W1L3", SpecialCollectibleItemId.ROWING);
			pictogramsPerLevel.Add ("W1L4", SpecialCollectibleItemId.CANOE);
			pictogramsPerLevel.Add ("W1L5", SpecialCollectibleItemId.SAILING);
			pictogramsPerLevel.Add ("W2L0", SpecialCollectibleItemId.EQUESTRIAN);
			pictogramsPerLevel.Add ("W2L1", SpecialCollectibleItemId.FOOTBALL_5_A_SIDE);
			pictogramsPerLevel.Add ("W2L2", SpecialCollectibleItemId.ARCHERY);
			pictogramsPerLevel.Add ("W2L3", SpecialCollectibleItemId.BOCCIA);
			pictogramsPerLevel.Add ("W2L4", SpecialCollectibleItemId.TABLE_TENNIS);
			pictogramsPerLevel.Add ("W2L5", SpecialCollectibleItemId.SHOOTING);
			pictogramsPerLevel.Add ("W3L0", SpecialCollectibleItemId.WHEELCHAIR_TENNIS);
			pictogramsPerLevel.Add ("W3L1", SpecialCollectibleItemId.ROAD_CYCLING);
			pictogramsPerLevel.Add ("W3L2", SpecialCollectibleItemId.FOOTBALL_7_A_SIDE);
			pictogramsPerLevel.Add ("W3L3", SpecialCollectibleItemId.GOALBALL);
			pictogramsPerLevel.Add ("W3L4", SpecialCollectibleItemId.TRACK_CYCLING);
			pictogramsPerLevel.Add ("W3L5", SpecialCollectibleItemId.WHEELCHAIR_RUGBY);
			pictogramsPerLevel.Add ("W4L0", SpecialCollectibleItemId.WHEELCHAIR_FENCING);
			pictogramsPerLevel.Add ("W4L1", SpecialCollectibleItemId.JUDO);
			pictogramsPerLevel.Add ("W4L2", SpecialCollectibleItemId.WHEELCHAIR_BASKETBALL);
			pictogramsPerLevel.Add ("W4L3", SpecialCollectibleItemId.POWERLIFTING);
			pictogramsPerLevel.Add ("W4L4", SpecialCollectibleItemId.SITTING_VOLLEY);
			pictogramsPerLevel.Add ("W4L5", SpecialCollectibleItemId.ATHLETICS);
		}
		
		// Indexer throws KeyNotFoundException for pairs not in the table, such as world 1 level 0.
		return pictogramsPerLevel["W" + world + "L" + level];
	}

	/// <summary>
	/// Gets the total score of world.
	/// </summary>
	/// <returns>The total score per world.</returns>
	/// <param name="world">World.</param>
	public static int GetTotalScorePerWorld(int world)
	{
		int totalScore = 0;

		// Levels 0 through 5; unplayed levels add 0.
		for (int level = 0; level < NUMBER_OF_LEVELS_PER_WORLD; level++)
		{
			totalScore += GetHiScore(world, level);
		}

		return totalScore;
	}

	/// <summary>
	/// Gets the total special collectables (medals and pictograms) per world.
	/// </summary>
	/// <returns>The total special collectables per world.</returns>
	/// <param name="world">World.</param>
	public static int GetTotalSpecialCollectablesPerWorld(int world)
	{
		// Counts up to three items per level: bronze, gold, pictogram, so at most 6 x 3 = 18.
		int totalSpecialCollectables = 0;

		for (int level = 0; level < NUMBER_OF_LEVELS_PER_WORLD; level++)
		{
			totalSpecialCollectables += GetCollectedBronzeMedal(world, level) ? 1 : 0;
			totalSpecialCollectables += GetCollectedGoldMedal(world, level) ? 1 : 0;
			totalSpecialCollectables += GetCollectedPictogram(world, level) ? 1 : 0;
		}

		return totalSpecialCollectables;
	}

	/// <summary>
	/// Gets the maximum special collectables per world, take in account the pictogram of world one.
	/// </summary>
	/// <returns>The maximum special collectables per world.</returns>
	/// <param name="world">World.</param>
	public static int GetMaxSpecialCollectablesPerWorld(int world)
	{
		// World 1 gives 18 - 1 = 17, since one of its levels has no pictogram; other worlds give
		// 18.
		return NUMBER_OF_SPECIAL_OBJECTS_PER_WORLD - (world == 1 ? 1 : 0);
	}

	/// <summary>
	/// Gets the total pictograms of world.
	/// </summary>
	/// <returns>The total pictograms per world.</returns>
	/// <param name="world">World.</param>
	public static int GetTotalPictogramsPerWorld(int world)
	{
		int totalPictograms = 0;
		
		for (int level = 0; level < NUMBER_OF_LEVELS_PER_WORLD; level++)
		{
			totalPictograms += GetCollectedPictogram(world, level) ? 1 : 0;
		}
		
		return totalPictograms;
	}

	/// <summary>
	/// Gets the total medals per world.
	/// </summary>
	/// <returns>The total medals per world.</returns>
	/// <param name="world">World.</param>
	public static int GetTotalMedalsPerWorld(int world)
	{
		int totalMedals = 0;
		
		for (int level = 0; level < NUMBER_OF_LEVELS_PER_WORLD; level++)
		{
			totalMedals += GetCollectedBronzeMedal(world, level) ? 1 : 0;
			totalMedals += GetCollectedGoldMedal(world, level) ? 1 : 0;
		}

		return totalMedals;
	}
}
