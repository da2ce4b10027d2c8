/*
 * Checks power-up pickups and the slots on the HUD that time them. Collect spawns a pickup the way
 * the spawners name it, then triggers its reaction. The slot helpers read each slot's icon sprite
 * and fill image. Slots are expected to shift left when one expires and to refill when the same
 * power-up is taken again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PowerUpTests : GameTest
{
    /// <summary>A pickup as the bonus spawners make it, collected by the runner.</summary>
    static void Collect(string name)
    {
        // The "(Clone)" suffix matches spawned prefabs. The step before react lets the component
        // start, and the step after applies the effect.
        var pickup = new GameObject(name + "(Clone)", typeof(PWRcollectable));
        Run(Engine.FixedStep);
        pickup.GetComponent<PWRcollectable>().react();
        Run(Engine.FixedStep);
    }

    /// <summary>
    /// Gives null when the slot object is absent, which is how an expired or empty slot shows.
    /// </summary>
    static string Slot(int i) =>
        Open("slot" + i) ? GameObject.Find("slot" + i).transform.GetChild(0).GetComponent<Image>().sprite.name : null;

    /// <summary>
    /// Unlike Slot, this throws if the slot is absent.
    /// </summary>
    static float Fill(int i) => GameObject.Find("slot" + i).transform.GetChild(1).GetComponent<Image>().fillAmount;

    [Fact]
    public void PickupsTakeEffectInSlotsThatCountDownAndExpire()
    {
        // With this save the magnet lasts 6 s: after 4 s the fill is 2/6, and by 6 s it is gone.
        // Its collider radius then falls from 2.8 back to 0.4. The x2 slot moves into slot 0 and
        // lasts about 2 s longer.
        Play(new GameData { duration = new[] { 0, 0, 0, 0, 2, 0 } });
        NoObstacles();
        Collect("magnet");
        Assert.Equal("magnet", Slot(0));
        Assert.Equal(2.8f, Runner.magnet.GetComponent<CircleCollider2D>().radius);
        Collect("x2power");
        Collect("SpeedRun");
        Assert.True(Runner.doublescore);
        Run(4);
        Assert.Equal(2 / 6f, Fill(0), 1);
        Run(2);
        Assert.Equal("x2power", Slot(0));
        Assert.Null(Slot(1));
        Assert.Equal(0.4f, Runner.magnet.GetComponent<CircleCollider2D>().radius);
        // Speed run has ended too, but x2 still doubles the score.
        Assert.False(Runner.velocityValinc);
        Assert.True(Runner.doublescore);
        Run(2);
        Assert.Null(Slot(0));
        Assert.False(Runner.doublescore);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AFourthPowerUpTakesSlotTwoAndTheSameOneReusesItsSlot()
    {
        Play();
        NoObstacles();
        Collect("shield");
        Collect("BandAid");
        Collect("doublejump");
        // The three pickups fill slots 0 to 2, and doublejump's slot is the third.
        Assert.True(Runner.jumpojump && !Runner.noBandAid && !Runner.shield);
        Run(3);
        // A fourth power-up replaces slot 2, so doublejump's effect ends and SpeedRun's begins.
        Collect("SpeedRun");
        Assert.Equal(new[] { "shield", "BandAid", "SpeedRun" }, new[] { Slot(0), Slot(1), Slot(2) });
        Assert.False(Runner.jumpojump);
        Assert.True(Runner.velocityValinc);
        // Taking a held power-up again resets its own slot to full instead of using a new one.
        Collect("shield");
        Assert.Equal(1, Fill(0), 2);
        Assert.Equal("shield", Slot(0));
    }

    [Fact]
    public void OtherPickupsAddPointsLivesAndHealth()
    {
        Play();
        NoObstacles();
        playerinfo.realpoint = 0;
        Runner.health = 40;
        // A dot adds 1 point and 1 health. After x2power and a second dot the points reach 8, and
        // a score pickup adds 50 (8 to 58).
        Collect("energyDots");
        Assert.Equal(1, playerinfo.realpoint);
        Assert.Equal(41, Runner.health, 2);
        Collect("x2power");
        Collect("energyDots");
        Assert.Equal(8, playerinfo.realpoint);
        Collect("score");
        Assert.Equal(58, playerinfo.realpoint);
        Collect("collectable");
        Assert.Equal(6, playerinfo.data.life);
        Collect("life");
        Assert.Equal(100, Runner.health);
        // Slot 0 still holds x2, so the mystery box's power-up shows up in slot 1.
        Collect("mysteryBox");
        Assert.True(Open("slot1"));
    }

    [Fact]
    public void BonusPickupsComeEveryTwelveAndThirtyFiveSecondsAndTheMagnetReachesThem()
    {
        Start();
        NoObstacles();
        Press("GameUIController.tapToPlay");
        while (!Open("gameplay")) Run(Engine.FixedStep);
        Run(Engine.FixedStep);
        NoCliffs();
        // No bonus at 11.9 s, one at 12.1 s: the first bonus carries a timed power-up and is
        // collected within 5 s.
        Run(11.9f);
        Assert.Null(GameObject.Find("pickup(Clone)"));
        Run(0.2f);
        GameObject bonus = GameObject.Find("pickup(Clone)");
        string kind = bonus.transform.GetChild(0).name;
        Assert.Contains(kind, new[] { "shield(Clone)", "magnet(Clone)", "BandAid(Clone)", "SpeedRun(Clone)", "x2power(Clone)", "doublejump(Clone)" });
        Run(5);
        Assert.Null(GameObject.Find("pickup(Clone)"));
        Assert.True(Open("slot0"));

        // At about 35 s the second kind of bonus appears. Placed 2.5 units ahead, it lies inside
        // the 2.8 magnet radius and is pulled in within one step.
        Run(18);
        Collect("magnet");
        bonus = GameObject.Find("pickup(Clone)");
        Assert.Contains(bonus.transform.GetChild(0).name, new[] { "mysteryBox(Clone)", "life(Clone)", "collectable(Clone)", "score(Clone)" });
        bonus.transform.position = Runner.transform.position + new Vector3(2.5f, 0, 0);
        Run(Engine.FixedStep);
        Assert.Null(GameObject.Find("pickup(Clone)"));
    }
}
