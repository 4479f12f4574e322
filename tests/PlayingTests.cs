/*
 * Plays scene 3 frame by frame through Engine.Step and checks the player and the game screen. Play
 * starts a level and steps until the player's state machine is Running. At steps until the player
 * passes an x and then sends inputs, and From moves the player ahead. Until caps every wait at
 * 3600 steps and then asserts the condition, so a case that never happens fails instead of
 * hanging. The tests cover the tutorial and countdown, jumping and bouncing, collecting, dying,
 * winning and saving, pausing, cards, the full table of state messages, and the PlayerStatus and
 * PlayerRunStatus records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using LanteNo;
using UnityEngine;
using Xunit;

/// <summary>Playing scene 3 on run.tmx (tutorial.tmx on world 1 level 0): inputs go at places on the route.</summary>
public class PlayingTests
{
	private static PlayerController Player => PlayerController.getInstance();
	/// <summary>
	/// Strips "Player" from the state type name, so PlayerRunning reads "Running"; null when no
	/// state is set.
	/// </summary>
	private static string State => Player.FSM.CurrentState?.GetType().Name.Replace("Player", "");
	private static float X => Player.transform.position.x;
	private static float Y => Player.transform.position.y;
	private static iGUICode_GamePlayTestScene Gui => iGUICode_GamePlayTestScene.getInstance();

	/// <summary>
	/// version 1 is the English setting used by most tests.
	/// </summary>
	private static Dictionary<string, int> Prefs(int world, int level) => new Dictionary<string, int> { { "world", world }, { "level", level }, { "version", 1 } };

	/// <summary>Starts a level in English and waits until the run begins.</summary>
	private static void Play(int world, int level)
	{
		Run.Start(3, Prefs(world, level));
		// Player is tested with Unity's object truth check, which is false until a player exists,
		// including after a scene reload.
		Until(() => Player && State == "Running");
	}

	private static void Until(Func<bool> done)
	{
		for (int i = 0; i < 3600 && !done(); i++)
		{
			Engine.Step();
		}
		Assert.True(done());
	}

	private static void At(float x, params string[] commands)
	{
		Until(() => X >= x);
		Run.Do(commands);
	}

	/// <summary>Puts the running player on the ground further on.</summary>
	private static void From(float x, float y = 10.24f) => Player.transform.position = new Vector3(x, y, 4);

	private static bool Shows(string element) => Run.Screen().Any(l => l.Contains(element));

	private static Transform Find(string name) => Engine.SceneObjects().First(o => o.name == name).transform;

	/// <summary>
	/// Builds a collectible of type T with the given value and special id through GamePlayPrefabs
	/// and returns its T component.
	/// </summary>
	private static T Item<T>(int value, SpecialCollectibleItemId id = 0) where T : CollectibleItem
		=> GamePlayPrefabs.Collectible<T>("Item", GamePlayPrefabs.Particles("P"), value, id).GetComponent<T>();

	[Fact]
	public void StartShowsTheTutorialOnTheFirstLevelThenCountsDownInTheSavedLanguage()
	{
		Run.Start(3, Prefs(1, 0));
		Run.Do("wait 1");
		Assert.True(Shows("panel1/label6 \"Tap the screen to jump.\""));
		// Six clicks on image19 step through the tutorial panels to panel7; the next click closes
		// it and starts the countdown.
		Run.Do(Enumerable.Repeat("click image19", 6).ToArray());
		Assert.True(Shows("panel7/label12 \"In the challenges"));
		int from = Engine.Lines.Count;
		Run.Do("click image19", "wait 0.6");
		Assert.True(!Shows("container2") && Shows("image3 [count_3]"));
		Run.Do("wait 3");
		Assert.True(Shows("image3 [start_1]"));
		Run.Do("wait 0.5");
		Assert.True(State == "Running");
		// Exactly four countdown sounds, in the order 1, 2, 3, start.
		Assert.Equal(new[] { "1", "2", "3", "start" }.Select(s => "sound: sfx_level_start_countdown_" + s), Run.Lines(from).Where(l => l.Contains("countdown")));

		// Without a version pref on world 2 level 3, no tutorial shows and the start image uses
		// the _0 suffix.
		Run.Start(3, new Dictionary<string, int> { { "world", 2 }, { "level", 3 } });
		Run.Do("wait 4.1");
		Assert.True(!Shows("container2") && Shows("image3 [start_0]"));
	}

	[Fact]
	public void RunJumpsHigherWhenHeldTwiceNotThriceBouncesOffWallsFallsOffLedges()
	{
		Play(1, 2);
		Transform camera = Find("Main Camera"), far = Find("Far");
		float far0 = far.position.x, top = 0, held = 0;
		// A tap at screen point (1900, 1060) must not start a jump.
		Run.Do("tap 1900 1060", "wait 0.1");
		Assert.True(State == "Running");
		At(37.5f, "tap");
		Assert.True(State == "Jumping");
		// The condition also records the highest Y on each step, so top holds the peak of the tap
		// jump when the player lands.
		Until(() => (top = Mathf.Max(top, Y)) > 0 && State == "Running");
		int from = Engine.Lines.Count;
		// A third tap during the double jump is ignored: only one doublejump line is logged.
		At(69, "tap", "wait 0.5", "tap", "wait 0.2", "tap");
		Assert.True(State == "DoubleJumping");
		Assert.Single(Run.Lines(from), l => l.Contains("doublejump"));
		Until(() => State == "Bouncing");
		float wall = X;
		Run.Do("wait 0.3");
		// After hitting a wall the bounce carries the player back more than 2 units in 0.3 s.
		Assert.True(X < wall - 2);
		Until(() => State == "Running");
		Run.Do("hold 0.9");
		Until(() => (held = Mathf.Max(held, Y)) > 0 && State == "Running");
		// Heights are measured above the ground at 10.24: the held jump must rise more than twice
		// as high as the tapped one. Landing at 15.36 puts the player one 5.12 tile higher.
		Assert.True(held - 10.24f > 2 * (top - 10.24f));
		Assert.Equal(15.36f, Y, 2);
		Until(() => State == "Falling");
		Until(() => State == "Running");
		Assert.Equal(10.24f, Y, 2);
		// The camera stays 6 to 10 units ahead of the player.
		Assert.InRange(camera.position.x - X, 6, 10);
		// The far layer must move at least 100 units yet less than the camera's x minus 15.68.
		Assert.InRange(far.position.x - far0, 100, camera.position.x - 15.68f);
	}

	[Fact]
	public void CollectCoinsAddToTheMoneyMedalsShowTheirImagesAPictogramItsCardAndName()
	{
		Play(1, 2);
		At(34, "wait 0.1");
		// By x 34, label1 and label2 both read 3.
		Assert.True(Gui.label1.label.text == "3" && Gui.label2.label.text == "3");
		At(37.5f, "hold 1", "wait 1.5");
		Assert.True(Shows("container3/image27"));
		// From skips ahead; after landing on the raised ground at x 118, label1 reads 18.
		From(118, 15.36f);
		Run.Do("wait 1");
		Assert.True(Shows("container3/image5") && Gui.label1.label.text == "18");
		From(160);
		Run.Do("wait 1");
		// At x 160 the triathlon pictogram shows with its name, and label2 reaches 38.
		Assert.True(Shows("container3/image6 [triathlon]") && !Shows("container3/picto"));
		Assert.True(Gui.label4.label.text == "Triathlon" && Gui.label2.label.text == "38");
	}

	[Fact]
	public void DieOnAnObstacleShakesAndOffersTryAgainAfter3sInAHoleAfter1_5s()
	{
		Play(1, 2);
		int from = Engine.Lines.Count;
		// With no input the player runs into an obstacle and loses; that must log a vibration and
		// the dizzy sound.
		Until(() => State == "Losing");
		Assert.True(Run.Saw("vibrate", from) && Run.Saw("sfx_char_dizzy", from));
		Transform camera = Find("Main Camera");
		// Camera shake: more than 5 distinct positions over 20 steps.
		Assert.True(Enumerable.Range(0, 20).Select(i => { Engine.Step(); return camera.position; }).Distinct().Count() > 5);
		Run.Do("wait 2.5");
		Assert.False(Shows("container6"));
		Run.Do("wait 1.2");
		// Try again appears after 3 s, not before; image9 reloads scene 3.
		Assert.True(Shows("container6") && Shows("container9/image9") && Shows("container9/image8"));
		Run.Do("click image9", "wait 0.1");
		Assert.True(Run.Saw("scene: load 3", from));

		Until(() => Player && State == "Running");
		At(37.5f, "tap");
		// Tapping at 37.5 on this try ends in a hole. Its menu appears after 1.4 s and by 2.2 s,
		// and image8 loads scene 2.
		Until(() => State == "FallingToDeath");
		Run.Do("wait 1.4");
		Assert.False(Shows("container6"));
		Run.Do("wait 0.8", "click image8", "wait 0.1");
		Assert.True(Run.Saw("scene: load 2", from));
	}

	[Fact]
	public void WinSavesTheRunAndAHigherScorePlaysWorldMoviesAndLeadsOn()
	{
		Play(1, 2);
		// This set of inputs clears the whole route without dying.
		At(37.5f, "tap");
		At(69, "tap", "wait 0.5", "tap");
		At(102, "hold 0.6", "tap");
		At(145.3f, "tap");
		int from = Engine.Lines.Count;
		Until(() => State == "ReachedLevelEnd");
		Assert.InRange(X, 190, 192);
		Run.Do("wait 5.5");
		Assert.True(Shows("container7/image15") && Shows("image16 [title_record_1]") && Shows("image18") && Shows("container8/label4 \"Triathlon\""));
		// Saved results for world 1 level 2: score 37, gold medal and pictogram, no bronze.
		Assert.Equal(new[] { 37, 1, 1, 0 }, new[] { "Score", "GoldMedal", "Pictogram", "BronzeMedal" }.Select(k => PlayerPrefs.GetInt("World1Level2" + k)));
		Assert.True(Run.Saw("sign-in: score 37", from) && Run.Saw("ACHIEVEMENT_ID_FIRST_PICTOGRAM", from) && !Run.Saw("movie:", from));
		Run.Do("click image14", "wait 0.1");
		// image14 goes on to the next level of the same world.
		Assert.True(Run.Saw("scene: load 3", from) && PlayerStatus.GetCurrentLevel() == 3);

		Play(1, 5);
		// A saved score of 999 beats this run, so no record image shows and the saved score is
		// kept.
		PlayerPrefs.SetInt("World1Level5Score", 999);
		From(183);
		from = Engine.Lines.Count;
		Run.Do("wait 7");
		Assert.True(Shows("container11/label2") && !Shows("image16") && PlayerStatus.GetHiScore(1, 5) == 999);
		// Finishing world 1 level 5 stops the music, plays the world movie and then the beach
		// music; image14 leads to scene 2 with world 2 level 0.
		Assert.Equal(new[] { "music: stop", "movie: Cutscenes/fase06_final.mp4", "music: BgmBeach" }, Run.Lines(from).Where(l => l.StartsWith("mus") || l.StartsWith("mov")));
		Run.Do("click image14", "wait 0.1");
		Assert.True(Run.Saw("scene: load 2", from) && PlayerStatus.GetCurrentWorld() == 2 && PlayerStatus.GetCurrentLevel() == 0);

		Play(4, 5);
		From(183);
		Run.Do("wait 7");
		// The last level of world 4 plays the closing movie and shows no image14.
		Assert.True(Run.Saw("movie: Cutscenes/fase24_conclusao_en.mp4") && Shows("container11/label2") && !Shows("image14"));
	}

	[Fact]
	public void PauseStopsTimeAndTapsMusicAndSoundSwitchesAreSaved()
	{
		Play(1, 2);
		Run.Do("click image2");
		float x = X;
		Run.Do("tap", "wait 1");
		// While paused, a tap neither moves the player nor changes its state.
		Assert.True(X == x && State == "Running" && Shows("container5/image12 [title_paused_1]"));
		Run.Do("click image2", "wait 0.2");
		Assert.True(X > x && !Shows("container5"));
		int from = Engine.Lines.Count;
		Run.Do("click image2", "click image10", "click image11", "click image7", "wait 0.2");
		// Only lines not starting with ">" are compared: three clicks and one music stop, in this
		// order.
		Assert.Equal(new[] { "sound: sfx_button_click", "sound: sfx_button_click", "music: stop", "sound: sfx_button_click" }, Run.Lines(from).Where(l => !l.StartsWith(">")));
		// Both switches are saved as 1, and the run has moved on after unpausing.
		Assert.True(X > x + 2 && !Shows("container5") && PlayerPrefs.GetInt("music") == 1 && PlayerPrefs.GetInt("sfx") == 1);
		Run.Do("click image2");
		Assert.True(Shows("image10 [music_off]") && Shows("image11 [sound_off]"));
	}

	[Fact]
	public void CardsOpenTheLevelsCardInTheSavedLanguageCloseAndShare()
	{
		Run.Start(1, new Dictionary<string, int> { { "MainMenu", 1 }, { "version", 1 } });
		// Reaches level 2 of world 1 through the menu and the Beach2 button instead of saved world
		// and level prefs.
		Run.Do("wait 2", "click button1", "wait 1", "click Beach2");
		Until(() => Player && State == "Running");
		From(160);
		Run.Do("wait 10", "click image24");
		Assert.True(Shows("image21 [triathlon]") && Shows("cardSport [triathlon_1]") && Shows("cardText [triathlon_1]"));
		Run.Do("click image23", "wait 0.1", "click image22");
		// This share line has empty second and third fields, and the card panel container12 is
		// closed.
		Assert.True(Run.Saw("share: I collected the Triathlon card! Come and play too. |  | ") && !Shows("container12"));
	}

	[Fact]
	public void EachPlayerStateTakesOnlyItsMessagesAndLeadsOn()
	{
		Run.Start(3, Prefs(1, 1));
		Run.Do("wait 1");
		// Getting off the water asks nothing.
		SpecialEventTrigger getOff = Engine.SceneObjects().Select(o => o.GetComponent<SpecialEventTrigger>()).First(t => t && t.SpecialEventId == SpecialEventId.GET_OFF_WATER);
		// The trigger is entered and set as the current event so that telegrams carrying it reach
		// a player already inside an event.
		getOff.gameObject.SendMessage("OnTriggerEnter2D", Player.GetComponent<Collider2D>());
		Player.CurrentSpecialEvent = getOff;
		// A state, each message it takes and the state that follows (none: it stays).
		string dies = "FALL_TO_DEATH:FallingToDeath DIE:Losing", air = dies + " LEVEL_ENDED: ENTER_SPECIAL_EVENT:EnteringMinigame BOUNCE:Bouncing";
		string[] table =
		{
			"GlobalState", "Losing", "FallingToDeath", "FailingMinigame", "WaitingGameStart RUN:Running",
			"Running JUMP:Jumping FALL:Falling VICTORY_CELEBRATION:ReachedLevelEnd " + air,
			"Jumping RUN:Running FALL:Falling DOUBLE_JUMP:DoubleJumping " + air,
			"DoubleJumping RUN:Running VICTORY_CELEBRATION:ReachedLevelEnd " + air,
			"Falling RUN:Running DOUBLE_JUMP:DoubleJumping VICTORY_CELEBRATION:ReachedLevelEnd " + air,
			"Bouncing RUN:Running " + dies, "ReachedLevelEnd RUN:",
			"EnteringMinigame INIT_SPECIAL_EVENT:PassingMinigame", "PassingMinigame RUN:Running RUN_WATER:RunningWater",
			"RunningWater JUMP:JumpingWater ENTER_SPECIAL_EVENT:EnteringMinigame",
			"JumpingWater RUN:RunningWater FALL:FallingWater ENTER_SPECIAL_EVENT:EnteringMinigame",
			"FallingWater RUN:RunningWater ENTER_SPECIAL_EVENT:EnteringMinigame",
			"WaitingForMinigameInput RIGHT_MINIGAME_ANSWER:PassingMinigame WRONG_MINIGAME_ANSWER:FailingMinigame MINIGAME_TIME_UP:FailingMinigame"
		};
		foreach (string[] row in table.Select(r => r.Split(' ')))
		{
			// ToDictionary throws if a row lists the same message twice.
			Dictionary<string, string> leads = row.Skip(1).ToDictionary(c => c.Split(':')[0], c => c.Split(':')[1]);
			foreach (MessageType message in Enum.GetValues<MessageType>())
			{
				// Every message starts from a new instance of the state found by name in
				// PlayerController's assembly, so earlier messages leave nothing behind.
				Player.ChangeState((State)Activator.CreateInstance(typeof(PlayerController).Assembly.GetType("Player" + row[0])));
				bool taken = Player.HandleMessage(new Telegram(0, -1, Player.ID, message, getOff));
				leads.TryGetValue(message.ToString(), out string to);
				// State, message, taken flag and resulting state are joined into one string so a
				// failure names its case. For example, Running with JUMP must give
				// RunningJUMPTrueJumping, and Running with RUN_WATER must give
				// RunningRUN_WATERFalseRunning.
				Assert.Equal(row[0] + message + leads.ContainsKey(message.ToString()) + (string.IsNullOrEmpty(to) ? row[0] : to), row[0] + message + taken + State);
			}
		}
	}

	[Fact]
	public void PlayerStatusKeepsHigherScoresCountsFinishedLevelsAndTotalsKnowsEachPictogram()
	{
		Run.Start(0, new Dictionary<string, int> { { "World2Level3Score", 20 }, { "World2Level0BronzeMedal", 1 }, { "World2Level5GoldMedal", 1 }, { "World2Level5Pictogram", 1 }, { "World3Level0Pictogram", 1 } });
		// SetHiScore only succeeds above the saved score: 20 and 19 against 20 fail, 21 succeeds,
		// and an unsaved level accepts 4.
		Assert.False(PlayerStatus.SetHiScore(2, 3, 20) || PlayerStatus.SetHiScore(2, 3, 19));
		Assert.True(PlayerStatus.SetHiScore(2, 3, 21) && PlayerStatus.SetHiScore(2, 0, 4));
		Assert.True(PlayerStatus.IsLevelFinished(2, 3) && !PlayerStatus.IsLevelFinished(2, 4) && !PlayerStatus.IsLevelFinished(3, 3));
		// World 2's total is 21 + 4 = 25.
		Assert.Equal(new[] { 0, 25, 0 }, new[] { 1, 2, 3 }.Select(PlayerStatus.GetTotalScorePerWorld));
		// World 2 has bronze and gold medals and a pictogram: 3 specials, 2 medals, 1 pictogram.
		// World 3 has one pictogram.
		Assert.Equal(new[] { 3, 2, 1, 1, 1 }, new[] { PlayerStatus.GetTotalSpecialCollectablesPerWorld(2), PlayerStatus.GetTotalMedalsPerWorld(2),
			PlayerStatus.GetTotalPictogramsPerWorld(2), PlayerStatus.GetTotalSpecialCollectablesPerWorld(3), PlayerStatus.GetTotalPictogramsPerWorld(3) });
		Assert.Equal(new[] { 17, 18, 18, 18 }, new[] { 1, 2, 3, 4 }.Select(PlayerStatus.GetMaxSpecialCollectablesPerWorld));
		// Level by level in the ids' order; world 1 level 0 has none.
		Assert.Throws<KeyNotFoundException>(() => PlayerStatus.GetPictogramPerLevel(1, 0));
		// Level index n maps to world n / 6 + 1, level n % 6, and id n + 1; for example, n = 7 is
		// world 2 level 1 with id 8.
		for (int level = 1; level < 24; level++)
		{
			Assert.Equal((SpecialCollectibleItemId)(level + 1), PlayerStatus.GetPictogramPerLevel(level / 6 + 1, level % 6));
		}
	}

	[Fact]
	public void PlayerRunStatusAddsUpTheRunSavesMedalsAndAnyOtherItemAsThePictogram()
	{
		Run.Start(0, new Dictionary<string, int> { { "world", 3 }, { "level", 4 } });
		// Reset starts a new run total before collecting.
		PlayerRunStatus.Reset();
		PlayerRunStatus.OnCollectCoin(Item<NormalCoin>(2));
		PlayerRunStatus.OnCollectSpecialObject(Item<SpecialCollectibleObject>(10, SpecialCollectibleItemId.TOM_GOLD_MEDAL));
		// A coin worth 2 plus a gold medal worth 10 gives 12.
		Assert.Equal(12, PlayerRunStatus.GetMoneyAmount());
		Assert.True(PlayerRunStatus.CollectedGoldMedal() && !PlayerRunStatus.CollectedBronzeMedal() && !PlayerRunStatus.CollectedPictogram());
		PlayerRunStatus.PersistCollectedSpecialObjects();
		// Persisting writes only the collected gold medal key next to the seeded world and level;
		// ordinal sorting fixes the order.
		Assert.Equal(new[] { "World3Level4GoldMedal=1", "level=4", "world=3" }, PlayerPrefs.All.Select(p => p.Key + "=" + p.Value).OrderBy(k => k, StringComparer.Ordinal));
		// JUDO is not a medal id, so it is recorded and saved as the level's pictogram.
		PlayerRunStatus.OnCollectSpecialObject(Item<SpecialCollectibleObject>(20, SpecialCollectibleItemId.JUDO));
		PlayerRunStatus.PersistCollectedSpecialObjects();
		Assert.True(PlayerStatus.GetCollectedPictogram(3, 4) && !PlayerStatus.GetCollectedBronzeMedal(3, 4) && PlayerRunStatus.CollectedPictogram());
	}
}
