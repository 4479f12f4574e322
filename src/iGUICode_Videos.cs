/*
 * Plays a cutscene chosen by the "video" preference, then loads the scene stored under "scene".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using iGUI;

public partial class iGUICode_Videos : MonoBehaviour {
	
	[HideInInspector]
	public iGUIImage image1;
	
	[HideInInspector]
	public iGUIRoot root1;

	private static iGUICode_Videos instance = null;

	[SerializeField]
	private string[] paths = new string[11];

	// Use this for initialization
	void Awake() {
		instance = this;
	}

	public static iGUICode_Videos getInstance(){
		return instance;
	}

	void Start() {
		PlayVideo (PlayerPrefs.GetInt ("scene"), PlayerPrefs.GetInt ("video"));
	}

	private void PlayVideo(int scene, int video) {
		// The video index selects a name from paths, for example Cutscenes/<paths[2]>.mp4.
		string moviePath = "Cutscenes/" + paths [video] + ".mp4";
		Handheld.PlayFullScreenMovie(moviePath, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
		SceneManager.LoadScene (scene);
	}
}
