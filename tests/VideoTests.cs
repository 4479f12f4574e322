/*
 * Tests for the video gallery (scene 4) and movies scene (scene 5). Each test scripts input
 * through Run.Start and Run.Do, then checks the screen dump, the logged lines, the built widgets
 * found by Commands.Find and the engine state. Gallery tests first start a VideoServer and route
 * WWW downloads to it, disposing it at the end.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using iGUI;
using UnityEngine;
using Xunit;

public class VideoTests
{
	private static readonly string Www = Application.ProjectRoot + "/stubs/VideoServer/www";

	/// <summary>Starts the server stand-in on a free loopback port; the downloads go through it.</summary>
	private static VideoServer Serve(string folder = null)
	{
		// Port 0 lets the server pick a free port, which is read back from server.Port.
		VideoServer server = new VideoServer(folder ?? Www, 0);
		WWW.SetProxy("http://127.0.0.1:" + server.Port);
		return server;
	}

	private static bool Shows(string path)
	{
		// The trailing space stops a path from matching longer names that share its prefix.
		return Run.Screen().Any(l => l.Contains("root1/" + path + " "));
	}

	private static int Tiles()
	{
		// Counts only tiles on the current page, while Commands.Find counts tiles built on every
		// page.
		return Run.Screen().Count(l => l.Contains("img_Thumb"));
	}

	[Fact]
	public void GalleryShowsLoadingThenNineTilesOnTwoPages()
	{
		using (Serve())
		{
			Run.Start(4);
			Run.Do("wait 0.02");
			Assert.True(Shows("container2"));
			Run.Do("wait 1");
			Assert.False(Shows("container2"));
			// Nine tiles at six per page leave three on page two, where the ninth, using
			// video_soon, is the closing tile.
			Assert.Equal(6, Tiles());
			Assert.Contains("screen: root1/slidePanel1/panel1/gridcontainer1/0-Thumb_0/1-img_Thumb [thumb1]", Run.Screen());
			Assert.Equal(9, Commands.Find("1-img_Thumb").Count);
			iGUIImage last = (iGUIImage)Commands.Find("8-Thumb_8/1-img_Thumb").Single();
			Assert.Equal("video_soon", last.image.name);
			Assert.True(Shows("image3"));
			Assert.False(Shows("image4"));
		}
	}

	[Fact]
	public void ArrowsTurnThePagesAndBackGoesToTheMenu()
	{
		using (Serve())
		{
			Run.Start(4);
			Run.Do("wait 1", "click image3");
			Assert.Equal(3, Tiles());
			Assert.False(Shows("image3"));
			Assert.True(Shows("image4"));
			Run.Do("click image4");
			Assert.Equal(6, Tiles());
			Assert.True(Shows("image3"));
			Assert.False(Shows("image4"));
			Run.Do("key Escape");
			// Escape loads scene 1 and stores 1 under MainMenu.
			Assert.Equal(1, Engine.ActiveScene);
			Assert.Equal(1, PlayerPrefs.GetInt("MainMenu"));

			// Starts the gallery again to check that image5 does the same as Escape.
			Run.Start(4);
			Run.Do("click image5", "wait 0.02");
			Assert.Equal(1, Engine.ActiveScene);
			Assert.Equal(1, PlayerPrefs.GetInt("MainMenu"));
		}
	}

	[Fact]
	public void TileOpensItsVideoInTheBrowserAndTheClosingTileIsLocked()
	{
		using (Serve())
		{
			Run.Start(4, new Dictionary<string, int> { { "version", 1 } });
			Run.Do("wait 1");
			int from = Engine.Lines.Count;
			Run.Do("click 1-Thumb_1/1-img_Thumb");
			List<string> lines = Run.Lines(from);
			// The first line logged after the click is not checked.
			Assert.Equal(new[] { "sound: sfx_button_click", "music: stop" }, lines.Skip(1).Take(2));
			// The video URL is passed percent-encoded, with lowercase hex digits.
			Assert.StartsWith("browser: http://apps.gamestudio.example/rio2016/PlayVideosYoutube.php?url=https%3a%2f%2fvideo.example%2fwatch%3fv%3d02&title=", lines[3]);
			Assert.EndsWith(" back=Close", lines[3]);

			Run.Do("click image3");
			from = Engine.Lines.Count;
			Run.Do("click 8-Thumb_8/1-img_Thumb");
			// The locked tile only plays its sound and opens no browser.
			Assert.Equal(new[] { "sound: sfx_button_locked" }, Run.Lines(from).Skip(1));
		}
	}

	[Fact]
	public void WithoutTheServerTheGalleryLogsTheErrorAndBuildsNoTiles()
	{
		VideoServer stopped = Serve();
		// Disposing before the gallery starts makes the download fail with a refused connection.
		stopped.Dispose();
		Run.Start(4);
		Run.Do("wait 0.5");
		Assert.True(Run.Saw("error: You are trying to load data from a www stream which had the following error when downloading. Connection refused"));
		Assert.Empty(Commands.Find("1-img_Thumb"));
		Assert.False(Shows("container2"));
		Assert.False(Shows("image3"));
	}

	[Fact]
	public void MoviesScenePlaysTheSavedVideoThenLoadsTheSavedScene()
	{
		Run.Start(5, new Dictionary<string, int> { { "video", 3 }, { "scene", 2 } });
		Run.Do("wait 0.1");
		Assert.Contains("movie: Cutscenes/fase07_intro.mp4", Run.Lines());
		Assert.Equal(2, Engine.ActiveScene);
	}

	[Fact]
	public void ThirtyTwoVideosFillSixPagesAndLeaveTheClosingTileBlank()
	{
		// A unique temp folder keeps runs apart.
		string folder = Path.Combine(Path.GetTempPath(), "videos-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder + "/rio2016");
		string video = "<video><url>u</url><thumb></thumb></video>";
		File.WriteAllText(folder + "/rio2016/videos.xml", "<rio2016>" + string.Concat(Enumerable.Repeat(video, 32)) + "</rio2016>");
		using (Serve(folder))
		{
			Run.Start(4);
			Run.Do("wait 1");
			Assert.False(Run.Saw("error"));
			// 32 videos plus the closing tile make 33 tiles: five full pages and three on the
			// sixth.
			Assert.Equal(33, Commands.Find("1-img_Thumb").Count);
			Assert.Null(((iGUIImage)Commands.Find("32-Thumb_32/1-img_Thumb").Single()).image);
			// Five clicks reach page six, where the next arrow is hidden.
			Run.Do("click image3", "click image3", "click image3", "click image3", "click image3");
			Assert.Equal(3, Tiles());
			Assert.False(Shows("image3"));
		}
	}
}
