/*
 * Checks obstacle hits, the points they cost and the rules that hold back obstacle spawning. Layer
 * 19 carries the obstacles, which NoObstacles hides from the runner's layer 0. A test first runs
 * with collisions off so that obstacles can spawn, then turns them back on and moves one obstacle
 * onto the runner.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HazardTests : GameTest
{
    /// <summary>
    /// Takes the first box collider on layer 19; First throws if nothing has spawned yet.
    /// </summary>
    static GameObject Obstacle() =>
        Engine.Components<BoxCollider2D>().Select(b => b.gameObject).First(g => g.layer == 19);

    /// <summary>Moves the obstacle onto the runner, with no energy dots about to change the score.</summary>
    static void PutOnRunner(GameObject obstacle)
    {
        // The list is copied before destroying, so the loop does not enumerate a collection it
        // changes.
        foreach (BoxCollider2D dot in Engine.Components<BoxCollider2D>().Where(b => b.gameObject.layer == 22).ToList())
            Object.Destroy(dot.gameObject);
        // One fixed step lets the destroyed dots leave the scene before the obstacle is moved.
        Run(Engine.FixedStep);
        // The collider's offset is subtracted so that the collider's centre, not the object's
        // pivot, lands on the runner.
        obstacle.transform.position = Runner.transform.position - (Vector3)obstacle.GetComponent<BoxCollider2D>().offset;
    }

    [Fact]
    public void ObstaclesSpawnAheadAndAHitHurtsBouncesAndVibrates()
    {
        Play();
        NoObstacles();
        Run(3);
        GameObject obstacle = Obstacle();
        Physics2D.IgnoreLayerCollision(0, 19, false);
        PutOnRunner(obstacle);
        playerinfo.realpoint = 12;
        float health = Runner.health;
        Run(Engine.FixedStep);
        // One hit costs 21 health and 5 points (12 to 7), throws the runner upward and calls the
        // vibration plugin for 300.
        Assert.Equal(health - 21, Runner.health, 3);
        Assert.Equal(7, playerinfo.realpoint);
        Assert.True(Body.velocity.y > 5);
        Assert.Contains("com.hash.unityvibration.UnityVibration.vibrate(300)", AndroidJavaObject.Calls);
    }

    [Fact]
    public void HitsNeverTakePointsBelowZeroAndShieldOrVibrationOffChangeThem()
    {
        Play(new GameData { vibration = false });
        NoObstacles();
        Run(3);
        GameObject obstacle = Obstacle();
        // After UI.generate(0), the same hit leaves both health and points unchanged.
        UI.generate(0);
        Physics2D.IgnoreLayerCollision(0, 19, false);
        PutOnRunner(obstacle);
        playerinfo.realpoint = 10;
        float health = Runner.health;
        Run(0.1f);
        Assert.Equal(health, Runner.health);
        Assert.Equal(10, playerinfo.realpoint);

        // Six seconds later a hit counts again, and 2 points minus 5 stops at 0 instead of going
        // negative. With vibration off in the save, no vibrate call is made.
        Run(6);
        PutOnRunner(Obstacle());
        playerinfo.realpoint = 2;
        health = Runner.health;
        Run(Engine.FixedStep);
        Assert.Equal(health - 21, Runner.health, 3);
        Assert.Equal(0, playerinfo.realpoint);
        Assert.DoesNotContain(AndroidJavaObject.Calls, c => c.Contains("vibrate"));
    }

    [Fact]
    public void WoodObstaclesWaitWhileACliffOrSecondBaseLiesAhead()
    {
        Play();
        NoObstacles();
        // Each pass puts a trigger on the layer that its check object detects, 1.2 units ahead of
        // it, and clears the existing obstacles. No new obstacle may appear within 4 s while that
        // trigger is there.
        foreach (var blocker in new[] { ("cliffcheck", 21), ("pipecheck", 20) })
        {
            Transform check = GameObject.Find(blocker.Item1).transform;
            var block = new GameObject("blocker") { layer = blocker.Item2 };
            block.AddComponent<BoxCollider2D>().isTrigger = true;
            block.transform.SetParent(check);
            block.transform.localPosition = new Vector3(1.2f, 0, 0);
            foreach (GameObject old in Engine.Components<BoxCollider2D>().Select(b => b.gameObject).Where(g => g.layer == 19).ToList())
                Object.Destroy(old);
            Run(4);
            Assert.DoesNotContain(Engine.Components<BoxCollider2D>(), b => b.gameObject.layer == 19);
            Object.Destroy(block);
        }
        // The pipecheck pass leaves the second-base flag set, yet obstacles come back once no
        // blocker remains.
        Assert.True(WDObInit.scndbase);
        Run(4);
        Assert.Contains(Engine.Components<BoxCollider2D>(), b => b.gameObject.layer == 19);
    }

    [Fact]
    public void SecondBaseLetsTheRunnerThroughWhileInside()
    {
        Play();
        // While this trigger overlaps the runner, collisions between layers 0 and 20 are ignored.
        // Moving it far away restores them. GameTest's constructor resets this pair so that every
        // test starts with collisions on.
        GameObject activator = new GameObject("activator", typeof(SecndbaseActivator));
        activator.AddComponent<BoxCollider2D>().isTrigger = true;
        activator.transform.position = Runner.transform.position;
        Run(Engine.FixedStep);
        Assert.True(Physics2D.GetIgnoreLayerCollision(0, 20));
        activator.transform.position = new Vector3(100, 0, 0);
        Run(Engine.FixedStep);
        Assert.False(Physics2D.GetIgnoreLayerCollision(0, 20));
    }
}
