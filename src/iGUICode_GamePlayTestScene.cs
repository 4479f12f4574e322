/*
 * Runs the in-level HUD built from iGUI widgets. Awake stores the component as a shared instance.
 * Start picks the language and localizes titles and tutorial text, then widget clicks are routed
 * to the mini-game bar, the pause toggle, the audio toggles, the card viewer and scene loads.
 * Coroutines time the screens: hudCount runs the start countdown after the last tutorial card and
 * then sends RUN to the player, while hudTryAgain and hudWinner reveal their result panels step by
 * step. The pause, music, sound and tutorial fields hold the state each toggle flips, and the
 * music and sound choices are written back to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using LanteNo;
using UnityEngine.SceneManagement;
using iGUI;

public class iGUICode_GamePlayTestScene : MonoBehaviour
{
	//Test Widgets
				[HideInInspector]
		public iGUIContainer container13;
				[HideInInspector]
		public iGUIPanel panel7;
				[HideInInspector]
		public iGUIContainer container12;
				[HideInInspector]
		public iGUIPanel panel6;
				[HideInInspector]
		public iGUIPanel panel5;
				[HideInInspector]
		public iGUIPanel panel4;
				[HideInInspector]
		public iGUIPanel panel3;
				[HideInInspector]
		public iGUIPanel panel2;
				[HideInInspector]
		public iGUIPanel panel1;
				[HideInInspector]
		public iGUISlidePanel slidePanel1;
				[HideInInspector]
		public iGUIFloatHorizontalSlider floatHorizontalSlider1;
				[HideInInspector]
		public iGUIProgressBar progressBar1;
				[HideInInspector]
		public iGUIImage tick6;
				[HideInInspector]
		public iGUIImage tick5;
				[HideInInspector]
		public iGUIImage tick4;
				[HideInInspector]
		public iGUIImage tick3;
				[HideInInspector]
		public iGUIImage tick2;
				[HideInInspector]
		public iGUIImage tick1;
			[HideInInspector]
public iGUIImage item6;
			[HideInInspector]
public iGUIImage item5;
			[HideInInspector]
public iGUIImage item4;
			[HideInInspector]
public iGUIImage item3;
			[HideInInspector]
public iGUIImage item2;
			[HideInInspector]
public iGUIImage item1;
				[HideInInspector]
		public iGUIContainer container11;
				[HideInInspector]
		public iGUIContainer container10;
				[HideInInspector]
		public iGUIContainer container9;
				[HideInInspector]
		public iGUIContainer container8;
				[HideInInspector]
		public iGUIContainer container7;
				[HideInInspector]
		public iGUIContainer container6;
				[HideInInspector]
		public iGUIContainer container5;
				[HideInInspector]
		public iGUIContainer container4;
				[HideInInspector]
		public iGUIContainer container3;
				[HideInInspector]
		public iGUIContainer container2;
				[HideInInspector]
		public iGUIContainer container1;
				[HideInInspector]
		public iGUIImage image27;
				[HideInInspector]
		public iGUIImage image26;
				[HideInInspector]
		public iGUIImage image25;
				[HideInInspector]
		public iGUIImage image24;
				[HideInInspector]
		public iGUIImage image23;
				[HideInInspector]
		public iGUIImage image22;
				[HideInInspector]
		public iGUIImage image21;
				[HideInInspector]
		public iGUIImage image20;
				[HideInInspector]
		public iGUIImage image19;
				[HideInInspector]
		public iGUIImage image18;
				[HideInInspector]
		public iGUIImage image17;
				[HideInInspector]
		public iGUIImage image16;
				[HideInInspector]
		public iGUIImage image15;
				[HideInInspector]
		public iGUIImage image14;
				[HideInInspector]
		public iGUIImage image13;
				[HideInInspector]
		public iGUIImage image12;
				[HideInInspector]
		public iGUIImage image11;
				[HideInInspector]
		public iGUIImage image10;
				[HideInInspector]
		public iGUIImage image9;
				[HideInInspector]
		public iGUIImage image8;
				[HideInInspector]
		public iGUIImage image7;
				[HideInInspector]
		public iGUIImage image6;
				[HideInInspector]
		public iGUIImage image5;
				[HideInInspector]
		public iGUIImage image4;
				[HideInInspector]
		public iGUIImage image3;
				[HideInInspector]
		public iGUIImage image2;
				[HideInInspector]
		public iGUIImage image1;
				[HideInInspector]
		public iGUIImage picto;
				[HideInInspector]
		public iGUILabel label5;
				[HideInInspector]
		public iGUILabel label4;
				[HideInInspector]
		public iGUILabel label3;
				[HideInInspector]
		public iGUILabel label2;
				[HideInInspector]
		public iGUILabel label1;
				[HideInInspector]
		public iGUIRoot root1;

		[HideInInspector]
		public int iconIndex;
		/// <summary>
		/// When true, the six item click handlers ignore input; it is public so other code can set
		/// it.
		/// </summary>
		[HideInInspector]
		public bool lockButton;
		/// <summary>
		/// When true, image2_Click does nothing, so the pause toggle cannot change state.
		/// </summary>
		[HideInInspector]
		public bool lockPause;
		/// <summary>
		/// 0 means running and 1 paused; image2_Click flips it and image7_Click resets it to 0,
		/// keeping it in step with the HUDManager pause calls.
		/// </summary>
		private int pause;
		/// <summary>
		/// 0 means music on and 1 off, as set by MusicVol; image10_Click reads it to request the
		/// opposite state.
		/// </summary>
		private int music;	
		/// <summary>
		/// 0 means sound on and 1 muted, as set by SfxVol; image11_Click reads it to request the
		/// opposite state.
		/// </summary>
		private int sound;
		/// <summary>
		/// Index of the tutorial card shown in slidePanel1; it starts at 0 and image19_Click
		/// advances it until it reaches 7.
		/// </summary>
		private int tutorial;
		/// <summary>
		/// 1 selects the English tutorial text, and any other value the Portuguese one; the number
		/// is also appended to resource and file names, such as title_paused_1.
		/// </summary>
		[HideInInspector]
		public int lang;
		/// <summary>
		/// Name of the collection card shown in the viewer and shared; together with lang it forms
		/// resource paths and the share file path.
		/// </summary>
		[HideInInspector]
		public string card;

		private string[] rightItems = new string[6];
	
//-----------Start Qua-----------
		[HeaderAttribute("Pictograms")]
		public RioNames[] pictogramsNames = new RioNames[23];
		public Texture2D[] pictograms  = new Texture2D[23];
	
//===========Mini Game===========
		[HeaderAttribute("Mini Game")]
		public Texture2D[] miniGameBarThumbs = new Texture2D[2];
		public Texture2D[] tickImages = new Texture2D[2];
		[HideInInspector]
		public GameObject[] newButtons = new GameObject[6];
		public GameObject[] newTicks = new GameObject[6];

//===========HUD===========
	[HeaderAttribute("HUD")]
	public float[] screenHud = new float[4];
	/// <summary>
	/// hudTryAgain reveals entries 0 and 1, and hudWinner reveals entries 2 and 3.
	/// </summary>
	public GameObject[] btnEffects = new GameObject[4];
	/// <summary>
	/// Entries 0 and 1 are the sound-on and sound-off icons set by SfxVol; entries 2 and 3 are the
	/// music-on and music-off icons set by MusicVol.
	/// </summary>
	public Texture2D[] buttons = new Texture2D[4];
	/// <summary>
	/// hudCount shows entries 2, 1 and 0 in that order, then entry 3 for the default language, or
	/// entry 4 when lang is 1.
	/// </summary>
	public Texture2D[] countdowns = new Texture2D[5];
	
//===========Cards===========
	[SerializeField][HeaderAttribute("Language Cards")]
	private GameObject[] cardsObjects = new GameObject[3];
	
//===========Tutorial===========
	[SerializeField][HeaderAttribute("Language Share & Tutorial")]
	private string[] tutorialTextPT = new string[7];
	[SerializeField]
	private string[] tutorialTextEN = new string[7];
	/// <summary>
	/// Language writes indices 0 to 6 of the selected text array into these labels, so this array
	/// and both text arrays need at least seven entries.
	/// </summary>
	[SerializeField]
	private GameObject[] tutorialObjs = new GameObject[7];

//===========Share===========
	public PictoShare[] share = new PictoShare[23];
	
//-----------End Qua-----------

//-----------Singleton-----------
	private static iGUICode_GamePlayTestScene instance;

	public iGUICode_GamePlayTestScene(){}
	/// <summary>
	/// Each Awake overwrites the shared instance, so getInstance returns null before any Awake has
	/// run and the last awakened component after that.
	/// </summary>
	void Awake()
	{
		instance = this;
	}


	public static iGUICode_GamePlayTestScene getInstance()
	{
		return instance;
	}
//-----------End Singleton-----------

//--------------------START INITAL FUNCTIONS--------------------
//---Initialization---
	void Start()
	{
		// On world 1 level 0 the image6 and picto widgets are hidden.
		if (PlayerStatus.GetCurrentWorld() == 1 && PlayerStatus.GetCurrentLevel() == 0)
		{
			image6.setEnabled (false);
			picto.setEnabled (false);
		}
		// A missing version key reads as 0, so lang is 1 only when the stored value is exactly 1.
		if(PlayerPrefs.GetInt("version") == 1)
		{
			lang = 1;
		}
		else
		{
			lang = 0;
		}

		// Language has to run after lang is set, because it builds resource paths from it.
		Language ();
		Layout ();

		// Reapplies the saved sound choice, which also sets the sound icon and rewrites the sfx
		// key; a missing key reads as 0 and leaves sound on.
		SfxVol(PlayerPrefs.GetInt("sfx"));
	}
	
//---------------------Functions-------------------------------------------------------
	void Update()
	{

	}

	/// <summary>
	/// Both money labels show the same amount.
	/// </summary>
	public void SetMoney(int money)
	{
		label1.label.text = "" + money;
		label2.label.text = "" + money;
	}

//========================================================
	//HUD using Mini Games
	public void item1_Click( iGUIImage caller){
		// Each item handler passes its zero-based slot, 0 to 5, to the mini-game bar unless
		// lockButton is set.
		if (!lockButton)
		{
			MinigameBar.getInstance().OnClickButton(0);
		}
    }

	public void item2_Click( iGUIImage caller){
		if (!lockButton)
		{
			MinigameBar.getInstance().OnClickButton(1);
		}
    }
	
	public void item3_Click( iGUIImage caller){
		if (!lockButton)
		{
			MinigameBar.getInstance().OnClickButton(2);
		}
    }
	
	public void item4_Click( iGUIImage caller){
		if (!lockButton)
		{
			MinigameBar.getInstance().OnClickButton(3);
		}
    }
	
	public void item5_Click( iGUIImage caller){
		if (!lockButton)
		{
			MinigameBar.getInstance().OnClickButton(4);
		}
    }
	
	public void item6_Click( iGUIImage caller){
		if (!lockButton)
		{
			MinigameBar.getInstance().OnClickButton(5);
		}
    }

	//Pause - Play
	public void image2_Click( iGUIImage caller)
	{
		if (!lockPause)
		{
			// Only the values 0 and 1 are handled; each case plays its sound, calls the HUD
			// manager and stores the opposite value.
			switch (pause)
			{
			case 0:
				SoundManager.PlaySfx("sfx_button_click");
				HUDManager.getInstance().Pause();
				pause = 1;
				break;
			case 1:
				SoundManager.PlaySfx("sfx_button_back");
				HUDManager.getInstance().Unpause();
				pause = 0;
				break;
			}
		}
    }

	//Over Pause's container(back)
	public void image7_Click( iGUIImage caller)
	{
		// Unpauses without checking lockPause or the current pause value, then marks the HUD as
		// running.
		SoundManager.PlaySfx("sfx_button_back");
		HUDManager.getInstance().Unpause();
		pause = 0;
	}

	//Sair 1 e 2
	public void image8_Click( iGUIImage caller)
	{
		SoundManager.PlaySfx("sfx_button_click");
		// Time.timeScale carries over between scenes, so it is reset to 1 before loading, so the
		// next scene does not start paused.
		Time.timeScale = 1f;
		SceneManager.LoadScene(2);
    }
	public void image9_Click( iGUIImage caller)
	{
		SoundManager.PlaySfx("sfx_button_click");
		Time.timeScale = 1f;
		SceneManager.LoadScene(3);
    }
	
	//Options
	public void image10_Click( iGUIImage caller)
	{
		SoundManager.PlaySfx("sfx_button_click");
		// When music is 0 (playing) this calls MusicVol(1) to stop it; when it is 1 it calls
		// MusicVol(0) to resume it.
		switch (music)
		{
		case 0:
			MusicVol(1);
			break;
		case 1:
			MusicVol(0);
			break;
		}
	}

	public void image11_Click( iGUIImage caller)
	{
		SoundManager.PlaySfx("sfx_button_click");
		// When sound is 0 this mutes through SfxVol(1); when it is 1 it unmutes through SfxVol(0).
		switch (sound)
		{
		case 0:
			SfxVol(1);
			break;
		case 1:
			SfxVol(0);
			break;
		}
	}

	//Next Level
	public void image14_Click( iGUIImage caller)
	{
		SoundManager.PlaySfx("sfx_button_click");
		LevelLoader.getInstance().LoadNextLevel();
	}

	//Next Card
	public void image19_Click( iGUIImage caller)
	{
		SoundManager.PlaySfx("sfx_button_navigation");
		// Example: with card 6 showing, tutorial becomes 7, so the tutorial container closes and
		// the countdown starts. Below 7 the panel moves on and tutorial is read back from
		// activePanel, so it matches the panel the widget reports.
		tutorial++;
		if (tutorial < 7)
		{
			slidePanel1.setActivePanel(tutorial);
			tutorial = slidePanel1.activePanel;
		}
		else
		{
			container2.setEnabled(false);
			StartCoroutine(hudCount());
		}
    }
	
	//Close Cards
	public void image23_Click(iGUIImage caller)
	{
		SoundManager.PlaySfx("sfx_button_click");
		// Shares the current card through ShareBtn; the viewer stays open.
		ShareBtn();
    }
	public void image22_Click( iGUIImage caller)
	{
		SoundManager.PlaySfx("sfx_button_back");
		container12.setEnabled(false);
    }

	//Open Cards
	public void image24_Click( iGUIImage caller)
	{
		SoundManager.PlaySfx("sfx_button_click");
		// The base image does not depend on language, but the sport and text images do; for
		// example, card name c with lang 1 loads Collections/Sport/c_1.
		image21.image = (Texture2D)Resources.Load("Collections/Base/" + card);
		cardsObjects[1].GetComponent<iGUIImage>().image = (Texture2D)Resources.Load("Collections/Sport/" + card + "_" + lang);
		cardsObjects[0].GetComponent<iGUIImage>().image = (Texture2D)Resources.Load("Collections/Texts/" + card + "_" + lang);
		container12.setEnabled(true);
	}

//========================================================
	//STATUS INTERFACE
	public System.Collections.IEnumerator hudCount()
	{
		// Waits 0.5, 1, 1, 1 and 0.5 seconds, so the RUN message goes out about 4 seconds after
		// the coroutine starts.
		container1.setEnabled(true);
		yield return new WaitForSeconds(0.5f);
		SoundManager.PlaySfx("sfx_level_start_countdown_1");
		image3.image = countdowns[2];
		image3.setEnabled(true);
		yield return new WaitForSeconds(1f);
		SoundManager.PlaySfx("sfx_level_start_countdown_2");
		image3.setEnabled(false);
		image3.image = countdowns[1];
		image3.setEnabled(true);
		yield return new WaitForSeconds(1f);
		SoundManager.PlaySfx("sfx_level_start_countdown_3");
		image3.setEnabled(false);
		image3.image = countdowns[0];
		image3.setEnabled(true);
		yield return new WaitForSeconds(1f);
		SoundManager.PlaySfx("sfx_level_start_countdown_start");
		image3.setEnabled(false);
		// Any lang other than 1 falls to the default case and shows countdowns[3].
		switch (lang)
		{
		default:
			image3.image = countdowns[3];
			break;
		case 1:
			image3.image = countdowns[4];
			break;
		}
		image3.setEnabled(true);
		yield return new WaitForSeconds(0.5f);
		image3.setEnabled(false);
		// The player controller receives RUN only after the last countdown image is hidden.
		MessageDispatcher.Instance().DispatchMessage(PlayerController.getInstance().ID, MessageType.RUN);
	}

	//Game Over + Try Again
	public IEnumerator hudTryAgain()
	{
		// Shows the try-again panel, then reveals the two button effects 0.3 seconds apart.
		container6.setEnabled(true);
		yield return new WaitForSeconds(0.3f);
		btnEffects[0].GetComponent<iGUIImage>().setEnabled(true);
		yield return new WaitForSeconds(0.3f);
		btnEffects[1].GetComponent<iGUIImage>().setEnabled(true);
		yield return new WaitForSeconds(0.3f);
	}


	//Winner + stats (Confetti, medalhas,moedas e recorde)
	public IEnumerator hudWinner()
	{
		int world = PlayerStatus.GetCurrentWorld();
		int level = PlayerStatus.GetCurrentLevel();
		
		// The first level (index 0) of worlds 1 to 3 and level index 5 of worlds 1 to 4 start a
		// cutscene and wait one second, without waiting for the cutscene coroutine to end; all
		// other levels set the cutscene scene to 3 instead.
		if((world == 1 && level == 0) || (world == 2 && level == 0) || (world == 3 && level == 0) || (world == 1 && level == 5) || (world == 2 && level == 5) || (world == 3 && level == 5) || (world == 4 && level == 5)  )
		{
			StartCoroutine(CutsceneManager.getInstance().LoadCutscene(world, level));
			yield return new WaitForSeconds(1f);
		}
		else
			CutsceneManager.getInstance ().scene = 3;
			
		// Special objects are persisted and the high score is checked here, before
		// PlayerRunStatus.Reset at the end clears the run data.
		PlayerRunStatus.PersistCollectedSpecialObjects();

		// This flag drives both the score report in CheckAchievements and the record title shown
		// below.
		bool highScore = PlayerStatus.SetHiScore(world, level, PlayerRunStatus.GetMoneyAmount());
		CheckAchievements (world, level, highScore);

		SoundManager.PlaySfx("sfx_screen_win_game");
		container7.setEnabled(true);
		yield return new WaitForSeconds(0.3f);
		btnEffects[2].GetComponent<iGUIImage>().setEnabled(true);
		yield return new WaitForSeconds(0.3f);
		btnEffects[3].GetComponent<iGUIImage>().setEnabled(true);
		yield return new WaitForSeconds(0.3f);
		// The last level of world 4 hides the next-level button; on every other level the button
		// is shown, followed by one more pause.
		if(world == 4 && level == 5)
		{
			image14.setEnabled(false);
		}
		else
		{
			image14.setEnabled(true);
			yield return new WaitForSeconds(0.3f);
		}
		container11.setEnabled(true);
		if (highScore)
		{
			image16.setEnabled(true);
		}
		yield return new WaitForSeconds(0.3f);
		// Each collected reward is revealed with its own sound and a 0.3 second pause; rewards
		// that were not collected are skipped without a pause.
		if (PlayerRunStatus.CollectedPictogram())
		{
			SoundManager.PlaySfx("sfx_win_game_coin_3");
			container8.setEnabled(true);
			yield return new WaitForSeconds(0.3f);
		}
		if (PlayerRunStatus.CollectedBronzeMedal())
		{
			SoundManager.PlaySfx("sfx_win_game_coin_1");
			image17.setEnabled(true);
			yield return new WaitForSeconds(0.3f);
		}
		if (PlayerRunStatus.CollectedGoldMedal())
		{
			SoundManager.PlaySfx("sfx_win_game_coin_2");
			image18.setEnabled(true);
			yield return new WaitForSeconds(0.3f);
		}
		// Reset runs last, after every reward check has read the run state.
		PlayerRunStatus.Reset();
	}

	/// <summary>
	/// Reports platform achievements from totals summed over all worlds, so a collection
	/// achievement is reported again on each later win while its threshold holds.
	/// </summary>
	private void CheckAchievements(int currentWorld, int currentLevel, bool highScore)
	{
		if(highScore)
		{
			Singleton<SocialPlatformManager>.Instance.UpdateScore(PlayerRunStatus.GetMoneyAmount());
		}

		// primeira medalha de ouro
		if (currentLevel == 5)
		{
			switch (currentWorld)
			{
			case 1:
				Singleton<SocialPlatformManager>.Instance.ReportAchievementCompleted("ACHIEVEMENT_ID_FIRST_GOLD_MEDAL_1");
				break;
			case 2:
				Singleton<SocialPlatformManager>.Instance.ReportAchievementCompleted("ACHIEVEMENT_ID_FIRST_GOLD_MEDAL_2");
				break;
			case 3:
				Singleton<SocialPlatformManager>.Instance.ReportAchievementCompleted("ACHIEVEMENT_ID_FIRST_GOLD_MEDAL_3");
				break;
			case 4:
				Singleton<SocialPlatformManager>.Instance.ReportAchievementCompleted("ACHIEVEMENT_ID_FIRST_GOLD_MEDAL_4");
				break;
			}
		}

		int totalPictograms = 0;
		for (int i = 1; i <= PlayerStatus.NUMBER_OF_WORLDS; i++)
		{
			totalPictograms += PlayerStatus.GetTotalPictogramsPerWorld (i);
		}

		// coleccionador novato
		if (totalPictograms >= 1 && totalPictograms < 23)
		{
			Singleton<SocialPlatformManager>.Instance.ReportAchievementCompleted("ACHIEVEMENT_ID_FIRST_PICTOGRAM");
		}
		// coleccionador cartas
		else if (totalPictograms >= 23)
		{
			Singleton<SocialPlatformManager>.Instance.ReportAchievementCompleted("ACHIEVEMENT_ID_ALL_PICTOGRAMS");
		}

		int totalMedals = 0;
		for (int i = 1; i <= PlayerStatus.NUMBER_OF_WORLDS; i++)
		{
			totalMedals += PlayerStatus.GetTotalMedalsPerWorld (i);
		}

		// Medal totals from 1 to 9 report the first medal, 10 to 47 report the per-10 achievement,
		// and 48 or more report all medals.
		if (totalMedals >= 1 && totalMedals < 10)
		{
			Singleton<SocialPlatformManager>.Instance.ReportAchievementCompleted("ACHIEVEMENT_ID_FIRST_MEDAL");
		}
		else if (totalMedals >= 10 && totalMedals < 48)
		{
			Singleton<SocialPlatformManager>.Instance.ReportAchievementCompleted("ACHIEVEMENT_ID_MEDALS_PER_10");
		}
		else if (totalMedals >= 48)
		{
			Singleton<SocialPlatformManager>.Instance.ReportAchievementCompleted("ACHIEVEMENT_ID_ALL_MEDALS");
		}

		// Money of 170 or more in this run reports the score achievement, whether or not it is a
		// new high score.
		if(PlayerRunStatus.GetMoneyAmount() >= 170)
		{
			Singleton<SocialPlatformManager>.Instance.ReportAchievementCompleted("ACHIEVEMENT_ID_HIGH_SCORE_170");
		}
	}


//========================================================
	//START FUNCTIONS
	private void Language()
	{
		//---Vars
		int j, k;
		//---Titles Language
		image12.image = (Texture2D)Resources.Load("Texts/Titles/title_paused_" + lang);
		// Like the paused title above, each title texture name ends in the lang number; for
		// example, lang 1 loads title_tryagain_1.
		image13.image = (Texture2D)Resources.Load("Texts/Titles/title_tryagain_" +  lang);
		image15.image = (Texture2D)Resources.Load("Texts/Titles/title_winner_" + lang);
		image16.image = (Texture2D)Resources.Load("Texts/Titles/title_record_" + lang);
		image25.image = (Texture2D)Resources.Load("Texts/Titles/howtoplay_" + lang);
		//---Language
		switch (lang)
		{
		// Any lang other than 1 uses the Portuguese texts.
		default:
			for (k = 0; k < 7; k++)
			{
				tutorialObjs[k].GetComponent<iGUILabel>().label.text = tutorialTextPT[k];
			}
			break;
		case 1:
			for (j = 0; j < 7; j++)
			{
				tutorialObjs[j].GetComponent<iGUILabel>().label.text = tutorialTextEN[j];
			}
			break;
		}
	}


	public void MusicVol(int opt)
	{
		// Any opt other than 1 resumes the current world's music and shows the music-on icon; 1
		// stops the music. Either way the resulting state is saved under the music key.
		switch (opt)
		{
		default:
			SoundManager.PlayMusic(LevelLoader.CurrentInstance.CurrentWorld);
			image10.image = buttons[2];
			music = 0;
			break;
		case 1:
			SoundManager.StopMusic();
			image10.image = buttons[3];
			music = 1;
			break;
		}

		PlayerPrefs.SetInt("music", music);
	}

//----------------------------------------------------
	private void SfxVol(int opt)
	{
		// Any opt other than 1 unmutes and shows the sound-on icon; 1 mutes. The result is saved
		// under the sfx key, which Start reads back.
		switch (opt)
		{
		default:
			AudioController.MuteSound (false);
			image11.image = buttons[0];
			sound = 0;
			break;
		case 1:
			AudioController.MuteSound (true);
			image11.image = buttons[1];
			sound = 1;
			break;
		}

		PlayerPrefs.SetInt("sfx", sound);
	}
	
//---------------------------------------------------
	private void ShareBtn()
	{
		// The share image is read from persistent storage under Cards, named by card and lang, for
		// example c_0.png.
		string imagePath = Application.persistentDataPath + "/Cards/" + card + "_" + lang + ".png";
		string logo = Application.persistentDataPath + "/Cards/logo_" + lang + ".png";

		string shareText = string.Empty;
		
		int index = 0;
		// All 23 share entries are scanned for the current level's pictogram. The last match wins,
		// and index stays 0 when nothing matches, so entry 0's text is used.
		for(int i = 0; i < 23; i++)
		{
			if(share[i].pictoId == PlayerStatus.GetPictogramPerLevel(PlayerStatus.GetCurrentWorld(), PlayerStatus.GetCurrentLevel()))
			{
				index = i;
			}
		}
		switch (lang)
		{
		default:
			shareText = share[index].pictoPT;
			break;
		case 1:
			shareText = share[index].pictoEN;
			break;
		}

		shareFiles.getInstance().shareImage(imagePath, shareText, string.Empty);
	}

	/// <summary>
	/// Reads the image at imagePath through WWW and passes its bytes, length, text and subject to
	/// the native share view; it logs and stops when loading fails or returns no bytes.
	/// </summary>
	IEnumerator loadFromFile(string imagePath, string text, string subject)
	{
		uint imgLength = 0;

		WWW www = new WWW (imagePath);
		
		yield return www;

		if (www.error == null)
		{
			imgLength = (uint)www.bytes.Length;

			if (imgLength == 0)
			{
				Debug.Log ("Image bytes array is null");
				yield break;
			}

			IndieYP.ActivityView.Share (text, subject, www.bytes, imgLength, null);
		}
		else
		{
			
			Debug.Log("Error load image : " + www.error);
		}
	}

//========================LAYOUTS============================================================
	#region Private methods

	private void Layout()
		{

		float screenRatio = Screen.width/Screen.height;
		// Shows the world and the one-based level number; for example, world 2 with level index 3
		// appears as "2 - 4".
		label5.label.text = "" + PlayerStatus.GetCurrentWorld() + " - " + (PlayerStatus.GetCurrentLevel()+1);

		// On screens wider than 1280 pixels the slider thumb size is scaled from screenHud entries
		// 2 and 3 by screenRatio.
		if(Screen.width > 1280)
		{
			floatHorizontalSlider1.thumbStyle.fixedWidth	= screenRatio * screenHud[2];
			floatHorizontalSlider1.thumbStyle.fixedHeight	= screenRatio * screenHud[3];
		}
	}
	
	#endregion

}
