// The engine's part for one run: loads the scenes, steps frames, presses the buttons and walks the
// player through level 0 as a new user would. Usage: dotnet run --project example -- <name> <password>
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// Drives one scripted play-through. After hooking scene building to each load, it alternates
// direct calls into the game's scripts with runs of frames, and prints what the screen would show
// with the active scene's name in front. Each GameObject.Find depends on the step before it having
// loaded that scene, because a load replaces every object. It exits with 1 on missing arguments or
// when sign-up leaves the main menu in place, and with 0 otherwise.
if (args.Length < 2)
{
    Console.WriteLine("usage: dotnet run --project example -- <name> <password>");
    return 1;
}
// Subscribed before the first load, so every scene, this one included, gets its objects built.
SceneManager.sceneLoaded += Scenes.Build;
SceneManager.LoadScene("Main Menu");
// One 0.1-second frame is enough, because a plain load takes effect at the end of that frame.
Run(0.1f);

var menu = GameObject.Find("Main Menu").GetComponent<MainMenuController>();
menu.SignupPanelActivation();
Show("sign-up panel open: " + menu.signupPanel.activeSelf);
Run(0.1f);
var signup = menu.signupPanel.GetComponent<LoginSystem>();
signup.userName.text = args[0];
signup.password.text = args[1];
signup.signup();
Run(1.5f);
// A successful sign-up has left this scene within 1.5 seconds of frames, so still being here
// counts as failure.
if (Scene() == "Main Menu")
{
    Show(((UnityEngine.UI.Text)signup.userName.placeholder).text);
    return 1;
}

var selection = GameObject.Find("Level Selection").GetComponent<LevelSelection>();
selection.selectLevel(0);
Show("level 0 chosen, Next shown: " + selection.nextbtn.activeSelf);
selection.LoadLevel();
var bar = selection.loadingPanel.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>();
Run(1.5f);
Show("loading bar " + bar.fillAmount);

Show("no mission yet; walking to the police station");
Walk(new Vector3(0, 0, -20), () => Scene() == "Police Station");
var station = GameObject.Find("Player").GetComponent<GamePlayPoliceStation>();
Walk(new Vector3(0, 0, 10), () => station.loginPanel.activeSelf);
Show($"login panel: name {station.userName.text}, password {station.password.text}");
station.LoginClickBtn();
Run(0.1f);
Show("objective: " + station.Objective.text);
Walk(new Vector3(0, 0, -10), () => Scene() == "Game Play 3");

var city = GameObject.Find("Player").GetComponent<GamePlayCity>();
var hints = city.hintManager.GetComponent<mInGameHints>();
Show($"timer {GameObject.Find("Timer").GetComponent<UnityEngine.UI.Text>().text}; hints: {hints.hint1Texts[0].text} / {hints.hint2Texts[0].text}");
Walk(GameObject.Find("Pedestrian 1").transform.position, () => GameConstants.StartConversation);
Show($"talking to {GameConstants.Suspects.name}; tap hint shown: {city.hand1.activeSelf || city.hand2.activeSelf}");
city.StartConversation();
Run(2);
city.StopConversation();
// The condition never holds, so this walks back to the origin and then keeps stepping frames until
// the 400-frame cap.
Walk(Vector3.zero, () => false);
Run(5);
Show($"{city.SuspeciousPerson.name} walked off and is hidden: {!city.SuspeciousPerson.activeSelf}");
Walk(city.targets[0].transform.position, () => GameConstants.StartConversation);
Show($"arresting {GameConstants.Suspects.name}");
city.ArrestAnimation();
Run(9);
var controller = GameObject.Find("Controller").GetComponent<GamePlayController>();
Show($"level complete panel: {controller.levelCompletePanel.activeSelf}; Highest Played Level {PlayerPrefs.GetInt("Highest Played Level")}");
return 0;

static string Scene() => SceneManager.GetActiveScene().name;

static void Show(string screen) => Console.WriteLine("[" + Scene() + "] " + screen);

static void Run(float seconds)
{
    // Frames are a fixed 0.1 seconds, so Run(1.5f) steps about 15 of them; a quit request ends the
    // run early.
    for (float t = 0; t < seconds && !Application.quitRequested; t += 0.1f) PlayerLoop.Frame(0.1f);
}

// Walks the player at 5 units a second until it arrives or the condition holds.
static void Walk(Vector3 to, Func<bool> until)
{
    string scene = Scene();
    var player = GameObject.Find("Player").transform;
    // Arriving does not end the loop. Within 0.25 units the player stays put while frames run on,
    // until the condition holds, the scene changes or 400 frames (20 seconds) pass.
    for (int frame = 0; frame < 400 && !until() && Scene() == scene; frame++)
    {
        var toward = to - player.position;
        if (toward.magnitude > 0.25f) player.position = player.position + toward * (0.25f / toward.magnitude);
        PlayerLoop.Frame(0.05f);
    }
    Run(1.5f);
}
