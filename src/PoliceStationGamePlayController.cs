/*
 * Drives the gameplay scene's result panels, pause and navigation buttons. Start caches the
 * current level. LevelComplete and LevelFailed then open their panels, update the unlocked level
 * and the win streak, and show ads while the "Ads Removed" pref is 0. Pause sets timeScale to 0,
 * and Resume and the pause panel's handlers set it back to 1. The menu and restart handlers also
 * clear five shared GameConstants flags, so the next scene does not start with a mission or
 * conversation in progress.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Advertisements;
using GameAnalyticsSDK;

public class PoliceStationGamePlayController : MonoBehaviour {
    public GameObject levelCompletePanel, levelFailedPanel,GamePausePanel,HudSystem,RatingPanel;
	public GameObject btnClick,loading;
	/// <summary>
	/// Level index read once in Start; LevelComplete compares it with the highest unlocked level.
	/// </summary>
	int level;
	// Use this for initialization
	void Start () {
		level = PlayerPrefs.GetInt ("Current Level");
		// The null check skips hiding the banner when no ad instance exists in this scene.
		if (PlayerPrefs.GetInt ("Ads Removed") == 0 && ConsoliAds.Instance != null) {
			ConsoliAds.Instance.HideBanner ();
		}
	}

	void LevelComplete()
	{
		// Progress advances only when the finished level is the newest one reached; finishing
		// level 2 while the highest is 5 leaves it at 5.
		if (level == PlayerPrefs.GetInt ("Highest Played Level")) {
			PlayerPrefs.SetInt ("Highest Played Level", level + 1);
		}
		if (PlayerPrefs.GetInt ("Ads Removed") == 0) {
			ConsoliAds.Instance.ShowInterstitial (1);
			ConsoliAds.Instance.ShowBanner (0);
		}
		// Win streak kept in a static field across scenes: only the exact count of 3 opens the
		// rating panel, so a streak of 2 becomes 3 and shows it, while a fourth win without a
		// reset shows nothing. LevelFailed, RatingNo and FeedbackNo reset it to 0.
		GameConstants.consectiveLeveComplete += 1;
		if(GameConstants.consectiveLeveComplete ==3)
			RatingPanel.SetActive (true);
		levelCompletePanel.SetActive (true);
		// Clearing StartMission turns off mission-gated checks such as StartConversation's
		// collision handler.
		GameConstants.StartMission = false;
	}
	void LevelFailed()
	{
		if (PlayerPrefs.GetInt ("Ads Removed") == 0) {
			print ("failed");
			ConsoliAds.Instance.ShowInterstitial (1);
			ConsoliAds.Instance.ShowBanner (0);
		}
		levelFailedPanel.SetActive (true);
		GameConstants.StartMission = false;
		GameConstants.consectiveLeveComplete = 0;
	}

	public void Pause()
	{
		BtnClickSound ();
		GameAnalytics.NewDesignEvent ("UI/UX:Pause Panel:Pause Button Pressed");
		GamePausePanel.SetActive (true);
		// Stops this object's own AudioSource; Resume calls Play, which starts the clip again from
		// its beginning.
		GetComponent<AudioSource> ().Stop ();
		if (PlayerPrefs.GetInt ("Ads Removed") == 0) {
			ConsoliAds.Instance.ShowBanner (1);
		}
		// A time scale of 0 freezes physics and deltaTime-driven motion until Resume, or the pause
		// panel's menu or restart, sets it back to 1.
		Time.timeScale = 0;
	}
	public void Next()
	{
		// Only StartMission is cleared here; the menu and restart handlers clear four more flags.
		SceneManager.LoadScene ("Level Selection");
		GameConstants.StartMission = false;
	}
	public void Menu()
	{
		BtnClickSound ();
		GameAnalytics.NewDesignEvent ("UI/UX:Game Play :Menu Button Pressed");
		// Leaves timeScale untouched; pauseMainMenuBtnClick is the variant that restores it to 1
		// first.
		SceneManager.LoadSceneAsync("Main Menu");
		GameConstants.StartMission = false;
		GameConstants.StartMission = false;
		GameConstants.IsToPoliceStation = false;
		GameConstants.FadeInOut = false;
		GameConstants.loadLevel = false;
		GameConstants.clicked = false;
	}
	public void pauseMainMenuBtnClick()
	{
		// timeScale is global and survives scene loads, so without this the main menu would open
		// frozen at 0.
		Time.timeScale = 1;
		BtnClickSound ();
		SceneManager.LoadScene("Main Menu");
		GameConstants.StartMission = false;
		GameConstants.IsToPoliceStation = false;
		GameConstants.FadeInOut = false;
		GameConstants.loadLevel = false;
		GameConstants.clicked = false;
		GameAnalytics.NewDesignEvent ("UI/UX:Pause Panel:Menu Button Pressed");

		if (PlayerPrefs.GetInt ("Ads Removed") == 0) {
			ConsoliAds.Instance.ShowInterstitial (1);
		}
	}
	public void Restart()
	{
		BtnClickSound ();
		// Shows the loading overlay while "Game Play 3" loads asynchronously; Single mode unloads
		// the current scene.
		loading.SetActive (true);
		GameAnalytics.NewDesignEvent ("UI/UX:Game Play :Restart Button Pressed");
		SceneManager.LoadSceneAsync ("Game Play 3", LoadSceneMode.Single);
		GameConstants.StartMission = false;
		GameConstants.IsToPoliceStation = false;
		GameConstants.FadeInOut = false;
		GameConstants.loadLevel = false;
		GameConstants.clicked = false;
	}
	public void pauseRestartBtnClick()
	{
		Time.timeScale = 1;
		loading.SetActive (true);
		BtnClickSound ();
		GameAnalytics.NewDesignEvent ("UI/UX:Pause Panel:Restart Button Pressed");
		GameConstants.StartMission = false;
		GameConstants.IsToPoliceStation = false;
		GameConstants.FadeInOut = false;
		GameConstants.loadLevel = false;
		GameConstants.clicked = false;

		SceneManager.LoadSceneAsync("Game Play 3",LoadSceneMode.Single);
		if (PlayerPrefs.GetInt ("Ads Removed") == 0) {
			ConsoliAds.Instance.ShowInterstitial (1);
		}
	}
	public void Resume()
	{
		GameAnalytics.NewDesignEvent ("UI/UX:Pause Panel:Resume Button Pressed");
		BtnClickSound ();
		GetComponent<AudioSource> ().Play ();
		GamePausePanel.SetActive (false);
		Time.timeScale = 1;
	}
	public void BtnClickSound()
	{
		btnClick.GetComponent<AudioSource> ().Play ();
	}


	public void Rating()
	{
		// Opens the rate-us address held in the ad singleton's ID list.
		Application.OpenURL(ConsoliAds.Instance.adIDList.gpRateUsURL);
	}
	public void RatingNo()
	{
		// Declining the prompt resets the streak, so the panel can open again after three more
		// wins in a row.
		GameConstants.consectiveLeveComplete = 0;
	}
	public void FeedbackNo()
	{
		GameConstants.consectiveLeveComplete = 0;
	}
}
