/*
 * Boots the intro under a pt_BR locale twice. With no prefs, movie 0 plays after a short delay,
 * version and MainMenu are saved as 0, and scene 1 loads. With version 1 saved, movie 1 plays.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class IntroTests
{
	[Fact]
	public void IntroPlaysTheMovieOfTheSystemLanguageOnceThenLoadsTheMenu()
	{
		Run.Start(0, null, "pt_BR.UTF-8");
		Run.Do("wait 0.1");
		Assert.False(Run.Saw("movie"));
		Run.Do("wait 0.2");
		Assert.Contains("movie: vinheta_0.mp4", Run.Lines());
		Assert.Equal(0, PlayerPrefs.GetInt("version", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("MainMenu", -1));
		Assert.Equal(1, Engine.ActiveScene);

		Run.Start(0, new Dictionary<string, int> { { "version", 1 } }, "pt_BR.UTF-8");
		Run.Do("wait 0.5");
		Assert.Contains("movie: vinheta_1.mp4", Run.Lines());
		Assert.Equal(1, PlayerPrefs.GetInt("version"));
	}
}
