/*
 * Runs a gameplay level from start to result. Start reads the saved current level, sets a
 * 500-second limit and sends an analytics start event. Update counts down only while
 * GameConstants.StartMission is true, which GamePlayPoliceStation.LoginClickBtn sets, and it
 * reacts to static GameConstants flags raised elsewhere by showing the complete or failed panel.
 * Those handlers save progress, show ads unless "Ads Removed" is 1, track consecutive wins for the
 * rating prompt and clear their flags. The button handlers reset shared static flags before
 * loading another scene, because static fields keep their values across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePlayController : MonoBehaviour
{

    /// <summary>
    /// Any outcome or pause hides HudSystem, and only Resume shows it again.
    /// </summary>
    public GameObject levelCompletePanel, levelFailedPanel, GamePausePanel, HudSystem, RatingPanel, buttonClick, loading;
    /// <summary>
    /// Only level 1 hides these objects. The other levels leave them as placed in the scene.
    /// </summary>
    public GameObject[] hotspots;
    int level;
    float remainingTime;
    public Text Timer;
    void Start()
    {
        level = PlayerPrefs.GetInt("Current Level", 0);
        // Levels outside 0 to 4 match no case, so remainingTime stays 0 and the timer fails the
        // level on the first frame after the mission starts.
        switch (level)
        {
            case 0:
              
                remainingTime = 500f;
                break;
            case 1:
                remainingTime = 500f;
                HideHotspots();
                break;
            case 2:
                remainingTime = 500f;
                break;
            case 3:
                remainingTime = 500f;
                break;
            case 4:
                remainingTime = 500f;
                break;
        }

        // The event name is "Level" followed by the index, so level 2 reports "Level2". The
        // Complete and Fail events build the same string, so all three match up.
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "Level" + level.ToString());

    }
    void HideHotspots()
    {
        for (int i = 0; i < hotspots.Length; i++)
        {
            hotspots[i].SetActive(false);
        }
    }



    void Update()
    {

        // Clearing StartMission on timeout keeps this branch from calling LevelFailed again on the
        // next frame.
        if (GameConstants.StartMission)
        {

            if (remainingTime > 0)
            {
                // Minutes and seconds are taken before the decrement, so the display lags one
                // frame. Example: remainingTime 500 shows 08:20.
                int minutes = Mathf.FloorToInt(remainingTime / 60);
                // Example: at 59.7 seconds, minutes is 0 and seconds is floor(59.7) = 59, so the
                // timer shows 00:59.
                int seconds = Mathf.FloorToInt(remainingTime - minutes * 60);
                remainingTime -= Time.deltaTime;
                Timer.text = string.Format("{0:00}:{1:00}", minutes, seconds);
               
            }
            else
            {
                GameConstants.StartMission = false;
                LevelFailed();
            }
        }
      
        // Completion is checked first, so it wins in a frame where both flags are set. Each
        // handler clears its own flag, so it runs only once.
        if (GameConstants.IsLevelCompleted)
        {
            LevelComplete();
        }
        else if (GameConstants.IsLevelFailed)
        {
            LevelFailed();
        }
    }

    void LevelComplete()
    {
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "Level" + level.ToString());
        // Progress moves forward only when the finished level is the highest one reached. With
        // highest 2, finishing level 2 stores 3, while finishing level 1 leaves it at 3.
        if (level == PlayerPrefs.GetInt("Highest Played Level", 0))
        {
            PlayerPrefs.SetInt("Highest Played Level", level + 1);
        }
        // Finishing level 4 rewrites the value the step above may have set to 5 back to 4.
        // LevelSelection.unlockLevels then loops up to that value over its lock array.
        if(level == 4)
        {
            PlayerPrefs.SetInt("Highest Played Level", level);
        }
        
        if (PlayerPrefs.GetInt("Ads Removed", 0) == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(1);
            ConsoliAds.Instance.ShowBanner(0);
        }

        // The rating panel appears only when this reaches exactly 2. LevelFailed, RatingNo and
        // FeedbackNo set it back to 0.
        GameConstants.consectiveLeveComplete += 1;

        if (GameConstants.consectiveLeveComplete == 2)
        {
            RatingPanel.SetActive(true);
        }
        levelCompletePanel.SetActive(true);
        
        GameConstants.IsLevelCompleted = false;
        HudSystem.SetActive(false);
        GameConstants.StartMission = false;
    }


    void LevelFailed()
    {
       
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail, "Level" + level.ToString());
        if (PlayerPrefs.GetInt("Ads Removed", 0) == 0)
        {
            print("failed");
            ConsoliAds.Instance.ShowInterstitial(1);
            ConsoliAds.Instance.ShowBanner(0);
        }
        // A failure breaks the winning streak, so the rating prompt needs two more wins in a row.
        GameConstants.consectiveLeveComplete = 0;
        levelFailedPanel.SetActive(true);
        GameConstants.IsLevelFailed = false;
        HudSystem.SetActive(false);
        GameConstants.StartMission = false;
    }
    public void Next()
    {

        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UI/UX:Game Play :Next Button Pressed");
        BtnClickSound();
        SceneManager.LoadSceneAsync("Level Selection");
        GameConstants.StartMission = false;
    }
    /// <summary>
    /// StartMission is assigned twice. The flags cleared after it are the ones
    /// GamePlayPoliceStation and other scene flows check.
    /// </summary>
    public void Menu()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UI/UX:Game Play :Menu Button Pressed");
        BtnClickSound();
        SceneManager.LoadSceneAsync("Main Menu");
        GameConstants.StartMission = false;
        GameConstants.StartMission = false;
        GameConstants.IsToPoliceStation = false;
        GameConstants.FadeInOut = false;
        GameConstants.loadLevel = false;
        GameConstants.clicked = false;
    }
    /// <summary>
    /// Pause set the global time scale to 0. It has to go back to 1 before leaving, or the main
    /// menu would start frozen.
    /// </summary>
    public void pauseMainMenuBtnClick()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("Main Menu");
        GameConstants.StartMission = false;
        GameConstants.IsToPoliceStation = false;
        GameConstants.FadeInOut = false;
        GameConstants.loadLevel = false;
        GameConstants.clicked = false;
        BtnClickSound();
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UI/UX:Pause Panel:Menu Button Pressed"); 
        if (PlayerPrefs.GetInt("Ads Removed", 0) == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(1);
        }
    }
    /// <summary>
    /// This reloads the same scene that LevelSelection loads. "Current Level" is not changed, so
    /// the same level starts again.
    /// </summary>
    public void Restart()
    {
        Time.timeScale = 1f;
        BtnClickSound();
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UI/UX:Game Play :Restart Button Pressed");
        loading.SetActive(true);
        SceneManager.LoadSceneAsync("Game Play 3");
        GameConstants.StartMission = false;
        GameConstants.IsToPoliceStation = false;
        GameConstants.FadeInOut = false;
        GameConstants.loadLevel = false;
        GameConstants.clicked = false;
    }
    public void pauseRestartBtnClick()
    {
        Time.timeScale = 1f;
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UI/UX:Pause Panel:Restart Button Pressed");
        loading.SetActive(true);
        GameConstants.StartMission = false;
        GameConstants.IsToPoliceStation = false;
        GameConstants.FadeInOut = false;
        GameConstants.loadLevel = false;
        GameConstants.clicked = false;
        SceneManager.LoadSceneAsync("Game Play 3");
        BtnClickSound();
        if (PlayerPrefs.GetInt("Ads Removed", 0) == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(1);
        }
    }
    public void Pause()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UI/UX:Pause Panel:Pause Button Pressed"); 
        GamePausePanel.SetActive(true);
        BtnClickSound();
        // This stops the AudioSource on this object. Resume calls Play, which starts the clip
        // again from the beginning.
        gameObject.GetComponent<AudioSource>().Stop();
        if (PlayerPrefs.GetInt("Ads Removed", 0) == 0)
        {
            ConsoliAds.Instance.ShowBanner(1);
        }
        HudSystem.SetActive(false);
        GamePausePanel.SetActive(true);
        // With the time scale at 0, Time.deltaTime is 0, so the countdown in Update stops until
        // Resume restores 1.
        Time.timeScale = 0f;
    }
    public void Resume()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UI/UX:Pause Panel:Resume Button Pressed");
        gameObject.GetComponent<AudioSource>().Play();
        BtnClickSound();
        HudSystem.SetActive(true);
        GamePausePanel.SetActive(false);
        Time.timeScale = 1f;
    }

    public void BtnClickSound()
    {
        buttonClick.GetComponent<AudioSource>().Play();
    }
    public void Rating()
    {
        
        buttonClick.GetComponent<AudioSource>().Play();
        // The rating link comes from the ad singleton's configuration, not from this class.
        Application.OpenURL(ConsoliAds.Instance.adIDList.gpRateUsURL);
    }
    public void RatingNo()
    {
       
        buttonClick.GetComponent<AudioSource>().Play();
        // Declining resets the streak, so the panel can only come back after two more wins in a
        // row.
        GameConstants.consectiveLeveComplete = 0;
    }
    public void FeedbackNo()
    {
        
        buttonClick.GetComponent<AudioSource>().Play();
        GameConstants.consectiveLeveComplete = 0;
    }

}
