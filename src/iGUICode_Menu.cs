/*
 * Drives the main menu by switching iGUI containers on and off: container8 is shown at launch
 * until StartIntro or button17 replaces it with container1, and the buttons on container1 lead to
 * container2, container3, the collection list (container4 with container5) and the card detail
 * view (container7). The language index lang and the music and sound flags are read from
 * PlayerPrefs in Start and saved again whenever they change. Language reloads titles, logos and
 * credits from Resources and starts LoadCards, which copies the share images into
 * persistentDataPath/Cards. ShareBtn later reads those copies, so it needs LoadCards to have
 * finished. CreateCard builds the collection list from PlayerStatus, and CloseCollection tears it
 * down.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SocialPlatforms;
using iGUI;

/// <summary>
/// Pairs a collectible id with a Portuguese and an English string; ShareBtn uses these strings as
/// share text, and LoadCards and CreateCard match against the id.
/// </summary>
[System.Serializable]
public class PictoShare {
	[SerializeField]
	private SpecialCollectibleItemId itemId;
	[SerializeField]
	private string portuguese;
	[SerializeField]
	private string english;

	public SpecialCollectibleItemId pictoId {
		get {
			return this.itemId;
		}
	}

	public string pictoPT {
		get {
			return this.portuguese;
		}
	}

	public string pictoEN {
		get {
			return this.english;
		}
	}
}

/// <summary>
/// Same shape as PictoShare; CreateCard reads these strings as the visible card names.
/// </summary>
[System.Serializable]
public class RioNames {
	[SerializeField]
	private SpecialCollectibleItemId itemId;
	[SerializeField]
	private string portuguese;
	[SerializeField]
	private string english;

	public SpecialCollectibleItemId pictoId {
		get {
			return this.itemId;
		}
	}

	public string pictoPT {
		get {
			return this.portuguese;
		}
	}

	public string pictoEN {
		get {
			return this.english;
		}
	}
}

public class iGUICode_Menu : MonoBehaviour {
	
	[HideInInspector]
	public iGUIListBox listBox2,listBox1;
	[HideInInspector]
	public iGUILabel label4,label3,label2,label1;
	[HideInInspector]
	public iGUIImage button19,button18,button16,button15,button14,button13,button12,button11,button10,button9,button8,button7,button6,button5,button4,button3,button2,button1;
	[HideInInspector]
	public iGUIButton button17;
	[HideInInspector]
	public iGUIContainer container9,container8,container7,container6,container5,container4,container3,container2,container1;
	[HideInInspector]
	public iGUIImage image4,image3,image2,image1,collections,options;
	
	[HideInInspector]
	public iGUIRoot root1;
	
	/// <summary>
	/// 0 selects Portuguese and 1 English; Language wraps any other value back into this range.
	/// </summary>
	private int lang = 1;

	/// <summary>
	/// Each flag is 0 when on and 1 when muted, matching the values stored under "music" and "sfx".
	/// </summary>
	private int music, sound;

	/// <summary>
	/// Set by newBtnMethod when a card is opened; ShareBtn uses both to pick the image file and the
	/// share text.
	/// </summary>
	[Header("Cards")]
	private string currentCard;
	private int currentNum;

	[Header("Collections Settings")]
	public Texture2D[] buttons = new Texture2D[4];
	public Font btnFont;
	public Color btnColor;

	[SerializeField]
	[Header("Language Cards")]
	private GameObject[] cardsObjects = new GameObject[3];
	[SerializeField]
	[Header("Language Pictos & Share")]
	private RioNames[] pictogramsNames = new RioNames[23];
	[SerializeField]
	private GameObject[] logos = new GameObject[3];
	[SerializeField]
	private PictoShare[] share = new PictoShare[23];
	/// <summary>
	/// Both arrays are indexed by language: 0 for Portuguese, 1 for English.
	/// </summary>
	[SerializeField]
	private string[] shareMain = new string[2];
	[SerializeField]
	private string[] shareSubject = new string[2];

	private InAppBrowser.DisplayOptions displayFacebook, displayYoutube, displayInstagram, displayTwitter;

	private string backTitle;

	private static iGUICode_Menu instance = null;

	// Use this for initialization
	void Awake() {
		// The most recently awakened menu becomes the instance returned by getInstance.
		instance = this;
	}

	public static iGUICode_Menu getInstance(){
		return instance;
	}

	public void Start() {

		// LoadCards runs here only when the folder is missing; Language below starts it again
		// anyway.
		string path = Application.persistentDataPath + "/Cards";
		if (!Directory.Exists (path)) {
			StartCoroutine (LoadCards (path));
		}
		// Any stored version other than 1, including the default 0 for a missing key, selects
		// Portuguese.
		switch (PlayerPrefs.GetInt ("version")) {
		default:
			lang = 0;
			break;
		case 1:
			lang = 1;
			break;
		}

		// Once button17 has stored MainMenu = 1, later visits open straight on container1 and skip
		// the intro.
		if (PlayerPrefs.GetInt ("MainMenu") == 1) {
			container8.enabled = false;
			container1.enabled = true;
		} else {
			StartCoroutine (StartIntro ());
		}
		Language ();
		Layout ();

		MusicVol (PlayerPrefs.GetInt ("music"));
		SfxVol (PlayerPrefs.GetInt ("sfx"));
	}

	private IEnumerator StartIntro(){

		yield return new WaitForSeconds (3);
		container8.setEnabled (false);
		container1.setEnabled (true);

	}

	/// <summary>
	/// For each share entry, the id is turned into a file name by dropping underscores and
	/// lowercasing, so an id Foo_Bar with lang 1 reads Cards_Share/foobar_1.png. Each file is
	/// fetched through WWW and its bytes are written into the given folder. Any file that returns
	/// an error is skipped without a message.
	/// </summary>
	private IEnumerator LoadCards(string path){
		Directory.CreateDirectory (path);

		for (int i = 0; i < 23; i++) {
			string picto = share [i].pictoId.ToString ().Replace ("_", string.Empty).ToLower ();
			string cardFile = Application.streamingAssetsPath + "/Cards_Share/" + picto + "_" + lang + ".png";
			print (cardFile);

			WWW www = new WWW (cardFile);

			yield return www;

			if (www.error == null) {
				File.WriteAllBytes (path + "/" + picto + "_" + lang + ".png", www.bytes);
				print (i + " - " + picto);
			}
		}
			
		// Both passes read and write the same logo_<lang>.png; picto is used only in the log line.
		for (int i = 0; i < 2; i++) {
			string picto = share [i].pictoId.ToString ().Replace ("_", string.Empty).ToLower ();
			string cardFile = Application.streamingAssetsPath + "/Cards_Share/logo_" + lang + ".png";
			print (cardFile);

			WWW www = new WWW (cardFile);

			yield return www;

			if (www.error == null) {
				File.WriteAllBytes (path + "/logo_" + lang + ".png", www.bytes);
				print (i + " - " + picto);
			}
		}

	}

	public void Update() {
		// The checks run in order and only the first match acts. Back from container2 goes to the
		// main menu, and back from container3 goes to container2. The collection closes only while
		// no card detail is open; otherwise only the detail view is closed. On the main menu
		// itself, Escape quits the application.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (container1.enabled) {
				Application.Quit ();
			} else {
				if (container2.enabled) {
					container2.setEnabled (false);
					container1.setEnabled (true);
				} else if(container3.enabled){
					container3.setEnabled (false);
					container2.setEnabled (true);
				} else if(container4.enabled && !container7.enabled){
					StartCoroutine (CloseCollection ());
				} else if(container7.enabled){
					container7.setEnabled (false);
				}
			}
		}
	}

	public void button1_Click (iGUIImage caller) {
		AudioController.Play("sfx_button_click");
		StartCoroutine (PlayDelay ());
	}

	/// <summary>
	/// Waits half a second after the click sound starts, then loads scene 2.
	/// </summary>
	private IEnumerator PlayDelay(){
		yield return new WaitForSeconds (0.5f);
		UnityEngine.SceneManagement.SceneManager.LoadScene (2);
	}


	public void button2_Click (iGUIImage caller) {
		AudioController.Play("sfx_button_click");
		MenuSound (0);
		container1.setEnabled (false);
		container2.setEnabled (true);
	}
	public void button3_Click (iGUIImage caller) {
		AudioController.Play("sfx_button_click");
		UnityEngine.SceneManagement.SceneManager.LoadScene (4);
	}
	public void button4_Click (iGUIImage caller) {
		AudioController.Play("sfx_button_click");
		ShareBtn ();
	}

	public void button5_Click (iGUIImage caller) {
		AudioController.Play("sfx_button_click");
		Singleton<SocialPlatformManager>.Instance.ShowLeaderboards();
	}

	public void button6_Click (iGUIImage caller) {
		AudioController.Play("sfx_button_click");
		Singleton<SocialPlatformManager>.Instance.ShowAchievementsUI();
	}

	public void button7_Click (iGUIImage caller) {
		AudioController.Play("sfx_button_click");
		MenuSound (0);
		CreateCard ();
	}

	public void button9_Click (iGUIImage caller) {
		AudioController.Play("sfx_button_click");
		container2.setEnabled (false);
		container3.setEnabled (true);
	}

	/// <summary>
	/// Follows the same order as Escape, and also switches the music track back with MenuSound(1)
	/// when leaving container2 or the collection.
	/// </summary>
	public void button8_Click (iGUIImage caller) {
		AudioController.Play("sfx_button_back");
		if (container2.enabled) {
			MenuSound (1);
			container2.setEnabled (false);
			container1.setEnabled (true);
		} else if(container3.enabled){
			container3.setEnabled (false);
			container2.setEnabled (true);
		} else if(container4.enabled && !container7.enabled){
			MenuSound (1);
			StartCoroutine (CloseCollection ());
		} else if(container7.enabled){
			container7.setEnabled (false);
		}
	}
		
	/// <summary>
	/// Toggles between 0 and 1; any other value of sound leaves it unchanged.
	/// </summary>
	public void button10_Click (iGUIImage caller) {
		AudioController.Play("sfx_button_click");
		switch (sound) {
		case 0:
			SfxVol(1);
			break;
		case 1:
			SfxVol(0);
			break;
		}
	}

	public void button11_Click (iGUIImage caller) {
		AudioController.Play("sfx_button_click");
		switch (music) {
		case 0:
			MusicVol(1);
			break;
		case 1:
			MusicVol(0);
			break;
		}
	}

	/// <summary>
	/// Steps lang up or down; Language wraps it, so 1 + 1 becomes 0 and 0 - 1 becomes 1.
	/// </summary>
	public void button12_Click (iGUIImage caller) {
		AudioController.Play("sfx_button_navigation");
		lang++;
		Language ();
	}

	public void button13_Click (iGUIImage caller) {
		AudioController.Play("sfx_button_navigation");
		lang--;
		Language ();
	}

	public void button14_Click (iGUIImage caller) {
		AudioController.Play("sfx_button_click");
		// backTitle is set by Language, so the browser's back button follows the current language.
		displayFacebook.backButtonText = backTitle;
		displayFacebook.displayURLAsPageTitle = false;
		displayFacebook.pageTitle = "@GameMascot - Facebook";
		InAppBrowser.OpenURL ("https://www.facebook.com/gamemascot", displayFacebook);
	}
	public void button15_Click (iGUIImage caller) {
		AudioController.Play("sfx_button_click");
		displayYoutube.backButtonText = backTitle;
		displayYoutube.displayURLAsPageTitle = false;
		displayYoutube.pageTitle = "Game Mascots - Youtube";
		InAppBrowser.OpenURL ("https://www.youtube.com/playlist?list=PLAYLIST_ID_PLACEHOLDER", displayYoutube);
	}
	public void button18_Click (iGUIImage caller) {
		AudioController.Play("sfx_button_click");
		displayInstagram.backButtonText = backTitle;
		displayInstagram.displayURLAsPageTitle = false;
		displayInstagram.pageTitle = "@GameMascot - Instagram";
		InAppBrowser.OpenURL ("https://www.instagram.com/gamemascot", displayInstagram);
	}
	public void button19_Click (iGUIImage caller) {
		AudioController.Play("sfx_button_click");
		displayTwitter.backButtonText = backTitle;
		displayTwitter.displayURLAsPageTitle = false;
		displayTwitter.pageTitle = "@GameMascot - Twitter";
		InAppBrowser.OpenURL ("https://www.twitter.com/gamemascot", displayTwitter);
	}
	public void button16_Click (iGUIImage caller) {
		AudioController.Play("sfx_button_click");
		container7.setEnabled (true);
	}

	public void button17_Click (iGUIButton caller) {
		AudioController.Play("sfx_button_click");
		// Stored so that Start skips the intro on later runs.
		PlayerPrefs.SetInt ("MainMenu", 1);
		container8.setEnabled (false);
		container1.setEnabled (true);
	}

	private void Language() {
		string path = Application.persistentDataPath + "/Cards";

		// Keeps lang to 0 or 1 whatever value the buttons pushed it to.
		if (lang > 1) {
			lang = 0;
		} else if (lang < 0) {
			lang = 1;
		}
	
	
		switch (lang) {
		case 0:
			backTitle = "Fechar";
			label1.label.text = "Português";
			PlayerPrefs.SetInt ("version", 0);
			break;
		case 1:
			backTitle = "Close";
			label1.label.text = "English";
			PlayerPrefs.SetInt ("version", 1);
			break;
		}

		// Assumes logos holds three entries, each with an iGUIImage component.
		for (int i = 0; i < 3; i++) {
			logos [i].GetComponent<iGUIImage> ().image = (Texture2D)Resources.Load ("Texts/Logo/logo_" + lang);
		}
		options.image = (Texture2D)Resources.Load ("Texts/Titles/title_options_" + lang);
		collections.image = (Texture2D)Resources.Load ("Texts/Titles/title_collections_" + lang);
		label4.label.image = (Texture2D)Resources.Load ("Texts/Titles/title_taptostart_" + lang);
		TextAsset creditsTxt = (TextAsset)Resources.Load ("Texts/Credits/credits_" + lang);
		label2.label.text = creditsTxt.text;

		// Copies the share images for the new language so that ShareBtn finds files with the
		// matching _<lang> suffix.
		StartCoroutine (LoadCards (path));

		// Writes the version key set above to disk straight away.
		PlayerPrefs.Save ();
	}

	private IEnumerator CloseCollection(){
		// Hides the list panel first and waits 0.2 s before leaving the collection. The list is
		// then emptied and the selection cleared, because CreateCard adds all 23 entries again
		// each time it runs.
		container5.setEnabled (false);
		yield return new WaitForSeconds (0.2f);
		container4.setEnabled (false);
		container1.setEnabled (true);
		listBox2.removeAll ();
		currentCard = string.Empty;
	}

	private void CreateCard() {

		// row and col address the level grid in PlayerStatus. col starts at 1; after reaching 5 it
		// resets to 0 and row goes up by one, so i = 4 reads (1,5) and i = 5 reads (2,0).
		int row = 1;
		int col = 1;

		for(int i = 0; i < 23; i++) {	
			iGUIContainer container = listBox2.addElementSilent<iGUIContainer> ();
			container.setPositionAndSize (new Rect (0.0f, 0.0f, 1, 0.32f));
			// For example, i = 0 gives the name "1-card_0".
			container.name = (i + 1) + "-card_" + i;
			iGUIImage magnifier = container.addElementSilent<iGUIImage> ();
			magnifier.setPositionAndSize (new Rect (0.904f, 0.051f, 0.12f, 0.7f));
			magnifier.scaleMode = ScaleMode.StretchToFill;
			iGUILabel label = container.addElementSilent<iGUILabel>();
			label.setPositionAndSize(new Rect(0.5f, -0.082f, 0.48f, 0.76f));
			label.setDynamicFontSize(0.35f);
			label.setColor(btnColor);
			label.style.font = btnFont;
			label.style.wordWrap = true;
			iGUIImage pictogram = container.addElementSilent<iGUIImage>();
			pictogram.setPositionAndSize (new Rect (0.0f, 0.246f, 0.25f, 0.87f));
			pictogram.scaleMode = ScaleMode.StretchToFill;

			if (PlayerStatus.GetCollectedPictogram (row, col)) {							
				string correctNames = PlayerStatus.GetPictogramPerLevel (row, col).ToString ().Replace ("_", string.Empty).ToLower ();
				pictogram.image = (Texture2D)Resources.Load ("Collections/Pictos/" + correctNames);
				magnifier.image = (Texture2D)Resources.Load ("Collections/Interface/lupa");
				string[] cardData = new string[2];
				int k = 0;

				cardData [0] = correctNames;

				// If several share entries have the same id, the last one wins; k stays 0 when
				// none match, and cardData[1] then stays null.
				for (int j = 0; j < 23; j++) {
					if (share [j].pictoId == PlayerStatus.GetPictogramPerLevel (row, col)) {
						cardData [1] = j.ToString ();
						k = j;
					}
				}
				// Every lang other than 1 shows the Portuguese name.
				switch (lang) {
				default:
					correctNames = pictogramsNames [k].pictoPT;
					break;
				case 1:
					correctNames = pictogramsNames [k].pictoEN;
					break;
				}

				label.label.text = correctNames;
				// The click handler reads the file name and share index back from userData.
				magnifier.userData = cardData;
				magnifier.clickCallback += new iGUIEventCallback (newBtnMethod);
			} else {
				// An uncollected slot shows a placeholder image, has no magnifier and gets no
				// click handler.
				pictogram.image = (Texture2D)Resources.Load ("Collections/Interface/slot");
				magnifier.image = null;
				label.label.text = "???? ??????";
			}

			if (col >= 5) {
				col = 0;
				row++;
			} else {
				col++;
			}
		}

		listBox2.refreshRect ();
		container1.setEnabled (false);
		container4.setEnabled (true);
		container5.setEnabled (true);
	}

	private void newBtnMethod(iGUIElement caller) {
		AudioController.Play("sfx_button_click");
		string[] cardData = (string[])caller.userData;
		currentCard = cardData[0];
		// If cardData[1] is null or not a number, TryParse sets currentNum to 0.
		int.TryParse (cardData[1], out currentNum);
		image4.image = (Texture2D)Resources.Load ("Collections/Base/" + cardData[0]);
		cardsObjects [0].GetComponent<iGUIImage> ().image = (Texture2D)Resources.Load ("Collections/Texts/" + cardData[0] + "_" + lang);
		cardsObjects [1].GetComponent<iGUIImage> ().image = (Texture2D)Resources.Load ("Collections/Sport/" + cardData[0] + "_" + lang);
		container7.setEnabled (true);
	}

	/// <summary>
	/// Only 1 stops the music; any other value plays track 6, or track 5 while container2 is open.
	/// The choice is stored in music and PlayerPrefs.
	/// </summary>
	public void MusicVol(int opt){
		switch (opt) {
		default:
			if (!container2.enabled)
				SoundManager.PlayMusic (6);
			else
				SoundManager.PlayMusic (5);
			button11.image = buttons [0];
			music = 0;
			break;
		case 1:
			SoundManager.StopMusic ();
			button11.image = buttons [1];
			music = 1;
			break;
		}
		PlayerPrefs.SetInt ("music", music);
	}

	/// <summary>
	/// Only 1 mutes; any other value unmutes. The icon and the saved "sfx" value follow the choice.
	/// </summary>
	private void SfxVol(int opt){
		switch (opt) {
		default:
			AudioController.MuteSound (false);
			button10.image = buttons [2];
			sound = 0;
			break;
		case 1:
			AudioController.MuteSound (true);
			button10.image = buttons [3];
			sound = 1;
			break;
		}
		PlayerPrefs.SetInt ("sfx", sound);
	}

	/// <summary>
	/// Does nothing while music is muted. Type 0 switches to track 5 and type 1 to track 6.
	/// </summary>
	private void MenuSound(int type){
		if(PlayerPrefs.GetInt("music") != 1){
			switch (type) {
			case 0:
				SoundManager.PlayMusic (5);
				break;
			case 1:
				SoundManager.PlayMusic (6);
				break;
			}
		}
	}

	/// <summary>
	/// Shares the selected card when its detail view is open, otherwise the logo with the general
	/// text; langIndex picks the language entry in shareSubject and shareMain.
	/// </summary>
	private void ShareBtn() {
		string imagePath = Application.persistentDataPath + "/Cards/" + currentCard + "_" + lang + ".png";
		string imagePathLogo = Application.persistentDataPath + "/Cards/logo_" + lang + ".png";
		string text = string.Empty;
		int langIndex = 0;
		switch (lang) {
		case 0:
			langIndex = 0;
			text = share [currentNum].pictoPT;
			break;
		case 1:
			langIndex = 1;
			text = share [currentNum].pictoEN;
			break;
		}

		// The card detail view (container7) decides which image is shared: the opened card's
		// image, or the logo with the general text.
		if (container7.enabled) {
			shareFiles.getInstance ().shareImage (imagePath, text, shareSubject[langIndex]);
		} else {
			shareFiles.getInstance ().shareImage (imagePathLogo, shareMain[langIndex], shareSubject[langIndex]);
		}
	}

	/// <summary>
	/// Loads the file through WWW and passes its bytes and length to ActivityView.Share; an empty
	/// file or a load error is only logged.
	/// </summary>
	private IEnumerator loadFromFile(string imagePath, string text, string subject, int num) {

		uint imgLength = 0;

		WWW www = new WWW (imagePath);

		yield return www;

		if (www.error == null) {


			imgLength = Convert.ToUInt32 (www.bytes.Length);

			if (imgLength == 0) {
				Debug.Log ("Image bytes array is null");
				yield break;
			}

			IndieYP.ActivityView.Share (text, subject, www.bytes, imgLength, null);
		} else {
			Debug.Log ("Error load image : " + www.error);
		}

	}

	private void Layout() {
	}
	
}
