/*
 * Drives the city scene level by level through the shared Play helpers: City loads it with a
 * chosen level and mission flag, Move sets the player's position and runs one frame so triggers
 * fire, and Run advances in 0.1-second frames. Each test then checks which objects are active, the
 * shared GameConstants flags, saved prefs and the captured console log. Timing asserts are split
 * around the moment a change happens, as in 4.8 and then 0.2 more seconds.
 */
using System.Linq;
using PopulationEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CityTests : Play
{
    static bl_HudInfo Hud(GamePlayCity city, int index) => city.hudSystem.GetComponent<bl_HudManager>().Huds[index];
    static GamePlayController Controller() => Find<GamePlayController>("Controller");

    /// <summary>
    /// A target or marker of -1 means none is active: for level 3 no index in either range equals
    /// -1, so every target and every marker must be off.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 3)]
    [InlineData(1, -1, 4)]
    [InlineData(2, 1, 6)]
    [InlineData(3, -1, -1)]
    [InlineData(4, 2, 7)]
    public void MissionStartShowsTheLevelsHintsTargetAndMarker(int level, int target, int marker)
    {
        var city = City(level);
        Assert.False(city.policeStationParticles.activeSelf);
        Assert.True(city.timer.activeSelf);
        var hints = city.hintManager.GetComponent<mInGameHints>();
        Assert.Equal($"Level {level + 1}, witness 2: ask the shopkeeper", hints.hint2Texts[1].text);
        Assert.Equal($"Witness {level + 1}.1", hints.characterImages[0].sprite.name);
        Assert.Equal(Enumerable.Range(0, 3).Select(i => i == target), city.targets.Select(t => t.activeSelf));
        // A hud counts as the marker only when it is fully opaque and shows distance, so only the
        // one at the marker index may meet both.
        Assert.Equal(Enumerable.Range(0, 8).Select(i => i == marker), city.hudSystem.GetComponent<bl_HudManager>().Huds.Select(h => h.m_Color.a == 1 && h.ShowDistance));
        Assert.Equal(level == 1 || level == 2, city.murderThings.activeSelf);
    }

    [Fact]
    public void MurderWeaponIsRevealedShownAndPickedUp()
    {
        var city = City(1);
        // The weapon is fetched before the move, since Murder Place is gone from the scene
        // afterwards.
        var beretta = GameObject.Find("Murder Place").GetComponent<HideMurderPlace>().beretta;
        Move(city, 0, 30);
        Assert.True(beretta.activeSelf && GameObject.Find("Pistol Area"));
        Assert.Null(GameObject.Find("Murder Place"));

        Move(city, 0, 33);
        Assert.True(city.dialog.activeSelf && Hud(city, 5).ShowDistance);
        Assert.Equal(1, Hud(city, 5).m_Color.a);
        Assert.True(beretta.GetComponent<TweenScale>().enabled);
        Assert.Null(GameObject.Find("Pistol Particle"));
        Run(3);
        Assert.False(city.dialog.activeSelf);
        Move(city, 0, 20);
        Assert.False(Hud(city, 5).ShowDistance);
        Assert.Equal(0, Hud(city, 5).m_Color.a);

        var touch = Find<TouchToHold>("Main Camera");
        // The tap is resolved by a ray from Main Camera in the stub's screen-point model; the
        // asserts below show that this point reaches the weapon.
        Input.Tap(new Vector3(0, 34, 0));
        Run(0.1f);
        Assert.False(beretta.activeSelf);
        Assert.True(touch.pistol.activeSelf && touch.policeStationPoint.activeSelf && !touch.actualPoint.activeSelf);
        Assert.Equal(new Vector3(0.25f, 0.25f, 0.25f), touch.pistol.transform.localScale);
        Assert.False(Hud(city, 4).ShowDistance);
        Assert.True(Controller().buttonClick.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TalkingToASuspectSwapsTapHintsThenLetsItWalkOff()
    {
        var city = City(0);
        var suspect = GameObject.Find("Pedestrian 1");
        var other = GameObject.Find("Pedestrian 2");
        // At x 20 the player meets Pedestrian 1, which becomes the current suspect, while the
        // other pedestrian's motor and collider are switched off during the talk.
        Move(city, 20, 0);
        Assert.Same(suspect, GameConstants.Suspects);
        Assert.True(suspect.GetComponent<Animator>().GetBool("stopHere"));
        Assert.False(city.controlls.activeSelf || other.GetComponent<NPCMotor>().enabled || other.GetComponent<BoxCollider>().enabled);
        Assert.True(city.hand1.activeSelf && !city.hand2.activeSelf);
        Run(1);
        Assert.True(city.hand2.activeSelf && !city.hand1.activeSelf);

        city.StartConversation();
        Run(2);
        Assert.False(city.hand1.activeSelf || city.hand2.activeSelf);
        Assert.True(suspect.GetComponent<Animator>().GetBool("startConversation"));
        Assert.False(city.GetComponent<CapsuleCollider>().enabled);

        city.StopConversation();
        Move(city, 0, 0);
        Assert.True(city.controlls.activeSelf && city.GetComponent<CapsuleCollider>().enabled);
        // The suspect is still there 4.9 seconds after the talk ends (one Move frame plus 4.8) and
        // gone by 5.1, so it walks off about five seconds later.
        Run(4.8f);
        Assert.True(suspect.activeSelf);
        Run(0.2f);
        Assert.False(suspect.activeSelf);
        Assert.True(other.GetComponent<NPCMotor>().enabled && other.GetComponent<BoxCollider>().enabled);
        Assert.False(GameConstants.StartConversation);
        Assert.False(Controller().levelFailedPanel.activeSelf);
    }

    [Fact]
    public void TalkingToTheCulpritFailsTheLevel()
    {
        var city = City(0);
        // In level 0 the pedestrian met at x -20 is the culprit, so ending that talk fails the
        // level between 1.4 and 1.6 seconds later.
        Move(city, -20, 0);
        city.StartConversation();
        city.StopConversation();
        Run(1.4f);
        Assert.False(Controller().levelFailedPanel.activeSelf);
        Run(0.2f);
        Assert.True(Controller().levelFailedPanel.activeSelf);
    }

    [Fact]
    public void NoTalkStartsInLevelOne()
    {
        var city = City(1);
        Move(city, 20, 0);
        Assert.False(GameConstants.StartConversation);
        Assert.True(city.controlls.activeSelf);
    }

    [Theory]
    [InlineData(-20, true)]
    [InlineData(20, false)]
    public void ArrestDecidesTheLevelEightSecondsLater(float suspectX, bool completes)
    {
        var city = City(0);
        Move(city, suspectX, 0);
        city.ArrestAnimation();
        Assert.True(GameConstants.Suspects.GetComponent<Animator>().GetBool("kneeDown"));
        Assert.True(city.animationCamera.activeSelf && city.gun.activeSelf && !city.gun2.activeSelf);
        // At 7.8 seconds the car has reached its point but no result is shown yet; by 8.1 the
        // result panel matches whether the arrested pedestrian was the culprit.
        Run(7.8f);
        Assert.Equal(city.carPoint.transform.position, city.AiCar.transform.position);
        Assert.False(Controller().levelCompletePanel.activeSelf || Controller().levelFailedPanel.activeSelf);
        Run(0.3f);
        Assert.True(city.confirmingTarget.activeSelf);
        Assert.Equal(completes, Controller().levelCompletePanel.activeSelf);
        Assert.Equal(!completes, Controller().levelFailedPanel.activeSelf);
    }

    [Fact]
    public void TimerCountsDownAndTimeOutFails()
    {
        City(0);
        Run(1.5f);
        // 08:18 is 498 seconds left; the 51 frames of 10 seconds below add 510 seconds, which runs
        // the clock out.
        Assert.Equal("08:18", Controller().Timer.text);
        for (int frame = 0; frame < 51; frame++) PlayerLoop.Frame(10);
        Assert.True(Controller().levelFailedPanel.activeSelf);
        Assert.False(GameConstants.StartMission);
        Assert.Contains("Analytics: Fail Level0", Log);
    }

    /// <summary>
    /// Rows: level 2 with highest 2 raises it to 3; level 1 never lowers a highest of 3; level 4
    /// with highest 4 stays at the cap of 4.
    /// </summary>
    [Theory]
    [InlineData(2, 2, 3)]
    [InlineData(1, 3, 3)]
    [InlineData(4, 4, 4)]
    public void CompletionUnlocksTheNextLevelCappedAtFour(int level, int highest, int unlocked)
    {
        PlayerPrefs.SetInt("Highest Played Level", highest);
        City(level);
        GameConstants.IsLevelCompleted = true;
        Run(0.1f);
        Assert.Equal(unlocked, PlayerPrefs.GetInt("Highest Played Level"));
    }

    [Fact]
    public void SecondWinInARowAsksForARatingAndFailureResetsTheStreak()
    {
        City(0);
        GameConstants.IsLevelCompleted = true;
        Run(0.1f);
        Assert.False(Controller().RatingPanel.activeSelf);
        Assert.Contains("Ads: interstitial 1", Log);
        // Removing ads before the second win shows that no ad line is logged from the mark taken
        // next onward.
        PlayerPrefs.SetInt("Ads Removed", 1);
        int log = Log.Length;
        GameConstants.IsLevelCompleted = true;
        Run(0.1f);
        Assert.True(Controller().RatingPanel.activeSelf && Controller().levelCompletePanel.activeSelf);
        Assert.DoesNotContain("Ads:", Log.Substring(log));
        GameConstants.IsLevelFailed = true;
        Run(0.1f);
        Assert.Equal(0, GameConstants.consectiveLeveComplete);
        Assert.True(Controller().levelFailedPanel.activeSelf);
    }

    [Fact]
    public void PoliceStationLevelTriggerCompletesTheLevel()
    {
        var city = City(0);
        // This trigger is tagged as the police station level; moving the player to z 50 next
        // completes the level within one frame.
        Scenes.Box<BoxCollider>(Scenes.Make("Station Level", null, "Police station level"), 0, 50, 2, true);
        Move(city, 0, 50);
        Run(0.1f);
        Assert.True(Controller().levelCompletePanel.activeSelf);
    }

    [Fact]
    public void HintPanelsGiveWayToTheInformationPanel()
    {
        var panels = City(0).hintManager.GetComponent<HideObjectivePanel>();
        // The first hint stays for about ten seconds: it is still shown at 9.9 and replaced by the
        // information panel by 10.1.
        Run(9.9f);
        Assert.True(panels.hint1.activeSelf && !panels.information.activeSelf);
        Run(0.2f);
        Assert.False(panels.hint1.activeSelf || panels.hint2.activeSelf);
        Assert.True(panels.information.activeSelf);

        panels.hint1.SetActive(true);
        // StartHide hides a reshown hint again within five seconds.
        panels.StartHide();
        Run(5);
        Assert.False(panels.hint1.activeSelf);
    }
}
