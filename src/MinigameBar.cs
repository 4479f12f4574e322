/*
 * Runs the timed pick-the-right-item minigame on iGUI widgets owned by iGUICode_GamePlayTestScene.
 * Show calls Setup, which positions the row, starts a coroutine that reveals the buttons one by
 * one before starting the timer, and fills the buttons with distinct wrong icons plus the right
 * icon at a random slot. The caller then calls UpdateTimeBar each frame; it drains the timer,
 * updates the bar and returns true once time reaches zero. OnClickButton marks the choice and
 * reports through the callback whether it was right, and Hide closes the panel and stops the
 * timer.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class RightItemPerEvent {
	public SpecialEventId eventId;
	public Texture2D item;
}

public class MinigameBar : MonoBehaviour {
	[Header("Time bar colors")]
	[SerializeField]
	[Header("Twekable attributes")]
	private Color fullBarColor;
	[SerializeField]
	private Color midBarColor;
	[SerializeField]
	private Color lowBarColor;
	
	[Header("References")]
	[SerializeField]
	private Image timeBarImage;
	[SerializeField]
	private Transform timeBarParent;
	[SerializeField]
	private List<GameObject> ticks;
	[SerializeField]
	private List<GameObject> buttons;
	[SerializeField]	
	private Transform buttonsParent;
	[SerializeField]
	private Image rightItemMarkPrefab;
	[SerializeField]
	private Image wrongItemMarkPrefab;
	[SerializeField]
	public int solutionId;
	[SerializeField]
	public List<int> iconId;
	
	[SerializeField]
	private List<SpecialEventId> itemsIds;
	[SerializeField]
	private List<Texture2D> itemsRightTextures;
	[SerializeField]
	private List<Texture2D> itemsWrongTextures;
	
	private List<Texture2D> currentIcons;
	private Dictionary<SpecialEventId, Texture2D> rightItemsPrefabsDict;
	/// <summary>
	/// Full reaction time for the round from the world config; divisor for both bar values.
	/// </summary>
	private float timeToReact;
	private float currentTimeToReact;
	private float elapsedTimeToReact;
	private Image currentMark;
	/// <summary>
	/// Stays false until the reveal coroutine finishes, so the timer does not drain while buttons
	/// are still appearing.
	/// </summary>
	private bool timeBarRunning = false;
	
	[HideInInspector]
	public Action<bool> onClickButtonCallback;
	private static MinigameBar instance;
	
	
	void Awake() {
		instance = this;
	}
	
	public static MinigameBar getInstance() {
		return instance;
	}

	void Start () {
		// Assigns by index, so both lists must already hold at least six slots or this throws.
		for(int a = 0; a < 6; a++)
		{
			buttons[a] = iGUICode_GamePlayTestScene.getInstance().newButtons[a];
			ticks[a] = iGUICode_GamePlayTestScene.getInstance().newTicks[a];
		}
	}
	
	void Setup(SpecialEventId eventId, Action<bool> onClickButtonCallback) {
		Layout();
		this.onClickButtonCallback = onClickButtonCallback;
		timeToReact = LevelLoader.CurrentInstance.CurrentWorldConfig.MinigameReactionTimes;
		currentTimeToReact = timeToReact;
		
		
		// The coroutine runs at once up to its first yield, locking the buttons; the icons below
		// are set before the first one is revealed 0.5 s later.
		StartCoroutine(hudMiniGameBar(LevelLoader.CurrentInstance.CurrentWorldConfig.MinigameNumberOfButtons));
		
		// Candidates for wrong icons: every index of itemsWrongTextures, minus the solution
		// removed below.
		List<int> iconCopy = new List<int>();
		for (int k = 0; k < itemsWrongTextures.Count; k++)
		{
			iconCopy.Add(k);
		}
		iconId = new List<int>();
		// If no entry matches the event, solutionId keeps its value from the previous round.
		for (int j = 0; j < itemsRightTextures.Count; j++) {
			if (itemsIds[j] == eventId) {
				solutionId = j;
				break;
			}
		}
		iconCopy.Remove(solutionId);
		
		// Draws without replacement, so wrong icons never repeat; e.g. 6 buttons need at least 7
		// wrong textures, since the solution index is removed, or iconCopy[r] throws.
		for (int t = 0; t < LevelLoader.CurrentInstance.CurrentWorldConfig.MinigameNumberOfButtons; t++) {
			int r = UnityEngine.Random.Range(0, iconCopy.Count);
			iconId.Add(iconCopy[r]);
			iconCopy.RemoveAt(r);
		}
		
		for (int i = 0; i < iconId.Count; i++) {
			buttons[i].gameObject.GetComponent<iGUIImage>().image = itemsWrongTextures[iconId[i]];
		}
		// Integer Random.Range excludes the maximum, so the slot is 0 to count-1; the right icon
		// overwrites the wrong one there.
		int rightButtonPos = UnityEngine.Random.Range(0, LevelLoader.CurrentInstance.CurrentWorldConfig.MinigameNumberOfButtons);
		buttons[rightButtonPos].gameObject.GetComponent<iGUIImage>().image = itemsRightTextures[solutionId];
		// The answer is found by comparing iconId entries with solutionId; no wrong button holds that
		// index, since it was left out of the wrong icons above.
		iconId[rightButtonPos] = solutionId;
	}
	
	public void Show(SpecialEventId eventId, Action<bool> onClickButton) {
		Setup(eventId, onClickButton);
		iGUICode_GamePlayTestScene.getInstance().container4.setEnabled(true);
		// Hides every button and tick; the reveal coroutine turns the buttons back on after its
		// first wait.
		for(int i = 0; i < LevelLoader.CurrentInstance.CurrentWorldConfig.MinigameNumberOfButtons; i ++) {
			buttons[i].GetComponent<iGUIImage>().setEnabled(false);
			ticks[i].GetComponent<iGUIImage>().setEnabled(false);
		}
		
		// Empty progress and a full slider start the round, and pausing is locked until Hide.
		iGUICode_GamePlayTestScene.getInstance().progressBar1.value = 0;
		iGUICode_GamePlayTestScene.getInstance().floatHorizontalSlider1.value = 1;
		iGUICode_GamePlayTestScene.getInstance().lockPause = true;
	}
	
	public void Hide() {
		if (currentMark != null) {
			Destroy(currentMark.gameObject);
		}
		iGUICode_GamePlayTestScene.getInstance().container4.setEnabled(false);
		iGUICode_GamePlayTestScene.getInstance().lockPause = false;
		// Only the elapsed time is reset here; currentTimeToReact is refilled by the next Setup.
		elapsedTimeToReact = 0;
		timeBarRunning = false;
	}
	
	public void OnClickButton(int index) {
		if(iconId[index] != solutionId)
		{
			// The slot is wrong when its icon index differs from solutionId; tickImages[1] is the
			// wrong mark and tickImages[0] the right one.
			ticks[index].GetComponent<iGUIImage>().image = iGUICode_GamePlayTestScene.getInstance().tickImages[1];
			SoundManager.PlaySfx("sfx_action_power_incorrect");
		}else
		{
			ticks[index].GetComponent<iGUIImage>().image = iGUICode_GamePlayTestScene.getInstance().tickImages[0];
			SoundManager.PlaySfx("sfx_action_power_correct");
		}
		
		ticks[index].GetComponent<iGUIImage>().setEnabled(true);
		// Locks further clicks before reporting, so only the first choice counts visually.
		iGUICode_GamePlayTestScene.getInstance().lockButton = true;
		
		onClickButtonCallback((iconId[index] == solutionId));
	}
	
	public bool UpdateTimeBar() {
		if (timeBarRunning)
		{
			// Example with timeToReact 4: after 1 s the progress bar shows 1/4 = 0.25 and the
			// slider 3/4 = 0.75; both values are clamped at 0.
			currentTimeToReact -= Time.deltaTime;
			elapsedTimeToReact += Time.deltaTime;
			currentTimeToReact = Mathf.Max(0, currentTimeToReact);
			elapsedTimeToReact = Mathf.Max(0, elapsedTimeToReact);
			
			//iGUI time bar
			iGUICode_GamePlayTestScene.getInstance().progressBar1.value = elapsedTimeToReact / timeToReact;
			
			iGUICode_GamePlayTestScene.getInstance().floatHorizontalSlider1.value = currentTimeToReact / timeToReact;
			
			// Swaps the slider thumb texture once half the time or less remains, e.g. 2 s left of
			// 4.
			if(iGUICode_GamePlayTestScene.getInstance().floatHorizontalSlider1.value <= 0.5f)
			{
				iGUICode_GamePlayTestScene.getInstance().floatHorizontalSlider1.thumbStyle.normal.background = iGUICode_GamePlayTestScene.getInstance().miniGameBarThumbs[1];
			}else
			{
				iGUICode_GamePlayTestScene.getInstance().floatHorizontalSlider1.thumbStyle.normal.background = iGUICode_GamePlayTestScene.getInstance().miniGameBarThumbs[0];
			}
			
			// The exact comparison holds because the clamp above sets the value to exactly 0.
			if (currentTimeToReact == 0) //lost
			{
				SoundManager.PlaySfx("sfx_action_power_timeup");
				StartCoroutine(hudMiniGameAnswer());
			}
		}
		// Also returns true after the bar stops, until the next Setup refills the time.
		return (currentTimeToReact == 0);
	}
	
	/// <summary>
	/// Always reveals three buttons, and a fourth, fifth and sixth only for counts of 4, 5 and 6,
	/// after a 0.5 s start and 0.4 s apart; then starts the timer and unlocks clicks. Example:
	/// count 5 takes 0.5 + 4 × 0.4 = 2.1 s.
	/// </summary>
	private IEnumerator hudMiniGameBar(int count)
	{
		iGUICode_GamePlayTestScene.getInstance().lockButton = true;
		yield return new WaitForSeconds(0.5f);
		buttons[0].GetComponent<iGUIImage>().setEnabled(true);
		yield return new WaitForSeconds(0.4f);
		buttons[1].GetComponent<iGUIImage>().setEnabled(true);
		yield return new WaitForSeconds(0.4f);
		buttons[2].GetComponent<iGUIImage>().setEnabled(true);
		if(count >= 4)
		{
			yield return new WaitForSeconds(0.4f);
			buttons[3].GetComponent<iGUIImage>().setEnabled(true);
		}
		if(count >= 5)
		{
			yield return new WaitForSeconds(0.4f);
			buttons[4].GetComponent<iGUIImage>().setEnabled(true);
		}
		if(count >= 6)
		{
			yield return new WaitForSeconds(0.4f);
			buttons[5].GetComponent<iGUIImage>().setEnabled(true);
		}
		
		timeBarRunning = true;
		iGUICode_GamePlayTestScene.getInstance().lockButton = false;
	}
	
	/// <summary>
	/// On timeout, shows a wrong mark on each wrong slot 0.2 s apart, then the right mark on the
	/// first slot holding solutionId.
	/// </summary>
	private IEnumerator hudMiniGameAnswer()
	{
		iGUICode_GamePlayTestScene.getInstance().lockButton = true;
		for(int i = 0; i < LevelLoader.CurrentInstance.CurrentWorldConfig.MinigameNumberOfButtons; i++)
		{
			if(iconId[i] != solutionId)
			{
				ticks[i].GetComponent<iGUIImage>().image = iGUICode_GamePlayTestScene.getInstance().tickImages[1];
				ticks[i].GetComponent<iGUIImage>().setEnabled(true);
				yield return new WaitForSeconds(0.2f);
			}
		}
		for(int i = 0; i < LevelLoader.CurrentInstance.CurrentWorldConfig.MinigameNumberOfButtons; i++)
		{
			if(iconId[i] == solutionId)
			{
				ticks[i].GetComponent<iGUIImage>().image = iGUICode_GamePlayTestScene.getInstance().tickImages[0];
				ticks[i].GetComponent<iGUIImage>().setEnabled(true);
				break;
			}
		}
	}
	/// <summary>
	/// Shifts container10 horizontally by button count; counts outside 3 to 6 leave it where it
	/// was.
	/// </summary>
	private void Layout()
	{
		int buttonsCount = LevelLoader.CurrentInstance.CurrentWorldConfig.MinigameNumberOfButtons;
		
		switch(buttonsCount)
		{
		case 3:
			iGUICode_GamePlayTestScene.getInstance().container10.setPosition(new Vector2(1.1f,0.948f));
			break;
			
		case 4:
			iGUICode_GamePlayTestScene.getInstance().container10.setPosition(new Vector2(0.9f,0.948f));
			break;
			
		case 5:
			iGUICode_GamePlayTestScene.getInstance().container10.setPosition(new Vector2(0.7f,0.948f));
			break;
			
		case 6:
			iGUICode_GamePlayTestScene.getInstance().container10.setPosition(new Vector2(0.5f,0.948f));
			break;
		}
		
		
	}
}
