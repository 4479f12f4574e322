/*
 * Plays a full-screen cutscene video for certain world and level pairs, pausing music and showing
 * a GUI image around it. It records in scene a value for the caller to read afterwards. A single
 * instance is stored in Awake and reached through getInstance. LoadCutscene is a coroutine and
 * must be started with StartCoroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using iGUI;

public class CutsceneManager : MonoBehaviour {

	/// <summary>
	/// Set by LoadCutscene: 2 for the level 5 videos, and 3 for the level 0 videos and for any pair
	/// without a video.
	/// </summary>
	[HideInInspector] public int scene;
	private string path;

	private static CutsceneManager instance;

	void Awake () {
		instance = this;
	}

	public static CutsceneManager getInstance(){
		return instance;
	}

	public  IEnumerator LoadCutscene(int world, int level) {
		// Music is stopped and later restarted only when the saved "music" preference is not 1; a
		// missing key reads as 0, so music is stopped then too.
		int music = PlayerPrefs.GetInt ("music");

		if (music != 1) {
			SoundManager.StopMusic ();
		}

		iGUICode_GamePlayTestScene.getInstance ().image26.setEnabled(true);

		yield return new WaitForSeconds(0.5f);

		print ("Is playing!");

		if (world == 1 && level == 0)
		{
			path = "Cutscenes/mundo1_conclusion.mp4";
			Handheld.PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
			scene = 3;
		} 
		else if (world == 2 && level == 0)
		{
			path = "Cutscenes/fase07_conclusao.mp4";
			Handheld.PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
			scene = 3;
		} 
		else if (world == 3 && level == 0)
		{
			path = "Cutscenes/fase13_conclusao.mp4";
			Handheld.PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
			scene = 3;
		} 
		else if (world == 1 && level == 5)
		{
			path = "Cutscenes/fase06_final.mp4";
			Handheld.PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
			scene = 2;
		} 
		else if (world == 2 && level == 5)
		{
			path = "Cutscenes/fase12_conclusao.mp4";
			Handheld.PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
			scene = 2;
		} 
		else if (world == 3 && level == 5)
		{
			path = "Cutscenes/fase18_conclusao.mp4";
			Handheld.PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
			scene = 2;
		} 
		else if (world == 4 && level == 5)
		{
			// World 4, level 5 picks its video by the GUI language setting: 1 selects one file,
			// and any other value selects the other.
			int lang = iGUICode_GamePlayTestScene.getInstance ().lang;

			if (lang != 1)
				path = "Cutscenes/fase24_conclusao_pt.mp4";
			else 
				path = "Cutscenes/fase24_conclusao_en.mp4";

			scene = 2;
			Handheld.PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
		}
		else
		{
			// Pairs with no video end here; e.g. world 1, level 3 plays nothing and sets scene to
			// 3.
			scene = 3;
		}

		if (music != 1) {
			// Restarts the music for the current world, taken from the level loader.
			SoundManager.PlayMusic(LevelLoader.CurrentInstance.CurrentWorld);
		}

		iGUICode_GamePlayTestScene.getInstance().image26.setEnabled(false);

	}
}
