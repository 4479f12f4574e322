/*
 * Controls the gameplay HUD through a static instance set in Awake. It shows the start countdown,
 * switches it to "GO!" and hides it after a delay. Pausing sets Time.timeScale and toggles a panel
 * in iGUICode_GamePlayTestScene. Money, special-object and minigame-bar calls are forwarded to
 * other components, and the pause button stays non-interactable until OnInitialCountEnded runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDManager : MonoBehaviour {
	[Header("Components references")]
	[SerializeField]
	private Text moneyLabel;
	[SerializeField]
	private Text initialCountLabel;
	[SerializeField]
	private Text touchToUnpauseLabel;
	[SerializeField]
	private Button pauseButton;
	[SerializeField]
	private SpecialCoinsContainer specialObjectsContainer;
	[SerializeField]
	private MinigameBar minigameBar;
	[Header("Tweakable variables")]
	[SerializeField]
	private float timeToHideGoLabel = 3.0f;
	
	private bool paused;
	
	
	//singleton
	private static HUDManager instance;
	/// <summary>
	/// Returns whichever HUDManager ran Awake last, or null if none has.
	/// </summary>
	public static HUDManager getInstance() {
		return instance;
	}
	
	
	void Awake() {
		instance = this;
		Reset();
		touchToUnpauseLabel.gameObject.SetActive(false);
		pauseButton.interactable = false;
		paused = false;
	}
	
	
	public void Reset() {
		moneyLabel.text = "0";
		initialCountLabel.text = "0";
	}
	
	public void SetMoney(int moneyAmount) {
		iGUICode_GamePlayTestScene.getInstance().SetMoney(moneyAmount);
	}
	
	public void ShowTimeLabel() {
		initialCountLabel.gameObject.SetActive(true);
	}
	
	public void HideTimeLabel() {
		initialCountLabel.gameObject.SetActive(false);
	}
	
	public void SetInitialCount(float time) {
		// Format "0" rounds to a whole number, e.g. 2.6 shows "3".
		initialCountLabel.text = time.ToString("0");
	}
	
	public void OnInitialCountEnded() {
		initialCountLabel.text = "GO!";
		// Invoke runs on scaled time, so if the game is paused (timeScale 0) the label stays until
		// it is unpaused.
		Invoke("HideTimeLabel", timeToHideGoLabel);
		pauseButton.interactable = true;
	}
	
	public void AddSpecialObject(SpecialCollectibleItemId specialObject, int appearanceOrder) {
		specialObjectsContainer.AddSpecialObject(specialObject, appearanceOrder);
	}
	
	public void Pause() {
		// A timeScale of 0 freezes physics and scaled-time updates until Unpause restores 1.
		Time.timeScale = 0;
		paused = true;		
		
		iGUICode_GamePlayTestScene.getInstance().container5.setEnabled(true);
	}
	
	public void Unpause() {
		Time.timeScale = 1;
		paused = false;		
		
		iGUICode_GamePlayTestScene.getInstance().container5.setEnabled(false);
	}
	
	public void ShowMinigameBar(SpecialEventId eventId, System.Action<bool> onClickButton) {
		minigameBar.Show(eventId, onClickButton);
	}
	
	public void HideMinigameBar() {
		minigameBar.Hide();
	}
	
	public bool UpdateMinigameBar() {
		return minigameBar.UpdateTimeBar();
	}
}
