using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the current level's character hints and portraits when the mission starts.
/// </summary>
public class mInGameHints : MonoBehaviour
{
    public LevelHints[] levelHints;
    public Text[] hint1Texts, hint2Texts;
    public Image[] characterImages;

    public void MissionStarted()
    {
        int level = PlayerPrefs.GetInt("Current Level", 0);
        for (int i = 0; i < levelHints[level].characters.Length; i++)
        {
            hint1Texts[i].text = levelHints[level].characters[i].Hint1;
            hint2Texts[i].text = levelHints[level].characters[i].Hint2;
            characterImages[i].sprite = levelHints[level].characters[i].characterImage;
        }
    }
}
