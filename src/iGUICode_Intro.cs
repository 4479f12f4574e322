/*
 * Runs the intro screen: it picks the language from the saved version key, or on first launch from
 * the device language and saves it, then plays the matching intro video and loads scene 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using iGUI;

public class iGUICode_Intro : MonoBehaviour
{
	
				[HideInInspector]
		public iGUIImage image1;
			[HideInInspector]
		public iGUIRoot root1;

		/// <summary>
		/// This default is replaced in Start before the video path is built.
		/// </summary>
		int lang = 1;

	
//---------------------Variables-------------------------------------------------------
		private static iGUICode_Intro instance;

//--------------------Singleton--------------------
		public iGUICode_Intro(){}
		void Awake()
		{
			instance = this;
		}

		public static iGUICode_Intro getInstance()
		{
			return instance;
		}

//--------------------START INITAL FUNCTIONS--------------------
		void Start()
		{
			// A saved choice wins over the device language; only a first launch writes the key.
			if (PlayerPrefs.HasKey("version"))
			{
				if(PlayerPrefs.GetInt("version") == 1)
				{
					lang = 1;
				}
				else
				{
					lang = 0;
				}
			}
			else
			{
				if (Application.systemLanguage == SystemLanguage.Portuguese)
				{
					lang = 0;
				}
				else
				{
					lang = 1;
				}
			
				PlayerPrefs.SetInt("version", lang);
			
				print ("version: " + lang);
			}

			StartCoroutine (PlayVideo ());
		}

		private IEnumerator PlayVideo()
		{
			// The video name ends in the language number; for example, lang 0 plays vinheta_0.mp4.
			string path = "vinheta_" + lang + ".mp4";
			print(path);
			yield return new WaitForSeconds(0.2f);
			Handheld.PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFill);
			
			// Runs after the movie call returns; MainMenu is set to 0 before scene 1 loads.
			PlayerPrefs.SetInt("MainMenu", 0);
			SceneManager.LoadScene(1);
		}

}
