/*
 * Stops a walking NPC for a conversation when the player collides with it during a mission. The
 * collision handler records the NPC as GameConstants.Suspects, hides the player controls and sets
 * the NPC's stop animation. It then starts a looping two-hand tap hint and disables the listed
 * pedestrians. When the player leaves the trigger, controls and walking return and the shared
 * conversation flag is cleared.
 */
using UnityEngine;
using PopulationEngine;

public class StartConversation : MonoBehaviour {
    /// <summary>
    /// Found by tag once in Start; with no active Player-tagged object the .transform access
    /// throws.
    /// </summary>
    Transform Player;
    public bool isInTrigger;
    public GameObject controlls,hand1,hand2,clickText,clickText1,clickText2;
    public GameObject[] padestrains;
	// Use this for initialization
	void Start () {
        Player = GameObject.FindGameObjectWithTag("Player").transform;
    }
	
	// Update is called once per frame
	void Update () {
        // During a conversation the NPC turns to face the player every frame.
        if (isInTrigger)
        {
            gameObject.transform.LookAt(Player);
        }
    }
    void OnCollisionEnter(Collision other)
    {
        // Requires no conversation already running, a mission in progress, a level other than 1,
        // and the Player tag. The shared StartConversation flag keeps a second NPC from starting
        // one at the same time.
        if (!GameConstants.StartConversation && GameConstants.StartMission && PlayerPrefs.GetInt("Current Level") != 1 && other.gameObject.CompareTag("Player"))
        {
            print("start conversation");
            GameConstants.Suspects = this.gameObject;
            // Disabling the box collider keeps this NPC from entering the handler again.
            GetComponent<BoxCollider>().enabled = false;
            other.gameObject.transform.LookAt(this.gameObject.transform);
            controlls.SetActive(false);
            GameConstants.StartConversation = true;
            this.GetComponent<Animator>().SetBool("stopHere", true);
            isInTrigger = true;
            GameConstants.clicked = false;

            // The "Clicked" pref limits the tap-text hint to the first conversation ever on this
            // device.
            if (PlayerPrefs.GetInt("Clicked") == 0)
            {
                clickText.SetActive(true);
                clickText1.SetActive(true);
                PlayerPrefs.SetInt("Clicked", 1);
            }
            ClickStart();
            HideColliders();
        }
    }

    void ClickStart()
    {
        // ClickStart, ClickInfo and Click2 loop through Invoke: hand1 shows for 1 s, then hand2
        // for 1 s, a 2 s cycle that repeats until GameConstants.clicked is true, which hides both
        // hands.
        if (GameConstants.clicked == false)
        {
            Debug.Log("Clicked ???");
            ClickInfo();
        }
        else
        {
            Debug.Log(" yes Clicked ???");
            hand2.SetActive(false);
            hand1.SetActive(false);
        }
    }

    void ClickInfo()
    {
        hand2.SetActive(false);
        hand1.SetActive(true);
        Invoke("Click2", 1f);
    }
    void Click2()
    {
        hand2.SetActive(true);
        hand1.SetActive(false);
        Invoke("ClickStart", 1f);
    }

    /// <summary>
    /// Clears the conversation flag so another NPC can start one; the pedestrians disabled by
    /// HideColliders stay disabled.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            controlls.SetActive(true);
            this.GetComponent<Animator>().SetTrigger("startWalking");
            isInTrigger = false;
            GameConstants.StartConversation = false;
        }
    }

    void HideColliders()
    {
        // Each pedestrian entry needs both a BoxCollider and an NPCMotor, or the null GetComponent
        // result throws.
        for (int pade = 0; pade < padestrains.Length; pade++)
        {
            padestrains[pade].GetComponent<BoxCollider>().enabled = false;
            padestrains[pade].GetComponent<NPCMotor>().enabled = false;
        }
    }
}
