/*
 * Types a fixed two-line exchange into a UI Text one character at a time, starting two seconds
 * after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class dialogForInvestigation : MonoBehaviour {
    public Text dialogsTexts;
    string[] dialogs = new string[] { "Officer\nPlease stse your name for record.", "Suspect\nMy name is Baker Shaw." };
    int i;
    int letter;
    // Use this for initialization
    void Start () {
        Invoke("StartTyping", 2f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void StartTyping()
    {
        StartCoroutine(Typing(0.1f));
    }

    /// <summary>
    /// Never ends: every waitTime seconds it shows one more character of dialogs[i], and it moves
    /// to the next line when the current one is complete. At 0.1 s per step a 30-character line
    /// takes 3 s. After the last line it keeps waiting without changing the text.
    /// </summary>
    IEnumerator Typing(float waitTime)
    {
        while (true)
        {
            yield return new WaitForSeconds(waitTime);
            if (i < dialogs.Length)
            {
                dialogsTexts.text = dialogs[i].Substring(0, ++letter);
                if (letter == dialogs[i].Length)
                {
                    i++;
                    letter = 0;
                }
            }
        }
    }
}
