/*
 * Drives the police-station part of a level through trigger volumes and a login step. Reaching the
 * login point freezes the player view and opens the login panel, prefilled with the name and
 * password that LoginSystem.signup saved. LoginClickBtn then starts the mission, shows the
 * objective for the current level and opens either the investigation-room path (levels 2 and 3) or
 * the exit point. Those triggers set GameConstants flags and start a fade through fadeInOutImage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePlayPoliceStation : MonoBehaviour
{
    int level;
    public GameObject loginPanel, controls;
  public  GameObject playerCamera, animationCamera;
    public GameObject objectives;
    public GameObject investigationRoomPathParticle;
    public GameObject dialogSystem;
    public GameObject exitPoint;
    public GameObject suspects;
    public GameObject joyStick;
    public fadeInOut fadeInOutImage;
    public Text Objective;
    public  Text userName, password;
    /// <summary>
    /// The level index selects an entry here. Five entries cover levels 0 to 4, the same range as
    /// the switch in GamePlayController.Start.
    /// </summary>
    string[] objectivesTexts = { "Find the fake snitch, bring him/her in.\n Hint: Ask about any suspecious activity" + " \n he/she won't know about our agent \"Wiskey The Dog\"", "Go to murder place and recover the murder weapon.", "Interrogate the fake snitch for other suspects and bring him/her in police station", "Interrogate our suspect.", "Arrest the target." };

    void Start()
    {
      
        // This replaces whatever camera the inspector assigned with the scene object named "Main
        // Camera".
        playerCamera = GameObject.Find("Main Camera");
        level = PlayerPrefs.GetInt("Current Level", 0);
        userName.text = PlayerPrefs.GetString("name",null);
        password.text = PlayerPrefs.GetString("password",null);
        GameConstants.loadLevel = false;
      
    }
    void Update()
    {
       
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("login point"))
        {
           
            // Copying the pose makes the animation camera start exactly where the player camera
            // was before the swap.
            animationCamera.transform.position = playerCamera.transform.position;
            animationCamera.transform.rotation = playerCamera.transform.rotation; 
            // Releasing the joystick by hand keeps a held input from moving the player once the
            // controls are hidden.
            joyStick.GetComponent<CnControls.SimpleJoystick>().OnPointerUp();
            loginPanel.SetActive(true);
            // Deactivating the trigger object means each of these volumes fires only once.
            other.gameObject.SetActive(false);
            playerCamera.SetActive(false);
            controls.SetActive(false);
        }
        else if (other.gameObject.CompareTag("Exit"))
        {
            GameConstants.IsToPoliceStation = false;
            GameConstants.loadLevel=true;
            other.gameObject.SetActive(false);
            fadeInOutImage.StartFadingIn();
        }
        else if(other.gameObject.CompareTag("Investigation Room") && GameConstants.StartMission)
        {

            // This matches LoginClickBtn, which shows the investigation path only for levels 2 and
            // 3. Other levels ignore this room.
            if (level ==2 || level==3)
            {
                other.gameObject.SetActive(false);
                investigationRoomPathParticle.SetActive(false);
                fadeInOutImage.StartFadingIn();
            }
            
        }
        
    }

    public void LoginClickBtn()
	{

        // A level outside 0 to 4 throws an index-out-of-range exception here, before the mission
        // flag is set.
        Objective.text = objectivesTexts[level]; 
        suspects.SetActive(true);
        objectives.SetActive(true);
        GameConstants.StartMission = true;

        if (level == 2 || level == 3)
        {
            investigationRoomPathParticle.SetActive(true);
        }
        else
        {
           
            exitPoint.SetActive(true);
        }
        
    }
    public void levelComplete()
    {
        fadeInOutImage.LevelCompleteFade();
    }
}
