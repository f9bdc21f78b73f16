// The engine's part: when a scene loads, its objects are built from the game's scripts with the
// values the Inspector would hold. Scene data only; the game's logic stays in src/.
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CnControls;
using PopulationEngine;

/// <summary>
/// Builds each scene's objects in code when a load raises sceneLoaded. Build picks a builder by
/// scene name; each builder creates objects with Make, attaches the game's scripts and wires their
/// fields to other objects it made. Controller and Fade serve both play scenes, and Pedestrian
/// makes each person in the city. A load has already destroyed the old scene's objects, so names
/// such as Player are unique when they are looked up afterwards.
/// </summary>
public static class Scenes
{
    public static void Build(Scene scene, LoadSceneMode mode)
    {
        // Names must match the loaded scene exactly; any other scene gets no objects.
        switch (scene.name)
        {
            case "Main Menu": MainMenu(); break;
            case "Level Selection": LevelSelection(); break;
            case "Game Play 3": City(); break;
            case "Police Station": PoliceStation(); break;
        }
    }

    /// <summary>
    /// The constructor attaches the components before the tag, parent and active flag are set; a
    /// null parent leaves the object at the root.
    /// </summary>
    public static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true, params Type[] components)
    {
        var made = new GameObject(name, components) { tag = tag };
        made.transform.SetParent(parent?.transform);
        // An inactive object still exists, but GameObject.Find skips it and it gets no Start or
        // Update until activated. Its children count as inactive too.
        made.SetActive(active);
        return made;
    }

    /// <summary>A box of the given size at a place in the world, solid or a trigger.</summary>
    public static T Box<T>(GameObject on, float x, float z, float size, bool trigger = false) where T : Collider
    {
        // Box moves the object itself, not just the collider. For example, Box<BoxCollider>(door,
        // 0, -20, 2, true) puts the door at z = -20 as a 2 by 2 by 2 trigger.
        on.transform.position = new Vector3(x, 0, z);
        var box = on.AddComponent<T>();
        box.size = new Vector3(size, 2, size);
        box.isTrigger = trigger;
        return box;
    }

    static GameObject Sound(string name) => Make(name, null, "Untagged", true, typeof(AudioSource));
    static Text Label(string name, GameObject parent) => Make(name, parent).AddComponent<Text>();

    static void MainMenu()
    {
        var menu = Make("Main Menu", null, "Untagged", true, typeof(MainMenuController)).GetComponent<MainMenuController>();
        menu.canvas = Make("Canvas");
        menu.clickSound = Sound("Click Sound");
        menu.removeds = Make("Remove Ads", menu.canvas);
        menu.exitPanel = Make("Exit Panel", null, "Untagged", false);
        // The panel starts inactive, so the activeSelf that Program prints after
        // SignupPanelActivation shows what that call did.
        menu.signupPanel = Make("Signup Panel", null, "Untagged", false);
        // LoginSystem sits on the panel itself, which is where Program fetches it with
        // signupPanel.GetComponent.
        var signup = menu.signupPanel.AddComponent<LoginSystem>();
        signup.userName = Make("User Name", menu.signupPanel).AddComponent<InputField>();
        // The placeholder is a Text, so Program can cast it back and print it.
        signup.userName.placeholder = Label("Placeholder", signup.userName.gameObject);
        signup.password = Make("Password", menu.signupPanel).AddComponent<InputField>();
    }

    static void LevelSelection()
    {
        var selection = Make("Level Selection").AddComponent<LevelSelection>();
        selection.clickButton = Sound("Click Sound");
        selection.nextbtn = Make("Next", null, "Untagged", false);
        selection.loadingPanel = Make("Loading Panel", null, "Untagged", false);
        // The bar is the panel's first child, which Program reads through GetChild(0). It starts
        // at 0, so a later reading shows loading progress.
        Make("Loading Bar", selection.loadingPanel).AddComponent<Image>().fillAmount = 0;
        selection.locks = new GameObject[5];
        for (int i = 0; i < 5; i++) selection.locks[i] = Make("Lock " + i);
    }

    /// <summary>The HUD and the controller with its result panels and timer, in both play scenes.</summary>
    static GamePlayController Controller()
    {
        var hud = Make("HudSystem").AddComponent<bl_HudManager>();
        for (int i = 0; i < 8; i++) hud.Huds.Add(new bl_HudInfo());
        var controller = Make("Controller", null, "Untagged", true, typeof(AudioSource)).AddComponent<GamePlayController>();
        controller.HudSystem = hud.gameObject;
        controller.buttonClick = Sound("Button Click");
        controller.levelCompletePanel = Make("Level Complete Panel", null, "Untagged", false);
        controller.levelFailedPanel = Make("Level Failed Panel", null, "Untagged", false);
        controller.GamePausePanel = Make("Pause Panel", null, "Untagged", false);
        controller.RatingPanel = Make("Rating Panel", null, "Untagged", false);
        controller.loading = Make("Loading", null, "Untagged", false);
        controller.hotspots = new[] { Make("Hotspot") };
        controller.Timer = Label("Timer", null);
        return controller;
    }

    static fadeInOut Fade()
    {
        var image = Make("Fade Image").AddComponent<Image>();
        // The image is fully transparent black, so the fade starts invisible.
        image.color = new Color(0, 0, 0, 0);
        // fadeInOut takes its Image from its own object, so it must sit on the image's object.
        return image.gameObject.AddComponent<fadeInOut>();
    }

    static GameObject Pedestrian(string name, string firstChild, float x, bool active, GamePlayCity city, GameObject[] others)
    {
        var person = Make(name, null, "Padestrain", active, typeof(Animator), typeof(Rigidbody), typeof(NPCMotor), typeof(LookAt));
        Make(firstChild, person);
        // The person stands at (x, 0, 0) as a solid one-unit box; the capsule added next is a
        // 4-unit trigger around it.
        Box<BoxCollider>(person, x, 0, 1);
        var reach = person.AddComponent<CapsuleCollider>();
        reach.size = new Vector3(4, 2, 4);
        reach.isTrigger = true;
        // StartConversation copies the city's controls and hand hints, so a pedestrian must be
        // built after City has assigned them.
        var talk = person.AddComponent<StartConversation>();
        talk.controlls = city.controlls;
        talk.hand1 = city.hand1;
        talk.hand2 = city.hand2;
        talk.clickText = talk.clickText1 = talk.clickText2 = Make("Tap Hint", null, "Untagged", false);
        // The first pedestrian gets the shared array before its second entry is filled, and sees
        // that entry later because the array is the same object. Suspects get these two
        // bystanders, not the other suspects.
        talk.padestrains = others;
        return person;
    }

    static void City()
    {
        // Built first, so the HUD and timer exist before the player's fields point at them.
        var controller = Controller();
        var player = Make("Player", null, "Player", true, typeof(Rigidbody), typeof(Animator));
        Box<CapsuleCollider>(player, 0, 0, 1);
        var city = player.AddComponent<GamePlayCity>();
        city.hudSystem = controller.HudSystem;
        city.timer = controller.Timer.gameObject;
        // While the timer is hidden, GameObject.Find("Timer") returns null.
        city.timer.SetActive(false);
        city.fadeInOutImg = Fade();
        city.controlls = Make("Controls");
        city.joyStick = Make("Joystick", city.controlls, "Untagged", true, typeof(SimpleJoystick));
        city.hand1 = Make("Hand 1", null, "Untagged", false);
        city.hand2 = Make("Hand 2", null, "Untagged", false);
        city.policeStationParticles = Make("Police Station Particles");
        city.dialog = Make("Pistol Dialog", null, "Untagged", false);
        city.carPoint = Make("Car Point", player);
        city.carPoint.transform.position = new Vector3(0, 0, 5);
        city.AiCar = Make("Police Car", null, "Untagged", false, typeof(NavMeshAgent), typeof(NavigationAi));
        city.AiCar.transform.position = new Vector3(0, 0, -10);
        city.animationCamera = Make("Animation Camera", null, "Untagged", false);
        city.gun = Make("Gun", player, "Untagged", false);
        city.gun2 = Make("Gun 2", player);
        city.confirmingTarget = Make("Confirming Target", null, "Untagged", false);
        city.information = Make("Information", null, "Untagged", false);
        // The station door is a trigger tagged "Police Station" at z = -20, the point Program
        // walks to before it expects the Police Station scene.
        Box<BoxCollider>(Make("Police Station Door", null, "Police Station"), 0, -20, 2, true);

        var pedestrians = new GameObject[2];
        pedestrians[0] = Pedestrian("Pedestrian 1", "Body", 20, true, city, pedestrians);
        pedestrians[1] = Pedestrian("Pedestrian 2", "Body", 40, true, city, pedestrians);
        city.targets = new GameObject[3];
        // For i = 0, 1 and 2 the suspects stand at x = -20, -40 and -60, and all start inactive.
        for (int i = 0; i < 3; i++) city.targets[i] = Pedestrian("Suspect " + i, "target", -20 * (i + 1), false, city, pedestrians);
        // The first suspect, at x = -20, is the one Program later walks to for the arrest.
        city.SuspeciousPerson = city.targets[0];

        city.hintManager = Make("Hint Manager");
        var hints = city.hintManager.AddComponent<mInGameHints>();
        var panels = city.hintManager.AddComponent<HideObjectivePanel>();
        panels.information = city.information;
        panels.hint1 = Make("Hint Panel 1", city.hintManager);
        panels.hint2 = Make("Hint Panel 2", city.hintManager);
        // Index 0 of each array sits in panel 1 and index 1 in panel 2. mInGameHints writes
        // character i to index i, so each array needs an entry for both characters of a level.
        hints.hint1Texts = new[] { Label("Hint 1", panels.hint1), Label("Hint 1", panels.hint2) };
        hints.hint2Texts = new[] { Label("Hint 2", panels.hint1), Label("Hint 2", panels.hint2) };
        hints.characterImages = new[] { Make("Portrait", panels.hint1).AddComponent<Image>(), Make("Portrait", panels.hint2).AddComponent<Image>() };
        hints.levelHints = new LevelHints[5];
        // The hints cover five levels of two witnesses each, numbered from 1 in the text: level 0,
        // witness 0 reads "Level 1, witness 1: saw someone run". mInGameHints indexes this by the
        // saved Current Level, which must stay below 5.
        for (int level = 0; level < 5; level++)
        {
            hints.levelHints[level] = new LevelHints { characters = new CharaterHint[2] };
            for (int c = 0; c < 2; c++)
                hints.levelHints[level].characters[c] = new CharaterHint { Hint1 = $"Level {level + 1}, witness {c + 1}: saw someone run", Hint2 = $"Level {level + 1}, witness {c + 1}: ask the shopkeeper", characterImage = new Sprite { name = $"Witness {level + 1}.{c + 1}" } };
        }

        // The parent starts inactive, so every object under it counts as inactive until it is
        // switched on, whatever its own flag says.
        city.murderThings = Make("Murder Things", null, "Untagged", false);
        var murderPlace = Make("Murder Place", city.murderThings).AddComponent<HideMurderPlace>();
        Box<BoxCollider>(murderPlace.gameObject, 0, 30, 2, true);
        murderPlace.beretta = Make("Beretta", city.murderThings, "Pistol", false, typeof(TweenScale));
        Box<BoxCollider>(murderPlace.beretta, 0, 34, 1);
        murderPlace.beretta.GetComponent<TweenScale>().enabled = false;
        murderPlace.triigerForPistol = Make("Pistol Area", city.murderThings, "Trigger for pistol", false);
        // A 6-unit trigger centred at z = 34 spans z 31 to 37, so it encloses both the Beretta and
        // the pistol spot at z = 33.
        Box<BoxCollider>(murderPlace.triigerForPistol, 0, 34, 6, true);
        var pistolSpot = Make("Pistol Spot", city.murderThings).AddComponent<HIDEIT>();
        Box<BoxCollider>(pistolSpot.gameObject, 0, 33, 1, true);
        pistolSpot.pistol = murderPlace.beretta;
        pistolSpot.particle = Make("Pistol Particle", city.murderThings);

        var touch = Make("Main Camera", null, "Untagged", true, typeof(Camera)).AddComponent<TouchToHold>();
        touch.transform.position = new Vector3(0, 50, 0);
        // The camera sits 50 units up and turns toward Ground, an object made only as its look
        // target.
        touch.transform.LookAt(Make("Ground").transform);
        touch.myCamera = touch.GetComponent<Camera>();
        touch.pistol = Make("Hand Pistol", player, "Untagged", false);
        touch.actualPoint = Make("Murder Weapon Point");
        touch.policeStationPoint = Make("Police Station Point", null, "Untagged", false);
        touch.hudSystem = controller.HudSystem;
    }

    static void PoliceStation()
    {
        var controller = Controller();
        // The button script shares the controller's object, and its fields are copied from the
        // controller, so both scripts act on the same panels, sound, HUD and loading object.
        var buttons = controller.gameObject.AddComponent<PoliceStationGamePlayController>();
        buttons.levelCompletePanel = controller.levelCompletePanel;
        buttons.levelFailedPanel = controller.levelFailedPanel;
        buttons.GamePausePanel = controller.GamePausePanel;
        buttons.RatingPanel = controller.RatingPanel;
        buttons.HudSystem = controller.HudSystem;
        buttons.btnClick = controller.buttonClick;
        buttons.loading = controller.loading;

        var player = Make("Player", null, "Player", true, typeof(Rigidbody));
        Box<CapsuleCollider>(player, 0, 0, 1);
        var station = player.AddComponent<GamePlayPoliceStation>();
        Make("Main Camera", player, "Untagged", true, typeof(Camera));
        station.animationCamera = Make("Animation Camera", null, "Untagged", false, typeof(Camera));
        station.controls = Make("Controls");
        station.joyStick = Make("Joystick", station.controls, "Untagged", true, typeof(SimpleJoystick));
        station.loginPanel = Make("Login Panel", null, "Untagged", false);
        station.userName = Label("User Name", station.loginPanel);
        station.password = Label("Password", station.loginPanel);
        station.objectives = Make("Objectives", null, "Untagged", false);
        station.Objective = Label("Objective", station.objectives);
        station.suspects = Make("Suspects", null, "Untagged", false);
        station.investigationRoomPathParticle = Make("Path Particle", null, "Untagged", false);
        station.fadeInOutImage = Fade();
        // The login point trigger sits at z = 10; Program walks there until the login panel turns
        // on.
        Box<BoxCollider>(Make("Login Point", null, "login point"), 0, 10, 2, true);
        station.exitPoint = Make("Exit", null, "Exit", false);
        // The exit trigger sits at z = -10, where Program walks to reach Game Play 3.
        Box<BoxCollider>(station.exitPoint, 0, -10, 2, true);
        Box<BoxCollider>(Make("Investigation Room", null, "Investigation Room"), 10, 0, 2, true);
        station.dialogSystem = Make("Dialog System");
        // The dialog text is a child of Dialog System, not of the Investigation Dialog object that
        // refers to it.
        Make("Investigation Dialog", station.dialogSystem).AddComponent<dialogForInvestigation>().dialogsTexts = Label("Dialog Text", station.dialogSystem);
    }
}
