/*
 * Runs a city mission from the player object. On start it reads the saved level and, if
 * GameConstants.StartMission is set, shows that level's target objects and reveals one HUD marker.
 * Trigger volumes the player enters or leaves set shared GameConstants flags, fade toward the
 * police station, or show the pistol marker. Talking to the suspect in GameConstants.Suspects
 * freezes the player. Ending the talk either fails the level or releases the suspect.
 * ArrestAnimation stages an arrest whose result depends on the name of the suspect's first child
 * and arrives later through timed Invoke calls. Scene loading is split so that activation waits
 * for ActivateScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FK.DialogueScript;
using CnControls;
using PopulationEngine;
using GameAnalyticsSDK;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.AI;

public class GamePlayCity : MonoBehaviour {

    public fadeInOut fadeInOutImg;
    public ConversationScript conversationManager;

    public GameObject wireLess;
    public GameObject AiCar;
    public GameObject controller;
    public GameObject firstCutScene;
    public GameObject confirmingTarget;
    public GameObject hintManager;
    public GameObject policeStationParticles;
    public GameObject indicators;
    public GameObject animationCamera;
    public GameObject playerCamera;
    public GameObject gun;
    public GameObject gun2;
    public GameObject hudSystem;
    public GameObject controlls;
    public GameObject SuspeciousPerson;
    public GameObject carPoint;
    public GameObject murderThings;
    public GameObject joyStick;
    public GameObject hand1;
    public GameObject hand2;
    public GameObject lookat;
    public GameObject timer;
    public GameObject dialog;
    public GameObject murdePaceParticle;
    public GameObject pistolParticle;
    public GameObject information;

    public GameObject[] levelsDestinations;
    public GameObject[] offScreenIndicators;
    public GameObject[] suspeciousPerson;
    public GameObject[] aiCars;
    public GameObject[] huds;
    public GameObject[] padestrains;
    public GameObject[] targets;

    public bool lookAtStart;
    public bool myBool;

    int level;
    AsyncOperation async;

    /// <summary>
    /// Starts the coroutine by its string name, so it can also be stopped by that name.
    /// </summary>
    public void StartLoading() {
        StartCoroutine("load");
    }

    IEnumerator load() {
        Debug.LogWarning("ASYNC LOAD STARTED - DO NOT EXIT PLAY MODE UNTIL SCENE LOADS... UNITY WILL CRASH");
        // The request is stored in async because ActivateScene needs it later. async is null until
        // this line has run, so ActivateScene must not be called before StartLoading.
        async = Application.LoadLevelAsync("Police Station");
        // With activation held back, the scene loads in the background but does not replace the
        // current one. The awaited operation does not finish until ActivateScene sets this flag to
        // true.
        async.allowSceneActivation = false;

        yield return async;
    }

    public void ActivateScene() {
        async.allowSceneActivation = true;
    }

    void Start() {
        // Only objects active at this moment with the tag are collected. StartInteracting later
        // turns on their colliders and motors.
        padestrains = GameObject.FindGameObjectsWithTag("Padestrain");
        // The saved level defaults to 0 when nothing has been stored.
        level = PlayerPrefs.GetInt("Current Level", 0);

        if (GameConstants.StartMission) {
            policeStationParticles.SetActive(false);
            timer.SetActive(true);
            hintManager.GetComponent<mInGameHints>().MissionStarted();
            GameConstants.StartConversation = false;

            // The level picks which target and which HUD entry to show. For example, level 2
            // activates targets[1] and sets Huds[6] to full alpha with its distance shown. Level
            // values without a case activate nothing here.
            switch (level) {
                case 0:
                    targets[0].SetActive(true);
                    hudSystem.GetComponent<bl_HudManager>().Huds[3].m_Color.a = 1;
                    hudSystem.GetComponent<bl_HudManager>().Huds[3].ShowDistance = true;
                    break;


                case 1:
                    hudSystem.GetComponent<bl_HudManager>().Huds[4].m_Color.a = 1;
                    hudSystem.GetComponent<bl_HudManager>().Huds[4].ShowDistance = true;
                    murderThings.SetActive(true);
                    break;


                case 2:
                    targets[1].SetActive(true);
                    hudSystem.GetComponent<bl_HudManager>().Huds[6].m_Color.a = 1;
                    hudSystem.GetComponent<bl_HudManager>().Huds[6].ShowDistance = true;
                    murderThings.SetActive(true);
                    break;


                case 4:
                    targets[2].SetActive(true);
                    hudSystem.GetComponent<bl_HudManager>().Huds[7].m_Color.a = 1;
                    hudSystem.GetComponent<bl_HudManager>().Huds[7].ShowDistance = true;
                    break;
            }
        }
        else {
            print("Start Loading other scene");
        }
    }

    void Update() {
        if (lookAtStart) {
            // lookAtStart is set only by ArrestAnimation, so from then on this object turns toward
            // the suspect every frame.
            transform.LookAt(SuspeciousPerson.transform);
        }
    }

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.CompareTag("Police Station")) {
            GameConstants.loadLevel = true;
            GameConstants.IsToPoliceStation = true;

            fadeInOutImg.StartFadingIn();
            controlls.SetActive(false);
            hudSystem.SetActive(false);

        }
        else if (other.gameObject.CompareTag("Police station level")) {
            GameConstants.IsLevelCompleted = true;

        }
        else if (other.gameObject.CompareTag("Trigger for pistol")) {
            dialog.SetActive(true);
            // The dialog is hidden again after 3 seconds through HideDialog.
            Invoke("HideDialog", 3f);
            hudSystem.GetComponent<bl_HudManager>().Huds[5].m_Color.a = 1;
            hudSystem.GetComponent<bl_HudManager>().Huds[5].ShowDistance = true;
        }
    }

    void HideDialog() {
        dialog.SetActive(false);
    }

    /// <summary>
    /// This undoes what entering the pistol trigger did, hiding Huds[5] and its distance again.
    /// </summary>
    private void OnTriggerExit(Collider other) {
        if(other.gameObject.CompareTag("Trigger for pistol")) {
            hudSystem.GetComponent<bl_HudManager>().Huds[5].m_Color.a = 0;
            hudSystem.GetComponent<bl_HudManager>().Huds[5].ShowDistance = false;
        }
    }

    public void StartConversation() {
        hand1.SetActive(false);
        hand2.SetActive(false);
        GameConstants.clicked = true;
        hudSystem.SetActive(false);
        // The joystick is released as if the pointer had lifted, before the controls are hidden
        // below.
        joyStick.GetComponent<SimpleJoystick>().OnPointerUp();
        // carPoint is detached so it stays where it is in the world while the player is frozen.
        // StopConversation parents it to the player again.
        carPoint.transform.SetParent(null);
        SuspeciousPerson = GameConstants.Suspects;
        SuspeciousPerson.GetComponent<Animator>().SetBool("stopHere", false);
        SuspeciousPerson.GetComponent<Animator>().SetBool("startConversation", true);
        GetComponent<CapsuleCollider>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;
        controlls.SetActive(false);
        // This reads child 0, so the suspect must have at least one child. The same child's name
        // decides the outcome in StopConversation and Investigating.
        print(SuspeciousPerson.name + SuspeciousPerson.transform.GetChild(0).gameObject.name);
    }

    public void StopConversation() {
        // A first child named "target" fails the level 1.5 seconds after talking ends. Any other
        // suspect walks off, and 5 seconds later the pedestrians resume and the suspect is hidden.
        if (SuspeciousPerson.transform.GetChild(0).gameObject.name == "target") {
            Invoke("LevelFailed", 1.5f);
        }
        else {
            Invoke("StartInteracting", 5);
            Invoke("HideSuspect", 5);
            hudSystem.SetActive(true);
            carPoint.transform.SetParent(this.gameObject.transform);
            // After reparenting to the player, this places the car point 50 units to the player's
            // side.
            carPoint.transform.localPosition = new Vector3(50, 0, 0);
            SuspeciousPerson.GetComponent<Animator>().SetBool("startConversation", false);
            SuspeciousPerson.GetComponent<Animator>().SetTrigger("startWalking");
            controlls.SetActive(true);
            GetComponent<CapsuleCollider>().enabled = true;
            GetComponent<Rigidbody>().isKinematic = false;
        }
    }

    /// <summary>
    /// Every collected pedestrian must have a BoxCollider and an NPCMotor, or GetComponent returns
    /// null here.
    /// </summary>
    void StartInteracting() {
        for (int i = 0; i < padestrains.Length; i++) {
            padestrains[i].GetComponent<BoxCollider>().enabled = true;
            padestrains[i].GetComponent<NPCMotor>().enabled = true;
            
        }
        GameConstants.StartConversation = false;
    }

    void HideSuspect() {
        SuspeciousPerson.SetActive(false);
    }

    public void ArrestAnimation() {
        SuspeciousPerson.GetComponent<Animator>().SetBool("startConversation", false);
        SuspeciousPerson.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        SuspeciousPerson = GameConstants.Suspects;
        SuspeciousPerson.GetComponent<Animator>().SetTrigger("kneeDown");
        transform.LookAt(SuspeciousPerson.transform);
        SuspeciousPerson.GetComponent<LookAt>().target = carPoint.transform;
        GetComponent<Animator>().SetTrigger("Aiming");
        // The AI car is sent to carPoint, and the kneeling suspect is made to look at the same
        // point.
        AiCar.GetComponent<NavigationAi>()._destination = carPoint.transform;
        AiCar.SetActive(true);
        animationCamera.SetActive(true);
        gun2.SetActive(false);
        gun.SetActive(true);
        lookAtStart = true;
        GetComponent<Rigidbody>().isKinematic = true;
        StartArrestWalk();
    }

    void StartArrestWalk() {
        // Investigating runs 3 seconds after the arrest starts. Its verdict follows 5 seconds
        // later, so the outcome is flagged 8 seconds after ArrestAnimation.
        Invoke("Investigating",3);        
    }

    void Investigating() {
        confirmingTarget.SetActive(true);
        hudSystem.SetActive(false);
        // Arresting a suspect whose first child is named "target" completes the level. Any other
        // suspect fails it.
        if (SuspeciousPerson.transform.GetChild(0).gameObject.name == "target") {
            Invoke("LevelComplete", 5);
        }
        else {
            //the person is wrong
            Invoke("LevelFailed", 5);
        }
    }

    void LevelComplete() {
        GameConstants.IsLevelCompleted = true;
    }

    void LevelFailed() {
        GameConstants.IsLevelFailed = true;
    }
}
