/*
 * Checks special events and their minigame, mostly by running world 1 level 1 into its bridge
 * event. ToBridge waits, taps over the first obstacle and waits again so the event has started.
 * Items reads the minigame entries under container10 from the screen lines, and Answer clicks one
 * by its icon. The tests also cover a level with an unknown event id, the bar's icons in every
 * world, and trigger setup by name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SpecialEventTests
{
	/// <summary>World 1, level 1 (events.tmx), run into the bridge event: a tap over the first obstacle.</summary>
	private static void ToBridge()
	{
		Run.Start(3, new Dictionary<string, int> { { "world", 1 }, { "level", 1 }, { "version", 1 } });
		Run.Do("wait 8.2", "tap", "wait 2.6");
	}

	private static string State()
	{
		return PlayerController.getInstance().FSM.CurrentState.GetType().Name;
	}

	/// <summary>The shown minigame items, as "itemN [icon]".</summary>
	private static List<string> Items(string part = "/item")
	{
		// Keeps only the last path segment, for example "item2 [umbrella]".
		return Run.Screen().Where(l => l.Contains("container10" + part)).Select(l => l.Substring(l.LastIndexOf('/') + 1)).ToList();
	}

	private static void Answer(string icon, bool right = true)
	{
		// Clicks the first item whose icon matches (right) or does not match (wrong). First throws
		// if there is none.
		Run.Do("click " + Items().First(i => i.EndsWith("[" + icon + "]") == right).Split(' ')[0]);
	}

	[Fact]
	public void EnteringAnEventFocusesSlowsBlinksTheBridgeThenShowsTheButtonsOneByOne()
	{
		ToBridge();
		Assert.Equal("PlayerEnteringMinigame", State());
		float x = PlayerController.getInstance().transform.position.x;
		Material bridge = GameObject.FindGameObjectsWithTag("Bridge")[0].GetComponent<SpriteRenderer>().material;
		List<float> blink = new List<float>();
		List<int> shown = new List<int>();
		// Each of 150 steps records the bridge material's blink value and how many items are
		// shown.
		for (int frame = 0; frame < 150; frame++)
		{
			Engine.Step();
			blink.Add(bridge.GetFloat("_TargetColorPredominance"));
			shown.Add(Items().Count);
		}
		Assert.Equal("PlayerWaitingForMinigameInput", State());
		// The player creeps forward 1 to 8 units and the camera zooms to an orthographic size of
		// about 8.4.
		Assert.InRange(PlayerController.getInstance().transform.position.x - x, 1, 8);
		Assert.Equal(8.4f, Camera.main.orthographicSize, 1);
		// After the value first reaches 0.7 it must later drop below 0.05.
		Assert.Contains(blink.SkipWhile(v => v < 0.7f), v => v < 0.05f);
		// Distinct keeps the order of first appearance, so the buttons appear one at a time.
		Assert.Equal(new[] { 0, 1, 2, 3 }, shown.Distinct());
		Assert.Single(Items(), i => i.EndsWith("[umbrella]"));
		Run.Do("wait 1");
		Assert.InRange(iGUICode_GamePlayTestScene.getInstance().floatHorizontalSlider1.value, 0.7f, 0.95f);
	}

	[Fact]
	public void ARightAnswerTicksPlaysTheSuccessAndRunsOnFromTheExit()
	{
		ToBridge();
		Run.Do("wait 2.5");
		int from = Engine.Lines.Count;
		Answer("umbrella");
		Assert.Single(Items("/tick"), t => t.EndsWith("[tick_right]"));
		Run.Do("wait 2.1");
		Assert.Equal(new[] { "sound: sfx_action_power_correct", "sound: sfx_action_power_umbrella" }, Run.Lines(from).Where(l => l.Contains("power")));
		Assert.Equal("PlayerRunning", State());
		Vector3 position = PlayerController.getInstance().transform.position;
		// After the right answer the player runs on from the event's exit, on the ground at 10.24.
		Assert.InRange(position.x, 84.88f, 86);
		Assert.Equal(10.24f, position.y, 3);
	}

	[Fact]
	public void AWrongAnswerOrTheTimeRunningOutFailsAndShowsTryAgain()
	{
		// Runs the same checks for a wrong answer and for letting the time run out.
		foreach (bool timeUp in new[] { false, true })
		{
			ToBridge();
			Run.Do("wait 2.5");
			if (!timeUp)
			{
				Answer("umbrella", false);
			}
			Run.Do(timeUp ? "wait 7" : "wait 0.1");
			Assert.Equal("PlayerFailingMinigame", State());
			Assert.True(Run.Saw(timeUp ? "sfx_action_power_timeup" : "sfx_action_power_incorrect"));
			// Time running out ends with one right tick and two wrong ones; a wrong answer shows a
			// single wrong tick.
			Assert.Equal(timeUp ? new[] { "tick_right", "tick_wrong", "tick_wrong" } : new[] { "tick_wrong" }, Items("/tick").Select(t => t.Split('[')[1].TrimEnd(']')).OrderBy(t => t));
			Run.Do("wait 1.5");
			Assert.DoesNotContain(Run.Screen(), l => l.Contains("container4"));
			Assert.DoesNotContain(Run.Screen(), l => l.Contains("container6"));
			Run.Do("wait 1.5");
			// Try again (container6) shows after 3 s, not at 1.5 s.
			Assert.Contains(Run.Screen(), l => l.EndsWith("root1/container6 "));
		}
	}

	[Fact]
	public void AfterTheSwimTheWaterIsLeftWithoutAQuestion()
	{
		ToBridge();
		Run.Do("wait 2.5");
		string[] answers = { "umbrella", "plunger", "ball", "tambourine", "float" };
		// Each wait lets one event finish before the next answer; the last one stops while the
		// player is still in the water.
		float[] waits = { 8, 8, 6, 6, 2.05f };
		for (int i = 0; i < answers.Length; i++)
		{
			Answer(answers[i]);
			Run.Do("wait " + waits[i]);
		}
		Assert.Equal("Hit", GameObject.Find("Trunk(Clone)").GetComponent<Animator>().CurrentState);
		Assert.Equal("Dancing", GameObject.Find("Crab(Clone)").GetComponent<Animator>().CurrentState);
		// The tambourine answer is checked by its drums sound.
		Assert.True(new[] { "plunger", "ball", "drums", "float" }.All(s => Run.Saw("sfx_action_power_" + s)));
		Assert.Equal("PlayerRunningWater", State());
		List<string> states = new List<string>();
		// Steps until the player runs again, at most 240 frames.
		for (int frame = 0; frame < 240 && State() != "PlayerRunning"; frame++)
		{
			Engine.Step();
			states.Add(State());
		}
		Assert.Empty(Items());
		// Leaving the water passes through an event with no item shown, so no question is asked.
		Assert.Equal(new[] { "PlayerRunningWater", "PlayerEnteringMinigame", "PlayerPassingMinigame", "PlayerRunning" }, states.Distinct());
		Assert.True(Run.Saw("sfx_action_rowing") && Run.Saw("sfx_action_power_float_exit"));
	}

	[Fact]
	public void AnUnknownExtraParameterStopsLoadingOnTheInvalidId()
	{
		// Level 8 has an unknown event parameter; loading logs the KeyNotFoundException and stays
		// in progress.
		Run.Start(3, new Dictionary<string, int> { { "world", 1 }, { "level", 8 } });
		Run.Do("wait 1");
		Assert.True(Run.Saw("error: KeyNotFoundException: The given key 'INVALID'"));
		Assert.Equal(LevelLoadingState.LOADING_IN_PROGRESS, LevelLoader.CurrentInstance.LevelLoaded);
	}

	[Fact]
	public void EveryWorldsBarHoldsExactlyOneRightItemAmongDistinctIcons()
	{
		for (int world = 1; world <= 4; world++)
		{
			Run.Start(3, new Dictionary<string, int> { { "world", world }, { "level", 1 } });
			Run.Do("wait 1");
			MinigameBar bar = MinigameBar.getInstance();
			for (int round = 0; round < 40; round++)
			{
				// 40 rounds cycle through event ids 0 to 4 in every world.
				bar.Show((SpecialEventId)(round % 5), right => { });
				// World w shows w + 2 icons, exactly one of them the solution, each with a
				// different image.
				Assert.Equal(world + 2, bar.iconId.Count);
				Assert.Single(bar.iconId, id => id == bar.solutionId);
				Assert.Equal(world + 2, iGUICode_GamePlayTestScene.getInstance().newButtons.Take(world + 2).Select(b => b.GetComponent<iGUI.iGUIImage>().image.name).Distinct().Count());
				bar.Hide();
			}
		}
	}

	[Fact]
	public void TheParsersMapUnknownNamesToInvalidAndIgnoreCase()
	{
		ToBridge();
		// Setup with a name it does not know throws KeyNotFoundException for 'INVALID'; names in
		// any letter case are accepted, such as "ROCK", "Crab" and "TRUNK".
		foreach (SpecialEventId id in new[] { SpecialEventId.CLIMB, SpecialEventId.KNOCK_DOWN_OBSTACLE, SpecialEventId.PLAY_DRUM })
		{
			GameObject prefab = LevelLoader.CurrentInstance.CurrentLevelConfig.GetSpecialEventPrefab(id);
			SpecialEventTrigger trigger = UnityEngine.Object.Instantiate(prefab).GetComponent<SpecialEventTrigger>();
			Assert.Contains("'INVALID'", Assert.Throws<KeyNotFoundException>(() => trigger.Setup("boulder")).Message);
			trigger.Setup(id == SpecialEventId.CLIMB ? "ROCK" : id == SpecialEventId.PLAY_DRUM ? "Crab" : "TRUNK");
		}
	}
}
