/*
 * Exercises the main menu and level selection scenes: each test loads a scene through Play, calls
 * the button handlers directly, and checks panels, the active scene, saved prefs and the logged ad
 * and URL lines.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    MainMenuController Menu()
    {
        Load("Main Menu");
        return Find<MainMenuController>("Main Menu");
    }

    [Fact]
    public void PlayOpensSignupFirstAndBackKeyOpensExitPanelOnlyWithSignupClosed()
    {
        var menu = Menu();
        Assert.Contains("Ads: banner 0", Log);
        // Without a saved signup, Play opens the signup panel, and Escape is ignored while that
        // panel is open.
        menu.SignupPanelActivation();
        Input.PressKey(KeyCode.Escape);
        Run(0.1f);
        Assert.True(menu.signupPanel.activeSelf);
        Assert.False(menu.exitPanel.activeSelf);

        menu.signupPanel.SetActive(false);
        Input.PressKey(KeyCode.Escape);
        Run(0.1f);
        Assert.True(menu.exitPanel.activeSelf);
        Assert.False(menu.canvas.activeSelf);
        menu.ExitNo();
        Assert.True(menu.canvas.activeSelf);
        menu.MoreApps();
        Assert.Contains("OpenURL https://play.google.com/store/apps/dev", Log);
        menu.ExitGame();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void PlayAfterSignupGoesToLevelSelectionWithAnInterstitial()
    {
        // With hasSignedup set, Play skips the signup panel, and the scene changes within one
        // second.
        PlayerPrefs.SetInt("hasSignedup", 1);
        Menu().SignupPanelActivation();
        Run(1);
        Assert.Equal("Level Selection", Scene);
        Assert.Contains("Ads: interstitial 0", Log);
    }

    [Fact]
    public void RemoveAdsIsAnsweredUnpaidAndOnlyTheSavedFlagHidesAds()
    {
        var menu = Menu();
        // Buying and restoring are answered unpaid here: the saved flag stays 0 and removeds stays
        // active.
        menu.RemoveAds("remove_ads");
        menu.RestoreAds();
        Run(0.2f);
        Assert.Equal(0, PlayerPrefs.GetInt("Ads Removed"));
        Assert.True(menu.removeds.activeSelf);

        // Only setting the pref hides removeds, within one frame, and a freshly loaded menu then
        // logs no ad line.
        PlayerPrefs.SetInt("Ads Removed", 1);
        PlayerPrefs.SetInt("hasSignedup", 1);
        Run(0.1f);
        Assert.False(menu.removeds.activeSelf);
        var log = Log.Length;
        Menu().SignupPanelActivation();
        Assert.DoesNotContain("Ads:", Log.Substring(log));
    }

    [Fact]
    public void SignupRejectsShortNamesAndSavesValidOnes()
    {
        var login = Menu().signupPanel.GetComponent<LoginSystem>();
        // bob has three letters, fewer than the placeholder message asks for, so both fields are
        // cleared.
        login.userName.text = "bob";
        login.password.text = "secret1";
        login.signup();
        Assert.Equal("", login.userName.text + login.password.text);
        Assert.Contains("greater then 6", ((Text)login.userName.placeholder).text);

        // A valid name is trimmed and lowercased, and the password is lowercased too, so the
        // padded Detective is saved as detective and Secret1 as secret1.
        login.userName.text = "  Detective ";
        login.password.text = "Secret1";
        login.signup();
        Run(1);
        Assert.Equal(("detective", "secret1", 1), (PlayerPrefs.GetString("name"), PlayerPrefs.GetString("password"), PlayerPrefs.GetInt("hasSignedup")));
        Assert.Equal("Level Selection", Scene);
    }

    [Fact]
    public void LevelSelectionUnlocksPlayedLevelsAndLoadsTheChosenOne()
    {
        PlayerPrefs.SetInt("Highest Played Level", 2);
        Load("Level Selection");
        var selection = Find<LevelSelection>("Level Selection");
        // A Highest Played Level of 2 unlocks levels 0 through 2 and keeps 3 and 4 locked.
        Assert.Equal(new[] { false, false, false, true, true }, System.Array.ConvertAll(selection.locks, l => l.activeSelf));
        // Choosing a locked level hides Next; choosing an open one shows it and saves it as the
        // current level.
        selection.selectLevel(4);
        Assert.False(selection.nextbtn.activeSelf);
        selection.selectLevel(1);
        Assert.True(selection.nextbtn.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Current Level"));

        selection.LoadLevel();
        var bar = selection.loadingPanel.transform.GetChild(0).GetComponent<Image>();
        // The bar is half full at 0.5 seconds and full by 1.1, when Game Play 3 has loaded, so
        // loading takes about a second.
        Run(0.5f);
        Assert.Equal("Level Selection", Scene);
        Assert.Equal(0.5f, bar.fillAmount, 2);
        Run(0.6f);
        Assert.Equal(1, bar.fillAmount);
        Assert.Equal("Game Play 3", Scene);

        Load("Level Selection");
        Find<LevelSelection>("Level Selection").backToMainMenu();
        Run(0.1f);
        Assert.Equal("Main Menu", Scene);
    }
}
