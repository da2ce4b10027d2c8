/*
 * xUnit tests that start the game through the GameTest harness, fresh or with a given GameData,
 * and check defaults, menus, audio, a refused purchase, a timed eye animation, saving, reset,
 * saving on quit and the fallback to defaults for bad save files.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class StartAndSaveTests : GameTest
{
    [Fact]
    public void FirstRunLoadsDefaultsAndShowsTheMenu()
    {
        Start();
        GameData data = playerinfo.data;
        Assert.True(data.ads && data.music && data.efx && data.vibration);
        Assert.Equal(5, data.life);
        Assert.Equal(new[] { 250, 280, 200, 100, 160, 100 }, data.durationCost);
        Assert.True(Open("menu"));
        Assert.False(Open("highscore"));
        // The second AudioSource on Canvas follows the music flag: it is enabled here and disabled
        // in the next test, where music is false.
        Assert.True(GameObject.Find("Canvas").GetComponents<AudioSource>()[1].enabled);
        IAPManager.Instance.Buypoint200();
        Assert.Contains("purchase of point200 refused", output.ToString());
        Run(10.1f);
        Assert.Contains("closeEye", GameObject.Find("eye").GetComponent<Animator>().triggers);
    }

    [Fact]
    public void HighScoreShowsFromOneUpAndMusicStaysOffWhenOff()
    {
        Start(new GameData { highscore = 42, music = false });
        Assert.Equal("42", Text("highscoreText"));
        Assert.False(GameObject.Find("Canvas").GetComponents<AudioSource>()[1].enabled);
    }

    [Fact]
    public void SaveRoundTripsAndResetsAndQuittingSaves()
    {
        Start();
        DataSaver.saveData(new GameData { life = 9, score = 120 });
        Assert.Equal(9, DataSaver.getData().life);
        Assert.Equal(120, DataSaver.getData().score);
        // Saving with no argument resets the stored data, so life reads back as the default 5.
        DataSaver.saveData();
        Assert.Equal(5, DataSaver.getData().life);

        playerinfo.data.life = 11;
        // Quitting writes the live playerinfo data, so the changed life of 11 is read back.
        Host.Do("quit");
        Assert.Equal(11, DataSaver.getData().life);
    }

    [System.Serializable]
    class Impostor { public int life = 99; }

    [Fact]
    public void MissingGarbageOrForeignSaveLoadsDefaults()
    {
        Start();
        DataSaver.saveData();
        // Single also asserts that saving produced exactly one file.
        string file = Directory.GetFiles(save).Single();
        File.Delete(file);
        Assert.Equal(5, DataSaver.getData().life);

        File.WriteAllText(file, "not a save");
        Assert.Equal(5, DataSaver.getData().life);

        // Impostor carries a life of 99 but is a different type, and the loader still returns
        // defaults.
        using (var stream = File.Create(file))
            new BinaryFormatter().Serialize(stream, new Impostor());
        Assert.Equal(5, DataSaver.getData().life);
    }
}
