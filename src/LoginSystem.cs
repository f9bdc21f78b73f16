/*
 * Handles the signup panel. signup lowercases and trims both inputs, saves them with the
 * hasSignedup flag when each is at least 6 characters, then loads level selection. Otherwise it
 * clears the fields and shows a hint in the placeholder.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;



public class LoginSystem : MonoBehaviour
{
    public string pass;
    public string actualPass;
    public string name;
    public string actualName;
    public UnityEvent onDone;
    public GameObject playerCamera, controls;
    public GameObject wrongPassword;
    public GameObject fadeInOutImage;
    public InputField password;
    public InputField userName;
    public Text maskOutput;
     string[] maskArray = new string[18];



    // Use this for initialization
    void Start()
	{
        pass = string.Empty;
        name = string.Empty;
    }
    public void signup()
    {
        name = userName.text.ToLower().Trim();
        
        pass = password.text.ToLower().Trim();

        // Example: "  Agent7 " becomes "agent7", which has length 6 and passes the check. "agent"
        // has length 5 and is rejected.
        if (name.Length > 5 && pass.Length > 5)
        {
            Debug.Log("password here");
            // GamePlayPoliceStation.Start reads these keys back to prefill its login fields.
            PlayerPrefs.SetString("name", name);
            PlayerPrefs.SetString("password", pass);
            PlayerPrefs.SetInt("hasSignedup", 1);
            loadLevelSelection();
        }
        else
        {
            // The hint goes into the placeholder, so it shows only because the input text is
            // cleared just below.
            userName.placeholder.GetComponent<Text>().text = "User Name and Password Should be greater then 6 characters";
            pass=string.Empty;
            name=string.Empty;
            userName.text = string.Empty;
            password.text = string.Empty;
        }
    }
    public void loadLevelSelection()
    {
        SceneManager.LoadSceneAsync("Level Selection");
    }
   
}
