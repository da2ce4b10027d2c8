using System;
using System.IO;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game on the example host's scene 0 with its own save folder and random seed, and
/// keeps what the game prints.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string save = Path.Combine(Path.GetTempPath(), "runner-test-" + Guid.NewGuid());
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        UnityEngine.Random.InitState(7);
        AdService.FailLoads = false;
        Physics2D.IgnoreLayerCollision(0, 20, false);
    }

    protected void Start(GameData saved = null)
    {
        Directory.CreateDirectory(save);
        Application.persistentDataPath = save;
        if (saved != null) DataSaver.saveData(saved);
        Host.Start(save);
        AdService.Log.Clear();
        Engine.Errors.Clear();
        AndroidJavaObject.Calls.Clear();
        Engine.OpenedUrls.Clear();
    }

    /// <summary>Starts the game and taps to play until the runner has arrived, with no cliffs ahead.</summary>
    protected void Play(GameData saved = null)
    {
        Start(saved);
        Press("GameUIController.tapToPlay");
        Run(2.5f);
        NoCliffs();
    }

    protected static void Run(float seconds) => Host.Run(seconds);
    protected static void Press(string binding, string arg = null) => Host.Do("press " + binding + (arg == null ? "" : " " + arg));
    protected static bool Open(string name) => GameObject.Find(name) != null;
    protected static string Text(string name) => GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;
    protected static GameUIController UI => GameObject.Find("Canvas").GetComponent<GameUIController>();
    protected static charscript Runner => charscript.script;
    protected static Rigidbody2D Body => Runner.GetComponent<Rigidbody2D>();

    /// <summary>Once play has begun, keeps the ground free of cliffs for a long way.</summary>
    protected static void NoCliffs() => groundscript.num = -1000;

    /// <summary>Keeps the runner clear of obstacles, as the shield does.</summary>
    protected static void NoObstacles() => Physics2D.IgnoreLayerCollision(0, 19, true);

    public void Dispose()
    {
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        if (Directory.Exists(save)) Directory.Delete(save, true);
    }
}
