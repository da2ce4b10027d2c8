/*
 * Checks the run itself: the handover from the menu runner, how distance and speed grow, the HUD,
 * swipe controls, ground generation with cliffs, and scenery recycling. Each test starts the
 * scene, runs simulated time and compares positions, flags or texts with values worked out from
 * the game's formulas.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests : GameTest
{
    [Fact]
    public void TapToPlayHandsTheRunToTheRealCharacter()
    {
        Start();
        Press("GameUIController.tapToPlay");
        Run(2.5f);
        Transform cam = GameObject.Find("Main Camera").transform;
        // After 2.5 s the menu objects are gone, and the camera script has taken over from the
        // intro run script.
        Assert.False(Open("menu") || Open("menuCharacter"));
        Assert.True(Open("gameplay") && Open("MainGameGenerators"));
        Assert.True(cam.GetComponent<CamScript>().enabled);
        Assert.False(Runner.GetComponent<firstCharRunScript>().enabled);
        Run(1);
        // The camera then sits 2.5 units ahead of the runner on x.
        Assert.Equal(Runner.transform.position.x + 2.5f, cam.position.x, 3);
    }

    [Fact]
    public void DistanceSpeedAndHudFollowTheRun()
    {
        Play();
        NoObstacles();
        Run(1);
        float before = mainfile.MainFile.distance;
        Run(Engine.FixedStep);
        // Each fixed step adds 0.011 + vx / 2000 to the distance. Speed follows 0.9 + distance /
        // 90, so 9 m gives 1.0.
        Assert.Equal(0.011f + Body.velocity.x / 2000f, mainfile.MainFile.distance - before, 4);
        Assert.Equal(0.9f + mainfile.MainFile.distance / 90f, Runner.curvel, 3);
        Assert.Equal(mainfile.MainFile.distance.ToString("0") + " m", Text("distance"));
        Assert.Equal("5", Text("lives"));
        Assert.Equal(playerinfo.realpoint.ToString(), Text("score"));

        // Health 20 fills the bar to 0.2 and sets the warning alpha to 1 - 20/150 ≈ 0.867. The
        // heartbeat appears only once effects are back on.
        playerinfo.data.efx = false;
        Runner.health = 20;
        Run(Engine.FixedStep);
        Assert.Equal(0.2f, UI.helathbar.fillAmount, 3);
        Assert.Equal(1 - 20 / 150f, UI.healthIndic.color.a, 3);
        Assert.False(Open("heartbeat"));
        playerinfo.data.efx = true;
        Run(Engine.FixedStep);
        Assert.True(Open("heartbeat"));

        // At 900 m the horizontal velocity is 4.
        mainfile.MainFile.distance = 900;
        Run(Engine.FixedStep);
        Assert.Equal(4, Body.velocity.x);
    }

    [Fact]
    public void SwipesJumpDoubleJumpAndSlide()
    {
        Play();
        NoObstacles();
        // A slide, a jump above 10 upward that arms the second jump, then the second jump that
        // uses it up. Both fire a "jump" trigger, and swiping down in the air fires "jumpslide".
        Host.Do("swipe down");
        Assert.True(charscript.slide);
        Host.Do("swipe up");
        Assert.True(Body.velocity.y > 10 && charscript.sndjump);
        Host.Do("swipe up");
        Assert.False(charscript.sndjump);
        List<string> moves = Runner.GetComponent<Animator>().triggers;
        Assert.Equal(2, moves.Count(t => t == "jump"));
        Host.Do("swipe down");
        Assert.Contains("jumpslide", moves);
        Run(2);
        // Ground pieces meet: on flat ground no frame leaves the runner without ground.
        for (int i = 0; i < 150; i++, Run(Host.FrameTime))
            Assert.True(charscript.grounded);

        // At health 50 two swipes still leave the second jump armed.
        Runner.health = 50;
        Host.Do("swipe up");
        Host.Do("swipe up");
        Assert.True(charscript.sndjump);
        Run(2);

        // With the double-jump power-up on, one swipe lifts the runner faster than 15.
        Runner.jumpojump = true;
        Host.Do("swipe up");
        Assert.True(Body.velocity.y > 15);
    }

    [Fact]
    public void GroundStartsSafeThenBringsCliffsAndIsClearedBehind()
    {
        Start();
        NoObstacles();
        Press("GameUIController.tapToPlay");
        var seen = new List<GameObject>();
        // Records each new cloned ground piece on layer 15 in spawn order over 600 steps. The
        // first six must be ordinary, and the first cliff middle must sit between two edges.
        for (int i = 0; i < 600; i++)
        {
            Run(Engine.FixedStep);
            seen.AddRange(Engine.Components<sidemovement>().Select(s => s.gameObject)
                .Where(g => g.layer == 15 && g.name.EndsWith("(Clone)") && !seen.Contains(g)));
        }
        List<string> names = seen.Select(g => g.name).ToList();
        Assert.All(names.Take(6), n => Assert.Equal("ordinary(Clone)", n));
        int cliff = names.IndexOf("cliffMiddle(Clone)");
        Assert.True(cliff > 6);
        Assert.Equal("cliffEdge(Clone)", names[cliff - 1]);
        Assert.Equal("cliffEdge(Clone)", names[cliff + 1]);
        float height = seen[cliff].transform.position.y;
        // Each gap beside the island must be wider than the runner's diameter, or the runner could
        // not fall into the pit.
        Assert.InRange(height, -0.4f, 0.55f);
        // The pit's gaps on either side of its island (the piece's first child) let the runner fall through.
        BoxCollider2D island = seen[cliff].transform.GetChild(0).GetComponent<BoxCollider2D>();
        float Left(BoxCollider2D b) => b.transform.position.x + b.offset.x - b.size.x / 2;
        float Right(BoxCollider2D b) => Left(b) + b.size.x;
        float runner = 2 * Runner.collider.radius;
        Assert.True(Left(island) - Right(seen[cliff - 1].GetComponent<BoxCollider2D>()) > runner);
        Assert.True(Left(seen[cliff + 1].GetComponent<BoxCollider2D>()) - Right(island) > runner);
        float camX = GameObject.Find("Main Camera").transform.position.x;
        // Pieces more than 10 units behind the camera must already have been removed.
        Assert.DoesNotContain(Engine.Components<sidemovement>(), s => s.transform.position.x < camX - 10);
    }

    [Fact]
    public void SceneryRecyclesTiltsAndSounds()
    {
        Play();
        Transform background = GameObject.Find("background").transform;
        Transform fog = GameObject.Find("fog").transform;
        float camX = GameObject.Find("Main Camera").transform.position.x;
        float cloud = GameObject.Find("cloud").transform.position.x;
        // Background and fog placed 30 units behind the camera jump to 10 units ahead of it within
        // 1.1 s. The cloud drifts left at 1 unit per second.
        background.position = new Vector3(camX - 30, 2, 0);
        fog.position = new Vector3(camX - 30, 0, 0);
        Run(1.1f);
        Assert.Equal(camX + 10, background.position.x, 3);
        Assert.Equal(camX + 10, fog.position.x, 3);
        Assert.Equal(cloud - 1.1f, GameObject.Find("cloud").transform.position.x, 2);
        Assert.Equal("99 MILES", GameObject.Find("miles").GetComponent<TextMesh>().text);
        Assert.Equal(9, GameObject.Find("miles").GetComponent<Renderer>().sortingOrder);
        float tilt = GameObject.Find("board").transform.rotation.eulerAngles.z;
        // The board's z angle must stay within 20 degrees either way of upright.
        Assert.True(tilt <= 20 || tilt >= 340);
        Assert.True(GameObject.Find("rain").GetComponents<AudioSource>()[1].enabled);
    }
}
