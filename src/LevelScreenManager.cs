/*
 * Handles a level button whose argument joins a world name and a level number. It stores both in
 * PlayerStatus, then loads the gameplay scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelScreenManager : MonoBehaviour {

	public void OnClickLevelButton(string worldAndLevel) {
		string level = worldAndLevel.Replace("Beach", string.Empty).Replace("City", string.Empty).Replace("Forest", string.Empty).Replace("Stadium", string.Empty);
		// Example: "Forest3" strips to "3", so world 2 and level 3 are stored; int.Parse throws if
		// anything but a number remains.
		int levelNumber = int.Parse(level);
		
		if (worldAndLevel.Contains("Beach")) {
			PlayerStatus.SetCurrentWorld(1);
		} else if (worldAndLevel.Contains("Forest")) {
			PlayerStatus.SetCurrentWorld(2);
		} else if (worldAndLevel.Contains("City")) {
			PlayerStatus.SetCurrentWorld(3);
		} else if (worldAndLevel.Contains("Stadium")) {
			PlayerStatus.SetCurrentWorld(4);
		}
		
		PlayerStatus.SetCurrentLevel(levelNumber);
		
		SceneManager.LoadScene("GamePlayTestScene");
	}
}
