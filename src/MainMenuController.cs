/*
 * Controls the main menu: banner ads, the exit dialog, signup routing and ad-removal purchases.
 * Every ad call checks that "Ads Removed" is 0 first. SignupPanelActivation shows the signup panel
 * only until hasSignedup is saved, then goes straight to level selection. Update polls the ad flag
 * each frame, so the remove-ads button hides as soon as the flag becomes 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;



public class MainMenuController : MonoBehaviour
{
    
    public GameObject signupPanel, exitPanel, clickSound,removeds,canvas;    
    void Start()
    {
        // A pause in gameplay can leave the time scale at 0, so it is reset here when the menu
        // starts.
        Time.timeScale = 1f;
        if (PlayerPrefs.GetInt("Ads Removed", 0) == 0)
        {
            ConsoliAds.Instance.ShowBanner(0);
        }
        else
        {
            removeds.SetActive(false);
        }
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape does nothing while the signup panel is open. Otherwise it hides the main
            // canvas behind the exit panel, and ExitNo shows the canvas again.
            if (!signupPanel.activeInHierarchy)
            {
                exitPanel.SetActive(true);
                clickSound.GetComponent<AudioSource>().Play();
                canvas.SetActive(false);
                if (PlayerPrefs.GetInt("Ads Removed", 0) == 0)
                {
                    ConsoliAds.Instance.ShowInterstitial(0);
                }
            }
           
           
        }
        if (PlayerPrefs.GetInt("Ads Removed", 0) == 1)
        {
            removeds.SetActive(false);
        }

    }

    public void LoadLevelSelection()
    {
        clickSound.GetComponent<AudioSource>().Play();
        if (PlayerPrefs.GetInt("Ads Removed", 0) == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(0);
        }

        SceneManager.LoadSceneAsync("Level Selection");
    }
    public void SignupPanelActivation()
    {
        clickSound.GetComponent<AudioSource>().Play();
        if (PlayerPrefs.GetInt("hasSignedup", 0) == 0)
        {
            signupPanel.SetActive(true);
        }
        else
        {
            LoadLevelSelection();
        }
        
    }
    public void ExitGame()
    {
        clickSound.GetComponent<AudioSource>().Play();
        Application.Quit();        
    }
    public void MoreApps()
    {      
        clickSound.GetComponent<AudioSource>().Play();
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }
    void Click()
    {
        clickSound.GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// The product name comes from the caller, such as a button event argument, and goes to the
    /// purchase plugin unchanged.
    /// </summary>
    public void RemoveAds(string name)
    {
        clickSound.GetComponent<AudioSource>().Play();
        IAPPlugin.BuyProduct(name);
    }

    public void RestoreAds()
    {
        clickSound.GetComponent<AudioSource>().Play();
        IAPPlugin.RestorePurchases();
    }
    
    public void ExitNo()
    {
        canvas.SetActive(true);
    }
}
