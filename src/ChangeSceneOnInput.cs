/*
 * After timeToStartReceivingInput seconds, shows the InputToProceed prompt and accepts input. The
 * first key press then hides the prompt and starts loading sceneName asynchronously.
 */
using UnityEngine;

public class ChangeSceneOnInput : MonoBehaviour {

	[SerializeField] private float timeToStartReceivingInput;
	[SerializeField] private string sceneName;
	[SerializeField] private GameObject InputToProceed;
	private bool inputEnabled;

	private void Start () {
		inputEnabled = false;
		Invoke ("EnableInput", timeToStartReceivingInput);
	}

	private void EnableInput () {
		inputEnabled = true;
		InputToProceed.SetActive (true);
	}

	private void Update () {
		if (inputEnabled && Input.anyKeyDown ) {
			// Cleared before loading so that later key presses cannot start the load again.
			inputEnabled = false;
			InputToProceed.SetActive (false);
			ChangeScene ();
		}
	}

	private void ChangeScene () {
		Application.LoadLevelAsync(sceneName);
	}
}
