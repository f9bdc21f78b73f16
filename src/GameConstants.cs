using UnityEngine;

/// <summary>
/// Static flags that hand state from one script to another; they outlive scene loads.
/// </summary>
public static class GameConstants
{
    public static bool StartMission, StartConversation, loadLevel, IsToPoliceStation, IsLevelCompleted, IsLevelFailed, clicked, FadeInOut;
    public static GameObject Suspects;
    public static int consectiveLeveComplete;
}
