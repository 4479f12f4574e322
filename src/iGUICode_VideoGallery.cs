/*
 * Shows a video gallery as pages of a slide panel, with next (image3) and previous (image4)
 * arrows. The current page is kept between 0 and VideoManager's page count. Language, music and
 * sound come from the same PlayerPrefs keys the menu uses. Escape or the back image returns to
 * scene 1 with MainMenu set, so the menu skips its intro.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using iGUI;

public partial class iGUICode_VideoGallery : MonoBehaviour {

	[HideInInspector]
	public iGUILoadingIndicator loadingIndicator1;
	[HideInInspector]
	public iGUIImageWithShader imageWithShader1;
	[HideInInspector]
	public iGUIPanel panel1;
	[HideInInspector]
	public iGUISlidePanel slidePanel1;
	[HideInInspector]
	public iGUIImage image4,image3,image2,image1;
	[HideInInspector]
	public iGUIContainer gridcontainer1,container2,container1;
	
	[HideInInspector]
	public iGUIRoot root1;

	[HideInInspector]
	public int lang;
	private int gallery;

	private static iGUICode_VideoGallery instance = null;

	// Use this for initialization
	void Awake() {
		instance = this;
	}

	public static iGUICode_VideoGallery getInstance(){
		return instance;
	}

	void Start() {

		// Any stored version other than 1 selects Portuguese.
		switch (PlayerPrefs.GetInt ("version")) {
		default:
			lang = 0;
			break;
		case 1:
			lang = 1;
			break;
		}

		Language ();
		Layout ();

		MusicVol (PlayerPrefs.GetInt ("music"));
		SfxVol (PlayerPrefs.GetInt ("sfx"));

	}

	void Update() {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			PlayerPrefs.SetInt ("MainMenu", 1);
			SceneManager.LoadScene (1);
		}
		// Checked every frame so an arrow at a limit stays hidden; only one limit is tested per
		// frame.
		if (gallery >= VideoManager.getInstance ().page) {
			image3.setEnabled (false);
			gallery = VideoManager.getInstance ().page;
		} else if (gallery <= 0) {
			image4.setEnabled (false);
			gallery = 0;
		}
	}

	public void image3_Click (iGUIImage caller) {
		SoundManager.PlaySfx ("sfx_button_navigation");
		gallery++;
		LoadPage ();
	}
	
	public void image4_Click (iGUIImage caller) {
		SoundManager.PlaySfx ("sfx_button_navigation");
		gallery--;
		LoadPage ();
	}

	public void image5_Click (iGUIImage caller) {
		SoundManager.PlaySfx ("sfx_button_back");
		PlayerPrefs.SetInt ("MainMenu", 1);
		SceneManager.LoadScene (1);
	}

	/// <summary>
	/// Both arrows are re-enabled first so that only the one at a limit ends up hidden; the panel
	/// is shown once the page is clamped.
	/// </summary>
	private void LoadPage(){
		image3.setEnabled (true);
		image4.setEnabled (true);
		// With page = 3, going forward to 3 hides the next arrow, and stepping back to 0 hides the
		// previous arrow.
		if (gallery >= VideoManager.getInstance ().page) {
			image3.setEnabled (false);
			gallery = VideoManager.getInstance ().page;
		} else if (gallery <= 0) {
			image4.setEnabled (false);
			gallery = 0;
		}
		slidePanel1.setActivePanel (gallery);
	}

	private void Language() {
		image2.image = (Texture2D)Resources.Load ("Texts/Titles/title_video_" + lang);
	}
	
	/// <summary>
	/// Only 1 stops the music; any other value plays track 5.
	/// </summary>
	public void MusicVol(int opt){
		switch (opt) {
		default:
			SoundManager.PlayMusic (5);
			break;
		case 1:
			SoundManager.StopMusic ();
			break;
		}
	}

	private void SfxVol(int opt){
		switch (opt) {
		default:
			AudioController.MuteSound (false);
			break;
		case 1:
			AudioController.MuteSound (true);
			break;
		}
	}

	private void Layout() {
	}
}
