/*
 * Drives the level-selection screen, which has two panels: container1 lists the four worlds and
 * container2 lists the levels of the chosen world. Start picks the language from PlayerPrefs,
 * fills titles and score captions, unlocks worlds from saved progress and applies the music and
 * sound settings. A world button goes through levelOpen, which records the world in PlayerStatus,
 * swaps panels and rebuilds the level slots through reset and levelLock. A level button goes
 * through levelLoad, which reads that same current world back to choose between an intro cutscene
 * and the gameplay scene. Escape and the back image leave the level panel first, then return to
 * the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class iGUICode_LevelSelection : MonoBehaviour
{
    [HideInInspector]
    public iGUI.iGUIContainer container7;
    [HideInInspector]
    public iGUI.iGUIButton button10;
    [HideInInspector]
    public iGUI.iGUIButton button9;
    [HideInInspector]
    public iGUI.iGUIButton button8;
    [HideInInspector]
    public iGUI.iGUIButton button7;
    [HideInInspector]
    public iGUI.iGUIButton button6;
    [HideInInspector]
    public iGUI.iGUIButton button5;
    [HideInInspector]
    public iGUI.iGUIContainer container6;
    [HideInInspector]
    public iGUI.iGUIContainer container5;
    [HideInInspector]
    public iGUI.iGUIContainer container4;
    [HideInInspector]
    public iGUI.iGUIContainer container3;
    [HideInInspector]
    public iGUI.iGUIContainer container2;
    [HideInInspector]
    public iGUI.iGUIContainer container1;
    [HideInInspector]
    public iGUI.iGUIImage picto6;
    [HideInInspector]
    public iGUI.iGUIImage picto5;
    [HideInInspector]
    public iGUI.iGUIImage picto4;
    [HideInInspector]
    public iGUI.iGUIImage picto3;
    [HideInInspector]
    public iGUI.iGUIImage picto2;
    [HideInInspector]
    public iGUI.iGUIImage picto1;
    [HideInInspector]
    public iGUI.iGUIImage gold6;
    [HideInInspector]
    public iGUI.iGUIImage gold5;
    [HideInInspector]
    public iGUI.iGUIImage gold4;
    [HideInInspector]
    public iGUI.iGUIImage gold3;
    [HideInInspector]
    public iGUI.iGUIImage gold2;
    [HideInInspector]
    public iGUI.iGUIImage gold1;
    [HideInInspector]
    public iGUI.iGUIImage bronze6;
    [HideInInspector]
    public iGUI.iGUIImage bronze5;
    [HideInInspector]
    public iGUI.iGUIImage bronze4;
    [HideInInspector]
    public iGUI.iGUIImage bronze3;
    [HideInInspector]
    public iGUI.iGUIImage bronze2;
    [HideInInspector]
    public iGUI.iGUIImage bronze1;
    [HideInInspector]
    public iGUI.iGUIImage lockLevel6;
    [HideInInspector]
    public iGUI.iGUIImage lockLevel5;
    [HideInInspector]
    public iGUI.iGUIImage lockLevel4;
    [HideInInspector]
    public iGUI.iGUIImage lockLevel3;
    [HideInInspector]
    public iGUI.iGUIImage lockLevel2;
    [HideInInspector]
    public iGUI.iGUIImage lockLevel1;
    [HideInInspector]
    public iGUI.iGUIContainer level6;
    [HideInInspector]
    public iGUI.iGUIContainer level5;
    [HideInInspector]
    public iGUI.iGUIContainer level4;
    [HideInInspector]
    public iGUI.iGUIContainer level3;
    [HideInInspector]
    public iGUI.iGUIContainer level2;
    [HideInInspector]
    public iGUI.iGUIContainer level1;
    [HideInInspector]
    public iGUI.iGUILabel label17;
    [HideInInspector]
    public iGUI.iGUILabel label16;
    [HideInInspector]
    public iGUI.iGUILabel label15;
    [HideInInspector]
    public iGUI.iGUILabel label14;
    [HideInInspector]
    public iGUI.iGUILabel label13;
    [HideInInspector]
    public iGUI.iGUILabel label12;
    [HideInInspector]
    public iGUI.iGUILabel label11;
    [HideInInspector]
    public iGUI.iGUILabel label10;
    [HideInInspector]
    public iGUI.iGUILabel label9;
    [HideInInspector]
    public iGUI.iGUILabel label8;
    [HideInInspector]
    public iGUI.iGUILabel label7;
    [HideInInspector]
    public iGUI.iGUILabel label6;
    [HideInInspector]
    public iGUI.iGUILabel label5;
    [HideInInspector]
    public iGUI.iGUILabel label4;
    [HideInInspector]
    public iGUI.iGUILabel label3;
    [HideInInspector]
    public iGUI.iGUILabel label2;
    [HideInInspector]
    public iGUI.iGUILabel label1;
    [HideInInspector]
    public iGUI.iGUIButton button4;
    [HideInInspector]
    public iGUI.iGUIButton button3;
    [HideInInspector]
    public iGUI.iGUIButton button2;
    [HideInInspector]
    public iGUI.iGUIButton button1;
    [HideInInspector]
    public iGUI.iGUIImage lock3;
    [HideInInspector]
    public iGUI.iGUIImage lock2;
    [HideInInspector]
    public iGUI.iGUIImage lock1;
    [HideInInspector]
    public iGUI.iGUIImage fade;
    [HideInInspector]
    public iGUI.iGUIImage image7;
    [HideInInspector]
    public iGUI.iGUIImage image6;
    [HideInInspector]
    public iGUI.iGUIImage image5;
    [HideInInspector]
    public iGUI.iGUIImage image4;
    [HideInInspector]
    public iGUI.iGUIImage image3;
    [HideInInspector]
    public iGUI.iGUIImage image2;
    [HideInInspector]
    public iGUI.iGUIImage image1;
    [HideInInspector]
    public iGUI.iGUIRoot root1;

    /* Variables */

    // Collectables

    [Header("Collectables")]
    public Texture2D[] medals = new Texture2D[2]; // Bronze / Gold
    /// <summary>
    /// The per-level arrays are indexed by level position, 0 to 5, and are used in step with each
    /// other; reset and levelLock index them up to PlayerStatus.NUMBER_OF_LEVELS_PER_WORLD, so each
    /// must hold at least that many entries.
    /// </summary>
    public GameObject[] level = new GameObject[6]; // Levels
    public GameObject[] lockLevel = new GameObject[6]; // Locks in the Levels
    public GameObject[] bronzeButtons = new GameObject[6]; // Bronze Medals in the Levels
    public GameObject[] goldButtons = new GameObject[6]; // Gold Medals in the Levels
    public GameObject[] pictoButtons = new GameObject[6]; // Pictograms in the Levels

    // Slots

    [Header("Slots")]
    public Texture2D[] slotChar = new Texture2D[4]; // Character
    /// <summary>
    /// worldLock uses entries 0 to 3 as the unlocked pictures for the Forest, City and Rio slots
    /// and image6.
    /// </summary>
    public Texture2D[] fullChar = new Texture2D[4]; // Character (Full Colors)

    // Titles

    [Header("Titles")]
    public Texture2D[] worldPT = new Texture2D[4]; // PT
    public Texture2D[] worldEN = new Texture2D[4]; // EN

    // Language

    [Header("Language")]
    public string[] othersEN = new string[2]; // Others EN
    public string[] othersPT = new string[2]; // Others PT

    /// <summary>
    /// Both arrays are indexed by world position 0 to 3; Language fills worldScores up to
    /// PlayerStatus.NUMBER_OF_WORLDS and sets the four worldTitles directly.
    /// </summary>
    public GameObject[] worldTitles = new GameObject[4];
    public GameObject[] worldScores = new GameObject[4];

    /* Layout Stuff */

    [SerializeField]
    [Header("Layout")]
    private iGUI.iGUIContainer[] worlds = new iGUI.iGUIContainer[4];
    [SerializeField]
    private iGUI.iGUIContainer[] levels = new iGUI.iGUIContainer[6];

    // Singleton or Cube
    private int lang;
    /// <summary>
    /// Set in Awake, so getInstance returns null until an instance has woken, and the most recently
    /// woken instance afterwards.
    /// </summary>
    private static iGUICode_LevelSelection instance;

    private void Awake()
    {
        instance = this;
    }

    public static iGUICode_LevelSelection getInstance()
    {
        return instance;
    }

    /// <summary>
    /// A stored "version" of 1 gives lang 1, which selects the EN arrays and the "_1" title
    /// textures; any other value, including an unset key read as 0, gives lang 0 and the PT assets.
    /// </summary>
    private void Start()
	{
        if (PlayerPrefs.GetInt("version") == 1)
        {
            lang = 1;
        }
        else
        {
            lang = 0;
        }

        // Language and worldLock only write textures and label text, so their order among
        // themselves does not matter, but lang must be set first.
        Language();
        Layout();
        worldLock();

        // A stored value of 1 stops the music or mutes effects; any other value, unset included,
        // plays music and unmutes.
        MusicVol(PlayerPrefs.GetInt("music"));
        SfxVol(PlayerPrefs.GetInt("sfx"));
	}

    private void Update()
    {
        // The same back logic as image2_Click, bound to the Escape key.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AudioController.Play("sfx_button_back");

            // With the world panel showing, back leaves the scene: MainMenu is set to 1 in
            // PlayerPrefs and build index 1 is loaded; with the level panel showing, back only
            // swaps panels.
            if (container1.enabled)
            {
                PlayerPrefs.SetInt("MainMenu", 1);
                SceneManager.LoadScene(1);
            }
            else if (container2.enabled)
            {
                container2.setEnabled(false);
                container1.setEnabled(true);
            }
        }
    }

    /// <summary>
    /// Handler for the on-screen back image; it plays the back sound, then leaves to the main menu
    /// from the world panel or swaps back from the level panel.
    /// </summary>
    public void image2_Click(iGUI.iGUIImage caller)
    {
        AudioController.Play("sfx_button_back");

        if (container1.enabled)
        {
            PlayerPrefs.SetInt("MainMenu", 1);
            SceneManager.LoadScene(1);
        }
        else if (container2.enabled)
        {
            container2.setEnabled(false);
            container1.setEnabled(true);
        }
    }

    /* ------ Worlds -------- */

    // Beach
    public void button1_Click(iGUI.iGUIButton caller)
    {
        levelOpen(0);
    }

    // Forest
    public void button2_Click(iGUI.iGUIButton caller)
    {
        // lock1, lock2 and lock3 are hidden by worldLock once the matching world is unlocked, so
        // the lock image's enabled flag doubles as the locked state for these buttons; Beach has
        // no lock check.
        if (!lock1.enabled)
        {
            levelOpen(1);
        }
        else
        {
            AudioController.Play("sfx_button_locked");
        }
    }

    // City
    public void button3_Click(iGUI.iGUIButton caller)
    {
        if (!lock2.enabled)
        {
            levelOpen(2);
        }
        else
        {
            AudioController.Play("sfx_button_locked");
        }
    }

    // Copacabana
    public void button4_Click(iGUI.iGUIButton caller)
    {
        if (!lock3.enabled)
        {
            levelOpen(3);
        }
        else
        {
            AudioController.Play("sfx_button_locked");
        }
    }

    /* ------ Levels -------- */

    // Level 1
    public void button5_Click(iGUI.iGUIButton caller)
    {
        if (!lockLevel1.enabled)
        {
            levelLoad(0);
        }
        else
        {
            AudioController.Play("sfx_button_locked");
        }
    }

    // Level 2
    public void button6_Click(iGUI.iGUIButton caller)
    {
        if (!lockLevel2.enabled)
        {
            levelLoad(1);
        }
        else
        {
            AudioController.Play("sfx_button_locked");
        }
    }

    // Level 3
    public void button7_Click(iGUI.iGUIButton caller)
    {
        if (!lockLevel3.enabled)
        {
            levelLoad(2);
        }
        else
        {
            AudioController.Play("sfx_button_locked");
        }
    }

    // Level 4
    public void button8_Click(iGUI.iGUIButton caller)
    {
        if (!lockLevel4.enabled)
        {
            levelLoad(3);
        }
        else
        {
            AudioController.Play("sfx_button_locked");
        }
    }

    // Level 5
    public void button9_Click(iGUI.iGUIButton caller)
    {
        if (!lockLevel5.enabled)
        {
            levelLoad(4);
        }
        else
        {
            AudioController.Play("sfx_button_locked");
        }
    }

    // Level 6
    public void button10_Click(iGUI.iGUIButton caller)
    {
        if (!lockLevel6.enabled)
        {
            levelLoad(5);
        }
        else
        {
            AudioController.Play("sfx_button_locked");
        }
    }

    /* ------- Functions ------- */

    private void worldLock()
    {
        // Beach
        label3.label.text = PlayerStatus.GetTotalScorePerWorld(1).ToString();
        // The Beach totals are filled in unconditionally, with a fixed denominator of 17 special
        // collectables against 18 for the other worlds.
        label4.label.text = PlayerStatus.GetTotalSpecialCollectablesPerWorld(1).ToString() + "/17";

        // For each x, asks whether level index 5 of world x is finished. Example: if level 5 of
        // world 1 is finished, x is 1 and the Forest panel, labels and picture are unlocked. World
        // 0 has no branch, and x == 4 only swaps in the final picture.
        for (int x = 0; x < 5; x++)
        {
            if (PlayerStatus.IsLevelFinished(x, 5))
            {
                // Each branch unlocks the world after x: it shows that world's container, hides
                // its lock image so button2 to button4 accept clicks, and writes that world's
                // score and collectable totals.
                if (x == (1))
                {
                    // Forest
                    container4.setEnabled(true);
                    lock1.setEnabled(false);
                    label8.label.text = PlayerStatus.GetTotalScorePerWorld(2).ToString();
                    label9.label.text = PlayerStatus.GetTotalSpecialCollectablesPerWorld(2).ToString() + "/18";
                    // Picture
                    image3.image = fullChar[0];
                }
                else if (x == (2))
                {
                    // City
                    container5.setEnabled(true);
                    lock2.setEnabled(false);
                    label12.label.text = PlayerStatus.GetTotalScorePerWorld(3).ToString();
                    label13.label.text = PlayerStatus.GetTotalSpecialCollectablesPerWorld(3).ToString() + "/18";
                    // Picture
                    image4.image = fullChar[1];
                }
                else if (x == (3))
                {
                    // Rio
                    container6.setEnabled(true);
                    lock3.setEnabled(false);
                    label16.label.text = PlayerStatus.GetTotalScorePerWorld(4).ToString();
                    label17.label.text = PlayerStatus.GetTotalSpecialCollectablesPerWorld(4).ToString() + "/18";
                    // Picture
                    image5.image = fullChar[2];
                }
                else if (x == (4))
                {
                    // No container or lock is tied to x == 4, so finishing world 4 only changes
                    // image6 to its full-colour picture.
                    image6.image = fullChar[3];
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the level slots for a 0-based world index after reset has greyed them all out.
    /// world is first turned into the 1-based number PlayerStatus expects, so button index 0
    /// queries world 1. Level 0 is always unlocked; every later level unlocks only when the level
    /// before it is finished, and unlocked levels then show their collected medals and pictogram.
    /// </summary>
    private void levelLock(int world)
    {
        // Reset
        reset();

        // Value
        world += 1;

        // Levels
        for (int x = 0; x < PlayerStatus.NUMBER_OF_LEVELS_PER_WORLD; x++)
        {
            // Value
            int beforeLevel = x - 1;
            string picto = "";

            // Level
            if (beforeLevel == -1)
            {
                // beforeLevel is x - 1, so level 0 would ask about level -1; it is clamped to 0,
                // but the unlock check below also requires x >= 1, so level 0 relies on its own
                // branch instead.
                beforeLevel = 0;
            }

            // Nothing
            if (world != 1)
            {
                // These lines move only the first level's pictogram and medal widgets and repeat
                // on every pass. Outside world 1 the pictogram slot is shown and the medals use
                // the left-hand positions; in world 1 the pictogram is hidden and the medals shift
                // right.
                picto1.setEnabled(true);
                bronze1.setPosition(new Vector2(0.115f, 0.891f));
                gold1.setPosition(new Vector2(0.495f, 0.891f));

                // Pictogram
                picto = PlayerStatus.GetPictogramPerLevel(world, x).ToString().Replace("_", string.Empty).ToLower();
            }
            else
            {
                picto1.setEnabled(false);
                bronze1.setPosition(new Vector2(0.275f, 0.891f));
                gold1.setPosition(new Vector2(0.649f, 0.891f));

                // World 1 level 0 gets no pictogram name and keeps the empty string, matching its
                // hidden pictogram slot.
                if (x != 0)
                {
                    // Pictogram
                    picto = PlayerStatus.GetPictogramPerLevel(world, x).ToString().Replace("_", string.Empty).ToLower();
                }
            }

            // First Level
            if (x == 0)
            {
                // Level 0 is shown unconditionally, so every world offers its first level once
                // opened.
                level[x].GetComponent<iGUI.iGUIContainer>().setEnabled(true);
                lockLevel[x].GetComponent<iGUI.iGUIImage>().setEnabled(false);

                if (PlayerStatus.GetCollectedBronzeMedal(world, x))
                {
                    bronzeButtons[x].GetComponent<iGUI.iGUIImage>().image = medals[0];
                }

                if (PlayerStatus.GetCollectedGoldMedal(world, x))
                {
                    goldButtons[x].GetComponent<iGUI.iGUIImage>().image = medals[1];
                }

                if (PlayerStatus.GetCollectedPictogram(world, x))
                {
                    // A collected pictogram enlarges the slot from reset's 0.23 x 0.20 to 0.27 x
                    // 0.25 before the texture is swapped in.
                    pictoButtons[x].GetComponent<iGUI.iGUIImage>().setPositionAndSize(new Rect(0.884f, 0.891f, 0.27f, 0.25f));
                    pictoButtons[x].GetComponent<iGUI.iGUIImage>().image = (Texture2D)Resources.Load("Collections/Pictos/" + picto);
                }
            }

            // Check Level is Finished
            if ((PlayerStatus.IsLevelFinished(world, beforeLevel)) && (x >= 1))
            {
                // Unlocks level x only when level x - 1 of this world is finished; a level whose
                // predecessor is unfinished keeps the locked state from reset.
                level[x].GetComponent<iGUI.iGUIContainer>().setEnabled(true);
                lockLevel[x].GetComponent<iGUI.iGUIImage>().setEnabled(false);

                if (PlayerStatus.GetCollectedBronzeMedal(world, x))
                {
                    bronzeButtons[x].GetComponent<iGUI.iGUIImage>().image = medals[0];
                }

                if (PlayerStatus.GetCollectedGoldMedal(world, x))
                {
                    goldButtons[x].GetComponent<iGUI.iGUIImage>().image = medals[1];
                }

                if (PlayerStatus.GetCollectedPictogram(world, x))
                {
                    pictoButtons[x].GetComponent<iGUI.iGUIImage>().setPositionAndSize(new Rect(0.884f, 0.891f, 0.27f, 0.25f));

                    pictoButtons[x].GetComponent<iGUI.iGUIImage>().image = (Texture2D)Resources.Load("Collections/Pictos/" + picto);
                }
            }
        }
    }

    /// <summary>
    /// Shared by the four world buttons with a 0-based index. It swaps to the level panel, shows
    /// the title texture for the current language and records world + 1 as the current world.
    /// levelLoad later reads that value back, so it must be set here before any level button is
    /// used.
    /// </summary>
    private void levelOpen(int world)
    {
        AudioController.Play("sfx_button_click");

        // Container
        container1.setEnabled(false);
        container2.setEnabled(true);

        // Language
        if (lang == (1))
        {
            image7.image = worldEN[world];
        }
        else
        {
            image7.image = worldPT[world];
        }

        // World
        switch (world)
        {
            // Maps index 0 to 3 onto world 1 to 4; any other index leaves the current world
            // unchanged.
            case 0:
                PlayerStatus.SetCurrentWorld(1);
                break;
            case 1:
                PlayerStatus.SetCurrentWorld(2);
                break;
            case 2:
                PlayerStatus.SetCurrentWorld(3);
                break;
            case 3:
                PlayerStatus.SetCurrentWorld(4);
                break;
        }

        // Level Locked
        levelLock(world);
    }

    /// <summary>
    /// level is the 0-based slot index from the level buttons, stored as the current level before
    /// any scene is loaded.
    /// </summary>
    private void levelLoad(int level)
    {
        // This is the 1-based world that levelOpen stored, not the button index.
        int world = PlayerStatus.GetCurrentWorld();

        // Load Level
        PlayerStatus.SetCurrentLevel(level);

        // Only the first level of worlds 1 to 3 plays an intro; level 0 of world 4 and every other
        // level go straight to gameplay.
        if ((world == 1 && level == 0) || (world == 2 && level == 0) || (world == 3 && level == 0))
        {
            StartCoroutine(LoadCutscene(level));
        }
        else
        {
            // The gameplay scene is loaded by name, while the cutscene path and the menu load
            // scenes by build index.
            SceneManager.LoadScene("GamePlayTestScene");
        }
    }

    /// <summary>
    /// Stops the music and shows the fade image, waits half a second, then plays the world's intro
    /// movie full screen with hidden controls and black borders before loading build index 3.
    /// </summary>
    IEnumerator LoadCutscene(int level)
    {
        // Sound
        SoundManager.StopMusic();

        // Fade
        fade.setEnabled(true);

        // The pause gives the fade image time to show before the movie starts.
        yield return new WaitForSeconds(0.5f);

        // Variable
        string pathCheck;

        // Check
        if (PlayerStatus.GetCurrentWorld() == 1 && level == 0)
        {
            // Each branch repeats the check levelLoad already made, so with the current world
            // unchanged exactly one movie plays; if none matched, scene 3 would load without a
            // movie.
            pathCheck = "Cutscenes/mundo1_intro.mp4";
            Handheld.PlayFullScreenMovie(pathCheck, Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFit);
        }
        else if (PlayerStatus.GetCurrentWorld() == 2 && level == 0)
        {
            pathCheck = "Cutscenes/fase07_intro.mp4";
            Handheld.PlayFullScreenMovie(pathCheck, Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFit);
        }
        else if (PlayerStatus.GetCurrentWorld() == 3 && level == 0)
        {
            pathCheck = "Cutscenes/fase13_intro.mp4";
            Handheld.PlayFullScreenMovie(pathCheck, Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFit);
        }

        // Handheld.PlayFullScreenMovie pauses the player while the movie runs, so this load
        // happens after playback ends.
        SceneManager.LoadScene(3);
    }

    /// <summary>
    /// Puts every level slot into its locked default: container hidden, lock shown, empty medal and
    /// pictogram slot textures and the small pictogram size; levelLock then reopens levels from
    /// this state.
    /// </summary>
    private void reset()
    {
        for (int x = 0; x < PlayerStatus.NUMBER_OF_LEVELS_PER_WORLD; x++)
        {
            // Containers
            level[x].GetComponent<iGUI.iGUIContainer>().setEnabled(false);
            lockLevel[x].GetComponent<iGUI.iGUIImage>().setEnabled(true);
            // Medals
            bronzeButtons[x].GetComponent<iGUI.iGUIImage>().image = (Texture2D)Resources.Load("Collections/Interface/slot_medal");
            goldButtons[x].GetComponent<iGUI.iGUIImage>().image = (Texture2D)Resources.Load("Collections/Interface/slot_medal");
            // Picto
            pictoButtons[x].GetComponent<iGUI.iGUIImage>().image = (Texture2D)Resources.Load("Collections/Interface/slot_picto");
            // This smaller size is the baseline that levelLock enlarges for collected pictograms.
            pictoButtons[x].GetComponent<iGUI.iGUIImage>().setPositionAndSize(new Rect(0.884f, 0.891f, 0.23f, 0.20f));
        }
    }

    /// <summary>
    /// Sets the score caption of every world from entry 0 of the EN or PT strings and loads each
    /// world title texture with lang appended, for example "Texts/Levels/title_city_0" for lang 0.
    /// </summary>
    private void Language()
    {
        // Language
        switch (lang)
        {
            // lang 1 selects English; every other value falls to the Portuguese default.
            case 1:
                // Score
                for (int x = 0; x < PlayerStatus.NUMBER_OF_WORLDS; x++)
                {
                    worldScores[x].GetComponent<iGUI.iGUILabel>().label.text = othersEN[0];
                }
                break;
            default:
                // Score
                for (int x = 0; x < PlayerStatus.NUMBER_OF_WORLDS; x++)
                {
                    worldScores[x].GetComponent<iGUI.iGUILabel>().label.text = othersPT[0];
                }
                break;
        }

        // Titles
        worldTitles[0].GetComponent<iGUI.iGUIImage>().image = (Texture2D)Resources.Load("Texts/Levels/title_beach_" + lang);
        worldTitles[1].GetComponent<iGUI.iGUIImage>().image = (Texture2D)Resources.Load("Texts/Levels/title_forest_" + lang);
        worldTitles[2].GetComponent<iGUI.iGUIImage>().image = (Texture2D)Resources.Load("Texts/Levels/title_city_" + lang);
        worldTitles[3].GetComponent<iGUI.iGUIImage>().image = (Texture2D)Resources.Load("Texts/Levels/title_rio_" + lang);
    }

    /// <summary>
    /// A value of 1 stops the music; any other value plays music track 5.
    /// </summary>
    public void MusicVol(int opt)
    {
        switch (opt)
        {
            case 1:
                SoundManager.StopMusic();
                break;
            default:
                SoundManager.PlayMusic(5);
                break;
        }
    }

    /// <summary>
    /// A value of 1 mutes sound effects; any other value unmutes them.
    /// </summary>
    void SfxVol(int opt)
    {
        switch (opt)
        {
            case 1:
                AudioController.MuteSound(true);
                break;
            default:
                AudioController.MuteSound(false);
                break;
        }
    }

    void Layout()
    {

    }
}
