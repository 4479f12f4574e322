/*
 * Starts loading sceneName asynchronously timeToChangeScene seconds after Start, through an Invoke
 * by method name.
 */
using UnityEngine;

public class ChangeSceneInTime : MonoBehaviour
{
	[SerializeField] private float timeToChangeScene;
	[SerializeField] private string sceneName;
	
	void Start ()
	{
		Invoke ("ChangeScene", timeToChangeScene);
	}
	
	private void ChangeScene ()
	{
		Application.LoadLevelAsync(sceneName);
	}
}
