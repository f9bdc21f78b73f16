/*
 * Runs the fade from two flags checked in Update. Fading in adds each frame's deltaTime to alpha,
 * so reaching opacity takes about one second of frame time, and fading out subtracts it the same
 * way. GameConstants.FadeInOut is true from the start of fading in until full opacity. At full
 * opacity, completeLevel is checked first, then GameConstants.loadLevel, and otherwise the image
 * fades back out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Full-screen fade image. Fades to opaque in about a second, then loads the next scene, completes
/// the level, or fades back out.
/// </summary>
public class fadeInOut : MonoBehaviour
{
    Image fadeImage;
    bool fadingIn, fadingOut, completeLevel;

    void Start()
    {
        fadeImage = GetComponent<Image>();
    }

    void Update()
    {
        Color color = fadeImage.color;
        if (fadingIn)
        {
            color.a += Time.deltaTime;
            if (color.a >= 1)
            {
                color.a = 1;
                fadingIn = false;
                GameConstants.FadeInOut = false;
                // completeLevel is never cleared, so any later fade on this object also completes
                // the level.
                if (completeLevel)
                {
                    GameConstants.IsLevelCompleted = true;
                }
                else if (GameConstants.loadLevel)
                {
                    SceneManager.LoadScene(GameConstants.IsToPoliceStation ? "Police Station" : "Game Play 3");
                }
                else
                {
                    fadingOut = true;
                }
            }
        }
        else if (fadingOut)
        {
            color.a -= Time.deltaTime;
            if (color.a <= 0)
            {
                color.a = 0;
                fadingOut = false;
            }
        }
        fadeImage.color = color;
    }

    public void StartFadingIn()
    {
        GameConstants.FadeInOut = true;
        fadingIn = true;
    }

    public void LevelCompleteFade()
    {
        completeLevel = true;
        StartFadingIn();
    }
}
