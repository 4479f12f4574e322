/*
 * Checks the level selection screen of scene 2. It covers world totals of score and special items,
 * which worlds and levels are locked, the medal and pictogram slots of each level, the level 0
 * intro movie, Back navigation to the menu, and level buttons that store a world and level before
 * loading scene 3. Start turns alternating key/value arguments into saved prefs, starts the scene
 * and waits 0.1 s so its Start runs. Screen joins the shown lines so that whole lines can be
 * matched.
 */
using System.Collections.Generic;
using Host;
using UnityEngine;
using Xunit;

public class LevelSelectionTests
{
	/// <summary>Scene 2 on saved prefs (key=value pairs), Start run.</summary>
	private static void Start(params object[] prefs)
	{
		Dictionary<string, int> saved = new Dictionary<string, int>();
		// Arguments are read in pairs. An odd count makes prefs[i + 1] throw, and a key that is
		// not a string or a value that is not an int throws on the cast.
		for (int i = 0; i < prefs.Length; i += 2)
		{
			saved[(string)prefs[i]] = (int)prefs[i + 1];
		}
		Run.Start(2, saved);
		Run.Do("wait 0.1");
	}

	private static string Screen()
	{
		// The trailing newline lets assertions end a pattern with "\n" and match a complete line,
		// such as /label3 "130".
		return string.Join("\n", Run.Screen()) + "\n";
	}

	[Fact]
	public void WorldsOpenOnceLevel5OfTheWorldBeforeIsFinished()
	{
		// World 1 totals: score 120 + 10 = 130 and two collected specials out of 17. World 2 shows
		// score 0 and 1/18 from its bronze medal. lock1 is absent and lock2 shown, and no
		// container5 exists.
		Start("World1Level0Score", 120, "World1Level5Score", 10, "World1Level0GoldMedal", 1, "World1Level1Pictogram", 1, "World2Level3BronzeMedal", 1);
		string screen = Screen();
		Assert.Contains("/label3 \"130\"\n", screen);
		Assert.Contains("/label4 \"2/17\"\n", screen);
		Assert.DoesNotContain("/lock1 ", screen);
		Assert.Contains("/container4/label8 \"0\"\n", screen);
		Assert.Contains("/container4/label9 \"1/18\"\n", screen);
		Assert.Contains("/image3 [char_full_1]", screen);
		Assert.Contains("/lock2 \n", screen);
		Assert.DoesNotContain("/container5", screen);
		// Saw(…, from) only looks at log lines written after this index.
		int from = Engine.Lines.Count;
		// Clicking the locked button3 plays the locked sound and leaves the worlds screen shown.
		Run.Do("click button3");
		Assert.True(Run.Saw("sound: sfx_button_locked", from));
		Assert.Contains("root1/container1 \n", Screen());
	}

	[Fact]
	public void AWorldShowsItsTitleSlotsMedalsAndPictogramsAfterAReset()
	{
		// version 1 selects the _en title images, such as world_forest_en.
		Start("version", 1, "World1Level5Score", 1, "World2Level0Score", 5, "World2Level0BronzeMedal", 1, "World2Level0Pictogram", 1);
		// button2 opens world 2: level 1 shows its bronze medal, an empty gold slot and the
		// equestrian pictogram; level 2 is open and level 3 locked.
		Run.Do("click button2");
		string screen = Screen();
		Assert.Contains("/image7 [world_forest_en]", screen);
		Assert.Contains("/level1/bronze1 [medal_bronze]", screen);
		Assert.Contains("/level1/gold1 [slot_medal]", screen);
		Assert.Contains("/level1/picto1 [equestrian]", screen);
		Assert.Contains("/level2 \n", screen);
		Assert.Contains("/lockLevel3 \n", screen);
		Assert.DoesNotContain("/level3 ", screen);

		// After going back and opening world 1, nothing from world 2 remains: the bronze slot is
		// empty, picto1 is gone, and level 2 is locked.
		Run.Do("key Escape", "click button1");
		screen = Screen();
		Assert.Contains("/image7 [world_beach_en]", screen);
		Assert.Contains("/level1/bronze1 [slot_medal]", screen);
		Assert.DoesNotContain("/picto1 ", screen);
		Assert.Equal(0.275f, Commands.Find("bronze1")[0].positionAndSize.x);
		Assert.Contains("/lockLevel2 \n", screen);
		Assert.DoesNotContain("/level2 ", screen);
	}

	[Fact]
	public void AnOpenLevelIsSavedAndLoadedAfterTheIntroMovieOfLevel0()
	{
		Start();
		// Without prefs, button6 in world 1 is locked and only plays the locked sound.
		Run.Do("click button1", "click button6");
		Assert.True(Run.Saw("sound: sfx_button_locked"));
		// button5 stops the music and shows the fade. The intro movie has not started by 0.4 s and
		// has started by 0.6 s; after it, scene 3 is active with level 0.
		Run.Do("click button5", "wait 0.4");
		Assert.True(Run.Saw("music: stop"));
		Assert.Contains("root1/fade \n", Screen());
		Assert.False(Run.Saw("movie"));
		Run.Do("wait 0.2");
		Assert.True(Run.Saw("movie: Cutscenes/mundo1_intro.mp4"));
		Assert.Equal(3, Engine.ActiveScene);
		Assert.Equal(0, PlayerStatus.GetCurrentLevel());

		// A world 3 level 5 score opens world 4; its level starts without a movie and stores world
		// 4.
		Start("World3Level5Score", 5);
		Run.Do("click button4", "click button5", "wait 0.1");
		Assert.False(Run.Saw("movie"));
		Assert.True(Run.Saw("scene: load 3 GamePlayTestScene"));
		Assert.Equal(4, PlayerStatus.GetCurrentWorld());
	}

	[Fact]
	public void BackGoesFromTheLevelsToTheWorldsThenToTheMenu()
	{
		Start();
		// Escape on the levels returns to the worlds, and image2 does the same; Escape on the
		// worlds loads scene 1 with MainMenu saved as 1.
		Run.Do("click button1", "key Escape");
		Assert.Contains("root1/container1 \n", Screen());
		Run.Do("click button1", "click image2");
		Assert.Contains("root1/container1 \n", Screen());
		Run.Do("key Escape");
		Assert.Equal(1, Engine.ActiveScene);
		Assert.Equal(1, PlayerPrefs.GetInt("MainMenu"));

		Start();
		// image2 on the worlds screen also goes back to the menu.
		Run.Do("click image2", "wait 0.1");
		Assert.Equal(1, Engine.ActiveScene);
		Assert.Equal(1, PlayerPrefs.GetInt("MainMenu"));
	}

	[Fact]
	public void LevelScreenManagerSavesTheNamedWorldAndLevelAndLoadsTheGame()
	{
		Start();
		// Level objects are clicked by name: Forest3 stores world 2 level 3, and Stadium5 stores
		// world 4 level 5.
		Run.Do("click Forest3", "wait 0.1");
		Assert.Equal(2, PlayerStatus.GetCurrentWorld());
		Assert.Equal(3, PlayerStatus.GetCurrentLevel());
		Assert.Equal(3, Engine.ActiveScene);

		Start();
		Run.Do("click Stadium5", "wait 0.1");
		Assert.Equal(4, PlayerStatus.GetCurrentWorld());
		Assert.Equal(5, PlayerStatus.GetCurrentLevel());
		Assert.Equal(3, Engine.ActiveScene);
	}
}
