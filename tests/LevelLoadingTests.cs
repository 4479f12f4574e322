/*
 * Checks what the level loader builds in scene 3 for a world and level picked by saved prefs. The
 * tests look at the loading screen, the final loading state, the tiles and their layers and
 * colliders, where markers and collectibles are placed, how long each frame of an animated tile
 * lasts, and how broken maps end. Level builds the prefs, and Placed gathers active scene objects
 * by name prefix. Each test restarts the run with Run.Start, so no state carries over between
 * steps.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelLoadingTests
{
	/// <summary>
	/// Builds prefs with world and level plus one extra key set to 1; by default that key is
	/// "version".
	/// </summary>
	private static Dictionary<string, int> Level(int world, int level, string saved = "version")
	{
		return new Dictionary<string, int> { { "world", world }, { "level", level }, { saved, 1 } };
	}

	private static List<GameObject> Placed(string name)
	{
		// Matches on the start of the name, so "Coin" also counts any active object whose name
		// begins with Coin. The list follows the order of Engine.SceneObjects.
		return Engine.SceneObjects().Where(o => o.activeInHierarchy && o.name.StartsWith(name)).ToList();
	}

	[Fact]
	public void Level1OfWorld1PlacesItsMapUnderTheLoadingScreenOfTheSavedLanguage()
	{
		Run.Start(3, Level(1, 1));
		// At 0.05 s the loading screen is still up with logo_1; one second later it must be gone
		// and loading complete.
		Run.Do("wait 0.05");
		Assert.Contains(Run.Screen(), l => l.EndsWith("LoadingScreen(Clone)/root1/container1/image1 [logo_1]"));
		Run.Do("wait 1");
		LevelLoader loader = LevelLoader.CurrentInstance;
		Assert.Equal(LevelLoadingState.LOADING_COMPLETED, loader.LevelLoaded);
		Assert.DoesNotContain(Run.Screen(), l => l.Contains("LoadingScreen"));
		Assert.False(Run.Saw("error"));

		// Only direct children of LevelContainer whose name starts with a digit count as tiles, so
		// other children of the container are left out of the counts below.
		List<GameObject> tiles = loader.transform.Find("LevelContainer").Cast<Transform>().Select(t => t.gameObject).Where(o => char.IsDigit(o.name[0])).ToList();
		Assert.Equal(82, tiles.Count);
		Assert.All(tiles, t => Assert.Equal("Scenario", LayerMask.LayerToName(t.layer)));
		// Of the 82 tiles, 37 carry a PolygonCollider2D and exactly one carries a trigger
		// collider.
		Assert.Equal(37, tiles.Count(t => t.GetComponent<PolygonCollider2D>() != null));
		Assert.Equal(1, tiles.Count(t => t.GetComponent<Collider2D>() != null && t.GetComponent<Collider2D>().isTrigger));
		// Single fails if no tile, or more than one, is tagged Bridge.
		GameObject bridge = tiles.Single(t => t.CompareTag("Bridge"));
		Assert.Equal("BridgeMaterial", bridge.GetComponent<SpriteRenderer>().material.name);
		// Positions are compared as Vector3.ToString text, which rounds to two decimals, so a
		// small drift in a float still passes.
		Assert.Equal("(0.00, 5.12, 12.00)", Placed("Background")[0].transform.position.ToString());

		Assert.Equal("(7.68, 12.80, 8.00)", loader.Checkpoints[0].transform.position.ToString());
		// The second checkpoint sits at the same place as LevelEnd.
		Assert.Equal("(192.00, 12.80, 8.00)", loader.Checkpoints[1].transform.position.ToString());
		Assert.Equal(179.5f, Placed("FinishFlag1")[0].transform.position.x, 3);
		Assert.Equal("(192.00, 12.80, 8.00)", Placed("LevelEnd")[0].transform.position.ToString());
		// The two death zones must appear in SceneObjects order, left one first.
		Assert.Equal(new[] { "(74.24, 2.56, 6.00)", "(79.36, 2.56, 6.00)" }, Placed("DeathZone").Select(d => d.transform.position.ToString()));
		// Obstacles stand on the ground top (y 10.24), one tile below their cell's centre.
		Assert.All(Placed("Obstacle1_"), o => Assert.Equal(10.24f, o.transform.position.y, 3));
		Assert.Equal(2, Placed("Obstacle1_").Count);
		Assert.Equal(7, Placed("Coin").Count);
		// BronzeMedal, GoldMedal and Pictogram must report appearance orders 0, 1 and 2.
		Assert.Equal(new[] { 0, 1, 2 }, new[] { "BronzeMedal", "GoldMedal", "Pictogram" }.Select(n => Placed(n)[0].GetComponent<SpecialCollectibleObject>().AppearanceOrder));
		Assert.Equal(6, Engine.SceneObjects().Count(o => o.GetComponent<SpecialEventTrigger>() != null));
		// The player starts at x 7.68, the same x as the first checkpoint.
		Assert.Equal(7.68f, PlayerController.getInstance().transform.position.x, 3);
	}

	[Fact]
	public void SpecialItemsSavedForTheLevelShowTheirCollectedLook()
	{
		// Only the bronze medal and the pictogram are saved for world 1 level 1, so the gold medal
		// keeps its plain Sprite child.
		Run.Start(3, new Dictionary<string, int> { { "world", 1 }, { "level", 1 }, { "World1Level1BronzeMedal", 1 }, { "World1Level1Pictogram", 1 } });
		Run.Do("wait 1");
		// Sorting the parent/child names makes the check independent of scene order.
		Assert.Equal(new[] { "BronzeMedal(Clone)/SpriteTransparent", "GoldMedal(Clone)/Sprite", "Pictogram_SWIMMING(Clone)/SpriteTransparent" },
			Placed("Sprite").Where(s => s.transform.parent.name.Contains("Medal") || s.transform.parent.name.StartsWith("Picto"))
				.Select(s => s.transform.parent.name + "/" + s.name).OrderBy(n => n));
	}

	[Fact]
	public void TheAnimatedTileShowsEachFrameForItsOwnDuration()
	{
		// World 1 level 0 holds the TileAnimator sampled here.
		Run.Start(3, Level(1, 0));
		Run.Do("wait 1");
		Transform tile = Object.FindObjectOfType<TileAnimator>().transform;
		List<string> shown = new List<string>();
		// 160 steps cover a little over two full cycles, since one cycle is 12 + 24 + 36 = 72
		// steps.
		for (int i = 0; i < 160; i++)
		{
			// Single also asserts that exactly one frame child is active on every step.
			shown.Add(tile.Cast<Transform>().Single(f => f.gameObject.activeSelf).name);
			Engine.Step();
		}
		// Runs of the same frame, the first one cut by the start of sampling.
		List<KeyValuePair<string, int>> runs = new List<KeyValuePair<string, int>>();
		foreach (string frame in shown)
		{
			// Extends the current run when the frame repeats, otherwise starts a new run of length
			// 1.
			if (runs.Count > 0 && runs[runs.Count - 1].Key == frame)
			{
				runs[runs.Count - 1] = new KeyValuePair<string, int>(frame, runs[runs.Count - 1].Value + 1);
			}
			else
			{
				runs.Add(new KeyValuePair<string, int>(frame, 1));
			}
		}
		// Expected frame lengths in steps (13 lasts 12, 14 lasts 24, 15 lasts 36) and the cycle
		// order 13, 14, 15, 13.
		Dictionary<string, int> frames = new Dictionary<string, int> { { "13", 12 }, { "14", 24 }, { "15", 36 } };
		Dictionary<string, string> next = new Dictionary<string, string> { { "13", "14" }, { "14", "15" }, { "15", "13" } };
		// At least five runs leave three or more whole runs between the cut first and last ones.
		Assert.True(runs.Count >= 5);
		for (int i = 1; i < runs.Count - 1; i++)
		{
			// One extra step is allowed, so frame 14 passes with a run of 24 or 25.
			Assert.InRange(runs[i].Value, frames[runs[i].Key], frames[runs[i].Key] + 1);
			Assert.Equal(next[runs[i - 1].Key], runs[i].Key);
		}
	}

	[Fact]
	public void BrokenMapsEndLoadingFailedWithTheirErrorLogged()
	{
		// Level 6 has a tileset with bad tile dimensions; loading must fail, log the error and
		// still remove the loading screen.
		Run.Start(3, Level(1, 6));
		Run.Do("wait 1");
		Assert.Equal(LevelLoadingState.LOADING_FAILED, LevelLoader.CurrentInstance.LevelLoaded);
		Assert.True(Run.Saw("error: Invalid tileset tile dimensions"));
		Assert.DoesNotContain(Run.Screen(), l => l.Contains("LoadingScreen"));

		// Level 7 points at a tileset file that cannot be loaded.
		Run.Start(3, Level(1, 7));
		Run.Do("wait 1");
		Assert.Equal(LevelLoadingState.LOADING_FAILED, LevelLoader.CurrentInstance.LevelLoaded);
		Assert.True(Run.Saw("error: Could not load tileset Levels/missing.png"));
	}
}
