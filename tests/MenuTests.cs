/*
 * Covers the menu side of the game: restarting, the settings toggles, the points store, the buy
 * buttons against the stand-alone store, ad frequency and the outside links. State is checked in
 * three places: the scene objects found by name, the console output that GameTest captures, and
 * the save that DataSaver reads back from the test's folder.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void RestartSavesAndGoesToTheMenuOrStraightIntoPlayOnSafeGround()
    {
        Start();
        Press("GameUIController.tapToPlay");
        Run(6);
        playerinfo.data.life = 8;
        // With "true", a restart writes the current lives to the save and returns to the menu
        // without the menu character. With "false", it goes straight back into play, autoplay off
        // and no cliff piece in the scene.
        Press("GameUIController.restartLevel", "true");
        Run(0.5f);
        Assert.Equal(8, DataSaver.getData().life);
        Assert.True(Open("menu"));
        Assert.False(Open("CHARACTER"));

        Press("GameUIController.restartLevel", "false");
        Run(4);
        Assert.False(Open("menu"));
        Assert.True(Open("gameplay"));
        Assert.False(playerinfo.data.autoplay);
        Assert.DoesNotContain(Engine.Components<sidemovement>(), s => s.name.StartsWith("cliff"));
    }

    [Fact]
    public void SettingsTogglesAreKeptInTheSave()
    {
        Start();
        // Window index 1 is settings, by the order used in the window test below. The two sound
        // presses and the vibration press switch all three toggles off, and the Canvas's second
        // audio source drops to volume 0.
        Press("GameUIController.invokeWindows", "1");
        Press("GameUIController.sound", "0");
        Press("GameUIController.sound", "1");
        Press("GameUIController.vibrationcheck");
        Assert.False(Open("musicOn") || Open("effectsOn") || Open("vibrationOn"));
        Assert.Equal(0, GameObject.Find("Canvas").GetComponents<AudioSource>()[1].volume);
        // Quitting writes the save, so the next Start finds every toggle still off.
        Host.Do("quit");
        GameData saved = DataSaver.getData();
        Assert.False(saved.music || saved.efx || saved.vibration);

        Start();
        Press("GameUIController.invokeWindows", "1");
        Assert.False(Open("musicOn") || Open("effectsOn") || Open("vibrationOn"));
        // Switching music back on shows its indicator again and restores that source's volume to
        // 1.
        Press("GameUIController.sound", "0");
        Assert.True(Open("musicOn"));
        Assert.Equal(1, GameObject.Find("Canvas").GetComponents<AudioSource>()[1].volume);
    }

    [Fact]
    public void StoreUpgradesWithPointsUntilTheCap()
    {
        // With 400 points the first upgrade costs 250, leaving 150. The next one costs 500, so it
        // is refused and level 0 stays at 1.
        Start(new GameData { score = 400, duration = new[] { 0, 0, 0, 0, 0, 4 } });
        Press("GameUIController.invokeWindows", "0");
        Assert.Equal("400", Text("storePoints"));
        Press("storepanelscript.PwrDuration", "0");
        Assert.Equal("UPGRADE SUCCESSFULL !", Text("storeMessage"));
        Assert.Equal("150", Text("storePoints"));
        Assert.Equal("500", Text("upgradeCost0"));
        Assert.Equal(0.8f, GameObject.Find("upgradeBar0").transform.GetChild(0).GetComponent<Image>().color.a);
        Press("storepanelscript.PwrDuration", "0");
        Assert.Equal("NOT ENOUGH POINTS LEFT !", Text("storeMessage"));
        Assert.Equal(1, playerinfo.data.duration[0]);

        // Slot 5 starts at 4; after the upgrade it is at 5 and its button and cost label are
        // removed.
        Press("storepanelscript.PwrDuration", "5");
        Assert.Equal(5, playerinfo.data.duration[5]);
        Assert.False(Open("upgrade5") || Open("upgradeCost5"));
    }

    [Fact]
    public void BuyButtonsAreRefusedAndOnlyADeliveredPurchaseCredits()
    {
        Start();
        Press("GameUIController.invokeWindows", "0");
        // Every buy button goes through the store controller, which refuses each one. The refusal
        // lines are counted in the console output that GameTest redirects, and score, lives and
        // ads stay at their defaults.
        for (int i = 0; i < 6; i++) Press("storepanelscript.IAPpurchase", i.ToString());
        Assert.Equal(6, output.ToString().Split('\n').Count(l => l.Contains("refused: not paid")));
        Assert.Equal(0, playerinfo.data.score);
        Assert.Equal(5, playerinfo.data.life);
        Assert.True(playerinfo.data.ads);

        // Calling ProcessPurchase directly credits each product: points 200 + 500 + 1000 + 5000 =
        // 6700, lives 5 + 10 = 15, and ads off. All of this is read back from the save file.
        foreach (string id in new[] { "point200", "point500", "point1000", "point5000", "life10", "removeads" })
        {
            var product = new Product(new ProductDefinition(id, ProductType.Consumable));
            IAPManager.Instance.ProcessPurchase(new PurchaseEventArgs(product));
        }
        GameData saved = DataSaver.getData();
        Assert.Equal(6700, saved.score);
        Assert.Equal(15, saved.life);
        Assert.False(saved.ads);
    }

    [Fact]
    public void StoreOpeningsShowAnInterstitialAboutFourTimesInTen()
    {
        Start();
        // Forty store visits at about 4 in 10 should show some 16 interstitials; the range 8 to 25
        // allows for chance.
        for (int i = 0; i < 40; i++)
        {
            Press("GameUIController.invokeWindows", "0");
            Press("GameUIController.backpress");
        }
        Assert.InRange(AdService.Log.Count(l => l.EndsWith("shown")), 8, 25);
    }

    [Fact]
    public void WithAdsOffNoAdIsRequestedAndTheNoAdsButtonHides()
    {
        // With ads off in the save, neither pauses nor the store add any entry to the ad log.
        Play(new GameData { ads = false });
        Assert.False(Open("noAdsButton"));
        for (int i = 0; i < 10; i++)
        {
            Press("GameUIController.pause");
            Press("GameUIController.pauseBack");
        }
        Press("GameUIController.invokeWindows", "0");
        Assert.Empty(AdService.Log);
    }

    [Fact]
    public void WindowsOpenAndCloseAndLinksAndSharingGoOut()
    {
        Start();
        foreach (string window in new[] { "store", "settings", "about" })
        {
            // A window's position in this array is the index that invokeWindows expects: store 0,
            // settings 1, about 2.
            Press("GameUIController.invokeWindows", System.Array.IndexOf(new[] { "store", "settings", "about" }, window).ToString());
            Assert.True(Open(window));
            Press("GameUIController.backpress");
            Assert.False(Open(window));
        }
        // Index 3 starts the remove-ads purchase, which the store refuses.
        Press("GameUIController.invokeWindows", "3");
        Assert.Contains("purchase of removeads refused", output.ToString());

        // Social indexes 0, 1 and 3 open one URL each; index 2 shares through an Android send
        // intent instead.
        foreach (string p in new[] { "0", "1", "3" }) Press("GameUIController.invokeSocial", p);
        Assert.Equal(3, Engine.OpenedUrls.Count);
        Press("GameUIController.invokeSocial", "2");
        Assert.Contains("android.content.Intent.setAction(ACTION_SEND)", AndroidJavaObject.Calls);
        Assert.Contains(AndroidJavaObject.Calls, c => c.StartsWith("com.unity3d.player.UnityPlayer.currentActivity.startActivity"));
    }

    [Fact]
    public void AdSdkStartReachesTheFactoryClient()
    {
        // Runs without Start, so only the ad plugin itself is involved.
        MobileAds.Initialize("APP_ID");
        Assert.Contains("initialized with app id APP_ID", AdService.Log);
    }
}
