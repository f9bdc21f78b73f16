/*
 * Drives the police station scene and the travel between it and the city, then the result, pause
 * and rating buttons shared by both controllers. Station and City load a scene with a level and a
 * mission flag, Move runs a frame at a spot so the scene's triggers fire, and Press calls a
 * controller's handler by name. Fades and loads are checked by splitting Run around the expected
 * switch time.
 */
using System.Collections.Generic;
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StationTests : Play
{
    [Fact]
    public void LoginPointShowsSavedLoginAndLoginStartsTheMission()
    {
        PlayerPrefs.SetString("name", "detective");
        PlayerPrefs.SetString("password", "secret1");
        var station = Station(0);
        // The joystick is held down first, to show that reaching the login point releases it.
        station.joyStick.GetComponent<SimpleJoystick>().isPressed = true;
        // At z 10 the player reaches the login point: the panel opens with the saved name and
        // password, the animation camera moves to that spot, and the player camera and controls
        // are hidden.
        Move(station, 0, 10);
        Assert.True(station.loginPanel.activeSelf);
        Assert.Equal(("detective", "secret1"), (station.userName.text, station.password.text));
        Assert.Equal(new Vector3(0, 0, 10), station.animationCamera.transform.position);
        Assert.False(station.joyStick.GetComponent<SimpleJoystick>().isPressed);
        Assert.False(station.playerCamera.activeSelf || station.controls.activeSelf);

        station.LoginClickBtn();
        Assert.StartsWith("Find the fake snitch", station.Objective.text);
        Assert.True(station.suspects.activeSelf && station.objectives.activeSelf && GameConstants.StartMission);
        Assert.True(station.exitPoint.activeSelf);
    }

    [Theory]
    [InlineData(1, "Go to murder place and recover the murder weapon.", false)]
    [InlineData(3, "Interrogate our suspect.", true)]
    public void LoginOpensTheExitOrTheInvestigationRoomPathByLevel(int level, string objective, bool toInvestigationRoom)
    {
        var station = Station(level);
        station.LoginClickBtn();
        Assert.Equal(objective, station.Objective.text);
        Assert.Equal(toInvestigationRoom, station.investigationRoomPathParticle.activeSelf);
        Assert.Equal(!toInvestigationRoom, station.exitPoint.activeSelf);
    }

    [Fact]
    public void FadeCarriesThePlayerBetweenCityAndStation()
    {
        var city = City(0, false);
        // With no mission running, walking to z -20 in the city starts the fade; the scene is
        // unchanged at 0.5 seconds and is the station by 1.2, with both travel flags cleared.
        Move(city, 0, -20);
        Assert.True(GameConstants.FadeInOut);
        Assert.False(city.controlls.activeSelf || city.hudSystem.activeSelf);
        Run(0.5f);
        Assert.Equal("Game Play 3", Scene);
        Run(0.7f);
        Assert.Equal("Police Station", Scene);
        Assert.False(GameConstants.FadeInOut || GameConstants.loadLevel);

        var station = Find<GamePlayPoliceStation>("Player");
        // The exit point is switched on by hand, so stepping onto it at z -10 fades back to the
        // city.
        station.exitPoint.SetActive(true);
        Move(station, 0, -10);
        Run(1.2f);
        Assert.Equal("Game Play 3", Scene);
    }

    [Fact]
    public void BackgroundLoadOfTheStationWaitsForActivation()
    {
        var city = City(0, false);
        city.StartLoading();
        // Two seconds of waiting do not switch scenes; only ActivateScene lets the loaded station
        // take over.
        Run(2);
        Assert.Equal("Game Play 3", Scene);
        city.ActivateScene();
        Run(0.1f);
        Assert.Equal("Police Station", Scene);
    }

    [Fact]
    public void InterrogationFadesBackAndTypesTheDialogThenCompletesTheLevel()
    {
        var station = Station(2, true);
        var text = Find<Text>("Dialog Text");
        var shown = new List<string>();
        station.investigationRoomPathParticle.SetActive(true);
        // Stepping to x 10 takes the investigation room path, which hides its particles and starts
        // a fade.
        Move(station, 10, 0);
        Assert.False(station.investigationRoomPathParticle.activeSelf);
        Assert.True(GameConstants.FadeInOut);
        // Sampling after each 0.1-second run records every distinct text, so the partial lines
        // show that the dialog is typed out before the final suspect line.
        for (int frame = 0; frame < 100; frame++)
        {
            Run(0.1f);
            if (!shown.Contains(text.text)) shown.Add(text.text);
        }
        Assert.Equal("Police Station", Scene);
        Assert.Equal(0, station.fadeInOutImage.GetComponent<Image>().color.a);
        Assert.Contains("Officer\nPlease", shown);
        Assert.Contains("Officer\nPlease stse your name for record.", shown);
        Assert.Equal("Suspect\nMy name is Baker Shaw.", text.text);

        station.levelComplete();
        Run(1.2f);
        Assert.True(Find<GamePlayController>("Controller").levelCompletePanel.activeSelf);
    }

    [Theory]
    [InlineData(typeof(GamePlayController), "Next", "Level Selection", false)]
    [InlineData(typeof(GamePlayController), "Menu", "Main Menu", true)]
    [InlineData(typeof(GamePlayController), "Restart", "Game Play 3", true)]
    [InlineData(typeof(GamePlayController), "pauseMainMenuBtnClick", "Main Menu", true)]
    [InlineData(typeof(GamePlayController), "pauseRestartBtnClick", "Game Play 3", true)]
    [InlineData(typeof(PoliceStationGamePlayController), "Next", "Level Selection", false)]
    [InlineData(typeof(PoliceStationGamePlayController), "Menu", "Main Menu", true)]
    [InlineData(typeof(PoliceStationGamePlayController), "Restart", "Game Play 3", true)]
    [InlineData(typeof(PoliceStationGamePlayController), "pauseMainMenuBtnClick", "Main Menu", true)]
    [InlineData(typeof(PoliceStationGamePlayController), "pauseRestartBtnClick", "Game Play 3", true)]
    public void ResultButtonsLoadTheirScene(System.Type controller, string button, string scene, bool clearsTravel)
    {
        // Both travel flags are set first so each row can show whether its button clears them;
        // Next keeps them while the other buttons clear them, and every button leaves the time
        // scale at 1.
        Station(0, true);
        GameConstants.loadLevel = GameConstants.IsToPoliceStation = true;
        // Pause-panel buttons are pressed after Pause.
        if (button.StartsWith("pause")) Press(controller, "Pause");
        Press(controller, button);
        Run(1);
        Assert.Equal(scene, Scene);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(clearsTravel, !GameConstants.loadLevel && !GameConstants.IsToPoliceStation);
    }

    [Theory]
    [InlineData(typeof(GamePlayController))]
    [InlineData(typeof(PoliceStationGamePlayController))]
    public void PauseFreezesTheTimerUntilResume(System.Type controller)
    {
        Station(0, true);
        // The Controller object carries both controller types, so the timer and audio of
        // GamePlayController are checked whichever type pauses.
        var game = Find<GamePlayController>("Controller");
        var timer = game.Timer.text;
        game.GetComponent<AudioSource>().Play();
        Press(controller, "Pause");
        Run(2);
        Assert.Equal(timer, game.Timer.text);
        Assert.True(game.GamePausePanel.activeSelf);
        Assert.False(game.GetComponent<AudioSource>().isPlaying);
        Press(controller, "Resume");
        Run(2);
        Assert.NotEqual(timer, game.Timer.text);
        Assert.False(game.GamePausePanel.activeSelf);
        Assert.True(game.GetComponent<AudioSource>().isPlaying);
    }

    [Theory]
    [InlineData(typeof(GamePlayController))]
    [InlineData(typeof(PoliceStationGamePlayController))]
    public void RatingOpensTheStoreAndNoResetsTheStreak(System.Type controller)
    {
        Station(0);
        Press(controller, "Rating");
        Assert.Contains("OpenURL " + ConsoliAds.Instance.adIDList.gpRateUsURL, Log);
        foreach (var button in new[] { "RatingNo", "FeedbackNo" })
        {
            // The streak is set to 1 before each button so that each reset is seen on its own.
            GameConstants.consectiveLeveComplete = 1;
            Press(controller, button);
            Assert.Equal(0, GameConstants.consectiveLeveComplete);
        }
    }

    /// <summary>A button's click calls the public method by name, as the engine's event does.</summary>
    static void Press(System.Type controller, string button)
    {
        var target = controller == typeof(GamePlayController) ? (object)Find<GamePlayController>("Controller") : Find<PoliceStationGamePlayController>("Controller");
        // GetMethod finds only public methods, and Invoke with null passes no arguments, so each
        // named handler must be public and take no parameters.
        controller.GetMethod(button).Invoke(target, null);
    }
}
