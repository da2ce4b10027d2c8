/*
 * Drives the game through the GameTest helpers and checks four things: the revive screen after
 * death, the life cost of each revive, rewarded videos that credit lives, and pausing. It also
 * checks how often a pause brings an ad, using the entries that AdService.Log collects. Each test
 * builds its state from a GameData save, runs simulated seconds and then reads scene objects by
 * name.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class DeathAndPauseTests : GameTest
{
    /// <summary>Health well below 0, so that energy dots picked up meanwhile do not lift it.</summary>
    static void Die()
    {
        Runner.health = -100;
        // Five seconds lets the game notice the negative health and stop the run, so the callers
        // can find the revive screen right after Die.
        Run(5);
    }

    [Fact]
    public void DeathOpensTheReviveScreenAndRevivesCostTwoFourSix()
    {
        // Six lives cover two revives: the first costs 2 (6 to 4) and the second costs 4 (4 to 0).
        // The third asks for 6 with 0 left, so the buy-lives prompt opens instead.
        Play(new GameData { life = 6 });
        NoObstacles();
        Die();
        Assert.True(Open("reviveScreen"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("X2", Text("reviveCost"));
        // While the revive screen is up, Escape must not open the pause screen on top of it.
        Host.Do("key Escape");
        Assert.False(Open("pauseScreen"));

        // A revive refills health to 100, clears the shield and sets time back to 1 before the
        // cost is checked.
        Press("GameUIController.usex3option");
        Assert.Equal(4, playerinfo.data.life);
        Assert.Equal(100, Runner.health);
        Assert.False(Runner.shield);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Open("reviveScreen"));

        Die();
        Assert.Equal("X4", Text("reviveCost"));
        // Four lives still cover the cost of 4, so no purchase prompt appears yet.
        Assert.False(Open("buyLivesPrompt"));
        Press("GameUIController.usex3option");
        Assert.Equal(0, playerinfo.data.life);

        Die();
        Assert.Equal("X6", Text("reviveCost"));
        Assert.True(Open("buyLivesPrompt"));
        // With no lives the revive press does nothing, and the revive screen stays open.
        Press("GameUIController.usex3option");
        Assert.True(Open("reviveScreen"));
    }

    [Fact]
    public void FallsAndCliffsAlsoEndTheRun()
    {
        Play();
        // Dropping the runner to y = -6 ends the run by falling alone, with no health loss.
        Runner.transform.position = new Vector3(Runner.transform.position.x, -6, 0);
        Run(5);
        Assert.True(Open("reviveScreen"));

        Play();
        // A trigger box on layer 21 at the runner's spot should fail the level and turn the
        // runner's first collider into a trigger, so the runner drops through.
        var pit = new GameObject("pit") { layer = 21 };
        pit.AddComponent<BoxCollider2D>().isTrigger = true;
        pit.transform.position = Runner.transform.position;
        Run(Engine.FixedStep);
        Assert.True(mainfile.MainFile.levelfailed);
        Assert.True(Runner.GetComponents<Collider2D>()[0].isTrigger);
    }

    [Fact]
    public void ARewardedVideoCreditsTwoLivesOrReportsANetworkError()
    {
        // The scene before leaves its playerinfo behind, as a restart does.
        Start();
        // One life is below the first revive cost of 2, so death opens the buy-lives prompt at
        // once. Each video adds 2 lives: 1 to 3, then 3 to 5.
        Play(new GameData { life = 1 });
        NoObstacles();
        Die();
        Assert.True(Open("buyLivesPrompt"));
        Press("playerinfo.showVideo");
        // The short run gives the ad's reward callback a frame in which to reach the game.
        Run(0.1f);
        Assert.Equal(3, playerinfo.data.life);
        Assert.Equal("LIFE CREDITED !", Text("reviveMessage"));
        Assert.False(Open("buyLivesPrompt"));
        Press("playerinfo.showVideo");
        Run(0.1f);
        Assert.Equal(5, playerinfo.data.life);

        // Once loads fail, the next video only shows the network message and leaves the count at
        // 5.
        AdService.FailLoads = true;
        Press("playerinfo.showVideo");
        Run(0.1f);
        Assert.Equal("NETWORK ERROR !", Text("reviveMessage"));
        Assert.Equal(5, playerinfo.data.life);
    }

    [Fact]
    public void PauseStopsTimeAndInputAndResumeUndoesIt()
    {
        Play();
        NoObstacles();
        // The saw's audio starts disabled with a 0.5 s delay: at 0.3 s it is still off, and by 0.6
        // s it is on.
        var saw = new GameObject("saw", typeof(AudioSource));
        saw.GetComponent<AudioSource>().enabled = false;
        saw.AddComponent<woodCutterSoundDelay>().delay = 0.5f;
        var air = new GameObject("air", typeof(AudioSource), typeof(airhurtscript));
        Run(0.3f);
        Assert.False(saw.GetComponent<AudioSource>().enabled);
        Run(0.3f);
        Assert.True(saw.GetComponent<AudioSource>().enabled);
        Host.Do("key Escape");
        Assert.True(Open("pauseScreen"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains(AdService.Log, l => l.StartsWith("banner") || l.StartsWith("interstitial"));
        // Frames still run at time scale 0, which gives the pause a frame to mute both sources.
        Run(0.1f);
        Assert.True(saw.GetComponent<AudioSource>().mute && air.GetComponent<AudioSource>().mute);
        float y = Runner.transform.position.y;
        // A swipe during pause must neither move the runner nor arm the second jump.
        Host.Do("swipe up");
        Run(0.5f);
        Assert.Equal(y, Runner.transform.position.y);
        Assert.False(charscript.sndjump);

        Host.Do("key Escape");
        Assert.False(Open("pauseScreen"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(saw.GetComponent<AudioSource>().mute || air.GetComponent<AudioSource>().mute);
        // Resuming takes down every banner the pause put up, and input works again at once.
        Assert.Empty(AdService.Banners);
        Host.Do("swipe up");
        Assert.True(charscript.sndjump);
    }

    [Fact]
    public void PausesShowAnInterstitialAboutThreeTimesInTen()
    {
        Play();
        NoObstacles();
        // Forty pauses under the fixed seed set in GameTest's constructor. At about 3 in 10, some
        // 12 interstitials are expected, and the range 5 to 20 allows for chance. Every pause that
        // does not request an interstitial shows a bottom-left banner instead, so the two counts
        // add up to 40.
        for (int i = 0; i < 40; i++)
        {
            Press("GameUIController.pause");
            Press("GameUIController.pauseBack");
        }
        int interstitials = AdService.Log.Count(l => l.EndsWith("requested"));
        Assert.InRange(interstitials, 5, 20);
        Assert.Equal(40 - interstitials, AdService.Log.Count(l => l.StartsWith("banner") && l.Contains("BottomLeft")));
    }
}
