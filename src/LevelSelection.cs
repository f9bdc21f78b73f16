/*
 * Shows level buttons and loads the chosen level. Start unlocks every level up to the saved
 * highest played level. selectLevel saves "Current Level" only for an unlocked entry. LoadLevel
 * starts loading the gameplay scene asynchronously and fills the loading bar in Update.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class LevelSelection : MonoBehaviour
{

    public GameObject nextbtn, loadingPanel;
    public GameObject clickButton;
    private int levelSelected;
    private AsyncOperation AO;
    public GameObject[] locks;
    bool loading;
    void Start()
    {
        levelSelected = PlayerPrefs.GetInt("Highest Played Level", 0); //getting saved level
        unlockLevels(levelSelected);
    }

    private void Update()
    {
        if (loading==true)
        {
            // The bar grows by elapsed time, so it is full after about one second of frames. The
            // loading flag is then cleared.
            loadingPanel.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount += Time.deltaTime;
            if (loadingPanel.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount==1)
            {
                loading = false;
            }
        }
    }
    public void selectLevel(int selectedLevel = 0)
    {
        
        // An active lock object means the level is locked. Picking it only hides the next button
        // and leaves "Current Level" unchanged.
        if (locks[selectedLevel].activeInHierarchy == false)
        {
            clickButton.GetComponent<AudioSource>().Play();
            PlayerPrefs.SetInt("Current Level", selectedLevel);
            nextbtn.SetActive(true);
        }
        else
        {
            nextbtn.SetActive(false);
        }
    }
    public void LoadLevel()
    {
        clickButton.GetComponent<AudioSource>().Play();
        loadingPanel.SetActive(true);

        AO=SceneManager.LoadSceneAsync("Game Play 3");
        loading = true;
    }
    public void backToMainMenu()
    {
        clickButton.GetComponent<AudioSource>().Play();
        SceneManager.LoadScene("Main Menu");
    }
    void unlockLevels(int highestLevel)
    {
        {
            // The bound is inclusive, so a highest level of 2 unlocks indexes 0, 1 and 2.
            for (int i = 0; i <= highestLevel; i++)
            {
                locks[i].SetActive(false);
            }
        }
    }
}
