// Runs the game on the engine's stand-in, with the example's scenes; the engine's state is static,
// so tests run one at a time and each starts from an empty scene and cleared prefs and flags.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    readonly StringWriter log = new StringWriter();

    static Play() => SceneManager.sceneLoaded += Scenes.Build;

    protected Play()
    {
        Load("Empty");
        PlayerPrefs.DeleteAll();
        foreach (var field in typeof(GameConstants).GetFields())
            field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        Time.timeScale = 1;
        Console.SetOut(log);
    }

    protected string Log => log.ToString();
    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        PlayerLoop.Frame(0);
        PlayerLoop.Frame(0);
    }

    protected static void Run(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds * 10); frame++) PlayerLoop.Frame(0.1f);
    }

    /// <summary>Puts the object there and runs a frame, as the player's walk would.</summary>
    protected static void Move(Component who, float x, float z)
    {
        who.transform.position = new Vector3(x, 0, z);
        PlayerLoop.Frame(0.1f);
    }

    protected static GamePlayCity City(int level, bool mission = true)
    {
        PlayerPrefs.SetInt("Current Level", level);
        GameConstants.StartMission = mission;
        Load("Game Play 3");
        return Find<GamePlayCity>("Player");
    }

    protected static GamePlayPoliceStation Station(int level, bool mission = false)
    {
        PlayerPrefs.SetInt("Current Level", level);
        GameConstants.StartMission = mission;
        Load("Police Station");
        return Find<GamePlayPoliceStation>("Player");
    }
}
