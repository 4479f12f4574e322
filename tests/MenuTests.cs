/*
 * Checks scene 0 and the main menu of scene 1. It covers the intro container, theme music and card
 * PNGs copied under the persistent data path; option toggles saved as prefs; the language switch;
 * scene loads from Play and Videos; the card collection; sharing; sign-in around leaderboards and
 * achievements; and social links opened in the browser. Menu seeds MainMenu = 1 so scene 1 opens
 * on its main screen. Shows matches an element by a path segment or text, and Card builds a card's
 * file path.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>Starts the menu on its main screen with the given saved prefs, and runs its Start.</summary>
	private static void Menu(params (string, int)[] values)
	{
		// MainMenu goes in first so a value passed in can still override it.
		Dictionary<string, int> prefs = new Dictionary<string, int> { { "MainMenu", 1 } };
		foreach (var (key, value) in values)
		{
			prefs[key] = value;
		}
		Run.Start(1, prefs);
		Run.Do("wait 0.1");
	}

	/// <summary>Whether a shown element's path (and text) holds the given one.</summary>
	private static bool Shows(string text)
	{
		// Requiring a "/" or a space before the text makes it match the start of a path segment or
		// of shown text, so "container1" does not match inside another element name.
		return Run.Screen().Any(l => l.Contains("/" + text) || l.Contains(" " + text));
	}

	private static string Card(string name)
	{
		// Card files end in _0 or _1; after switching to version 0 the archery_0 file appears.
		return Path.Combine(Application.persistentDataPath, "Cards", name + ".png");
	}

	[Fact]
	public void FirstStartShowsTheIntroContainerThenTheMainMenuWithThemeMusicAndCopiesTheCards()
	{
		// Scene 0 with no prefs shows container8 at 3 s and the main menu by 3.5 s, with theme
		// music and the card PNGs copied.
		Run.Start(0);
		Run.Do("wait 3");
		Assert.True(Shows("container8"));
		Assert.False(Shows("container1"));
		Run.Do("wait 0.5");
		Assert.True(Shows("container1"));
		Assert.True(Run.Saw("music: BgmTheme"));
		Assert.True(File.Exists(Card("archery_1")) && File.Exists(Card("logo_1")));

		Run.Start(0);
		// Clicking button17 within the first second brings up the main menu and saves MainMenu =
		// 1, so a later load of scene 1 opens on the main menu.
		Run.Do("wait 1", "click button17");
		Assert.True(Shows("container1"));
		Assert.Equal(1, PlayerPrefs.GetInt("MainMenu"));
		Engine.LoadScene(1);
		Run.Do("wait 0.1");
		Assert.True(Shows("container1"));
	}

	[Fact]
	public void OptionsSwitchMusicSoundAndLanguageAndStepBack()
	{
		Menu(("version", 1));
		Run.Do("click button2");
		Assert.True(Shows("container2") && Run.Saw("music: BgmMenus"));
		// button11 and button10 turn music and sound off; both prefs read 1, and the music button
		// shows its off image.
		Run.Do("click button11", "click button10");
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.Equal(1, PlayerPrefs.GetInt("sfx"));
		Assert.True(Shows("container2/button11 [btn_music_off]"));
		int from = Engine.Lines.Count;
		// Because sound is still off, no "sound:" line may appear. button11 brings the menu music
		// back, and button12 switches to Portuguese, saves version 0 and writes the _0 cards.
		Run.Do("click button11", "click button12", "wait 1");
		Assert.False(Run.Saw("sound:", from));
		Assert.True(Run.Saw("music: BgmMenus", from));
		Assert.True(Shows("container2/label1 \"Português\"") && Shows("container2/options [title_options_0]"));
		Assert.Equal(0, PlayerPrefs.GetInt("version"));
		Assert.True(File.Exists(Card("archery_0")));
		// button9 opens the credits and button8 closes them. Escape goes from the options to the
		// main menu, and from there quits the app.
		Run.Do("click button9");
		Assert.True(Shows("container3/label2 \"Créditos"));
		Run.Do("click button8");
		Assert.True(Shows("container2"));
		Run.Do("key Escape");
		Assert.True(Shows("container1"));
		Run.Do("key Escape");
		Assert.True(Run.Saw("app: quit"));
	}

	[Fact]
	public void PlayLoadsLevelSelectionAfterHalfASecondAndVideosLoadsTheGallery()
	{
		Menu();
		// Play waits before loading: scene 1 is still active at 0.4 s and scene 2 at 0.6 s.
		Run.Do("click button1", "wait 0.4");
		Assert.Equal(1, Engine.ActiveScene);
		Run.Do("wait 0.2");
		Assert.Equal(2, Engine.ActiveScene);
		Menu();
		Run.Do("click button3", "wait 0.1");
		Assert.Equal(4, Engine.ActiveScene);
	}

	[Fact]
	public void CollectionListsTheSavedPictogramsAndOpensAndClosesACard()
	{
		// Only the saved world 2 level 2 pictogram (archery, card_7) is named with a magnifier;
		// the other 22 cards show the placeholder text.
		Menu(("version", 1), ("World2Level2Pictogram", 1));
		Run.Do("click button7");
		Assert.True(Shows("8-card_7/iGUILabel \"Archery\"") && Shows("8-card_7/iGUIImage [lupa]"));
		Assert.Equal(22, Run.Screen().Count(l => l.EndsWith("\"???? ??????\"")));
		Run.Do("click 8-card_7/iGUIImage");
		Assert.True(Shows("container7/cardSport [archery_1]"));
		Run.Do("click button8");
		Assert.False(Shows("container4/container7"));
		// Reopening the collection shows the same 22 placeholders, so entries are not added twice.
		Run.Do("key Escape", "wait 0.3", "click button7");
		Assert.Equal(22, Run.Screen().Count(l => l.EndsWith("\"???? ??????\"")));
	}

	[Fact]
	public void ShareSendsTheOpenCardOrTheLogoAndNothingWithoutTheFile()
	{
		Menu(("version", 1), ("World1Level1Pictogram", 1));
		Run.Do("wait 1", "click button4", "wait 0.1");
		// With no card open, Share sends the logo text and its 68-byte image.
		Assert.True(Run.Saw("share: Come run with me and collect the sports cards! | My card | 68 bytes"));
		Run.Do("click button7", "click 1-card_0/iGUIImage", "click button4", "wait 0.1");
		Assert.True(Run.Saw("share: I collected the Swimming card! Come and play too. | My card"));
		int from = Engine.Lines.Count;
		// An empty card file logs "Image bytes array is null" and a missing one logs "Error load
		// image"; neither case may share.
		File.WriteAllBytes(Card("swimming_1"), new byte[0]);
		Run.Do("click button4", "wait 0.1");
		Assert.True(Run.Saw("Image bytes array is null", from));
		File.Delete(Card("swimming_1"));
		Run.Do("click button4", "wait 0.1");
		Assert.True(Run.Saw("Error load image", from));
		Assert.False(Run.Saw("share:", from));
	}

	[Fact]
	public void LeaderboardsAndAchievementsSignInBehindTheLoadingPopup()
	{
		// Sign-in results are queued: two failures, then a success.
		PlayGamesPlatform.SignInAnswers = new Queue<bool>(new[] { false, false, true });
		Run.Start(0);
		Run.Do("wait 4", "click button5");
		// The loading popup appears while signing in and closes after about a second; a failed
		// sign-in opens no leaderboard.
		Assert.True(Shows("LoadingGC(Clone)/root1/loadingIndicator1"));
		Run.Do("wait 1.1");
		Assert.False(Shows("LoadingGC(Clone)/root1/loadingIndicator1"));
		Assert.False(Run.Saw("leaderboard UI"));
		Run.Do("click button6", "wait 1.1");
		Assert.True(Run.Saw("achievements UI"));
		Assert.False(Shows("LoadingGC(Clone)/root1/loadingIndicator1"));
		int from = Engine.Lines.Count;
		Run.Do("click button5");
		Assert.True(Run.Saw("leaderboard UI", from));
	}

	[Fact]
	public void SocialLinksOpenInTheBrowserWithTheBackTitleOfTheLanguage()
	{
		Menu(("version", 0));
		Run.Do("click button14", "click button15", "click button18", "click button19");
		// With version 0, all four links carry the back title "Fechar".
		Assert.Equal(4, Run.Lines().Count(l => l.StartsWith("browser: https://") && l.EndsWith("back=Fechar")));
		Assert.True(Run.Saw("browser: https://www.facebook.com/gamemascot title=@GameMascot - Facebook"));
		// After the language switch in the options, the same link carries "Close".
		Run.Do("click button2", "click button12", "click button8", "click button19");
		Assert.True(Run.Saw("twitter.com/gamemascot title=@GameMascot - Twitter back=Close"));
	}
}
