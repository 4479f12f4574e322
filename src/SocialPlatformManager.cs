/*
 * Wraps the social services in a singleton that lasts across scenes: Awake activates the Google
 * Play Games platform, Start signs the user in, and the public methods show leaderboards and
 * achievements, report a score and mark achievements complete. When the user is not signed in,
 * showing a UI first opens a loading popup and authenticates; the callback shows the UI only if
 * the user is then authenticated, and hides the popup either way.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class SocialPlatformManager : Singleton<SocialPlatformManager> {
	public const string BELA_PRAIA_ACHIEVEMENT = "ACHIEVEMENT_ID_PLACEHOLDER_1";
	public const string FLORESTA_VIDA_ACHIEVEMENT = "ACHIEVEMENT_ID_PLACEHOLDER_2";
	public const string CIDADE_ENSOLARADA_ACHIEVEMENT = "ACHIEVEMENT_ID_PLACEHOLDER_3";
	public const string COMPETICOES_QUENTES_ACHIEVEMENT = "ACHIEVEMENT_ID_PLACEHOLDER_4";
	public const string EXPLORADOR_DE_ESPORTES_ACHIEVEMENT = "ACHIEVEMENT_ID_PLACEHOLDER_5";
	public const string COLECIONADOR_ESPORTES_ACHIEVEMENT = "ACHIEVEMENT_ID_PLACEHOLDER_6";
	public const string DIA_DE_SORTE_ACHIEVEMENT = "ACHIEVEMENT_ID_PLACEHOLDER_7";
	public const string MESADA_ACHIEVEMENT = "ACHIEVEMENT_ID_PLACEHOLDER_8";
	public const string VENCEDOR_ACHIEVEMENT = "ACHIEVEMENT_ID_PLACEHOLDER_9";
	public const string RECORDISTA_ACHIEVEMENT = "ACHIEVEMENT_ID_PLACEHOLDER_10";

	/// <summary>
	/// Leaderboard id that UpdateScore passes to Social.ReportScore.
	/// </summary>
	private string scoreBoard = "LEADERBOARD_ID_PLACEHOLDER";

	/// <summary>
	/// Prefab that ShowLoadingPopup clones; objectLoading holds the live clone.
	/// </summary>
	[SerializeField]
	GameObject loading;

	private GameObject objectLoading;
    
    /// <summary>
    /// Activation runs in Awake so it precedes the Authenticate call in Start; DontDestroyOnLoad
    /// keeps this object when scenes change.
    /// </summary>
    void Awake() {
		PlayGamesPlatform.Activate();

		DontDestroyOnLoad(gameObject);
	}

	void Start() {
		Authenticate();
	}

	public void Authenticate() {
		Social.localUser.Authenticate(OnAuthenticate);
	}

	private void OnAuthenticate(bool success) {
	}

	private void ProcessLoadScores(IScore[] scores) {
		Debug.Log("Scores loaded");
	}

	public void ShowLoadingPopup() {
		// A popup still shown is destroyed first, so HideLoadingPopup leaves none behind.
		Destroy (objectLoading);
		objectLoading = Instantiate (loading);
	}

	public void HideLoadingPopup() {
		Destroy (objectLoading);

	}

	public void ShowLeaderboards() {
		// When signed out, the popup stays up until AuthenticateAndShowLeaderboard hides it,
		// whether sign-in succeeded or not.
		if (Social.localUser.authenticated) {

			Social.ShowLeaderboardUI();

		} else {

			ShowLoadingPopup ();
			Social.localUser.Authenticate (AuthenticateAndShowLeaderboard);	
			
		}
	}
	
	public void ShowAchievementsUI() {
		if (Social.localUser.authenticated) {

			Social.ShowAchievementsUI();

		} else {

			ShowLoadingPopup ();
			Social.localUser.Authenticate (AuthenticateAndShowAchievementsUI);	

		}
	}

	public void AuthenticateAndShowAchievementsUI(bool success) {
		Debug.Log ("AuthenticateAndShowAchievementsUI: " + success);

		// Checks authenticated rather than the success flag, then hides the popup in every case.
		if (Social.localUser.authenticated) {

			Social.ShowAchievementsUI();

		}


		HideLoadingPopup ();
	}

	public void AuthenticateAndShowLeaderboard(bool success) {
		Debug.Log ("AuthenticateAndShowLeaderboard: " + success);

		if (Social.localUser.authenticated) {

			Social.ShowLeaderboardUI();

		}

		HideLoadingPopup ();
	}


	 public void UpdateScore(int score) {		
		Social.ReportScore(score, scoreBoard, OnUpdateScore);
	}

	private void OnUpdateScore(bool success) {
	}

	public void ReportAchievementCompleted(string achievementId) {
		ReportAchievementCompleted (achievementId, AchievementReportCompleted);
	}

	/// <summary>
	/// Progress 100 marks the achievement complete; the one-argument overload passes a callback
	/// that ignores the result.
	/// </summary>
	public void ReportAchievementCompleted(string achievementId, System.Action<bool> onAchievementCompleted) {
		Social.ReportProgress (achievementId, 100, onAchievementCompleted);
	} 

	private void AchievementReportCompleted(bool result) {

	}
}
