// The host's part, in Unity's place: the project's layer settings and the game's scene 0, built in
// code as the scripts expect it. Art and sound are blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene0
{
    /// <summary>
    /// Layers 8 and 9 hold the character's magnet child and the destroyer; the other layers are
    /// numbered directly below and on the objects.
    /// </summary>
    public const int Magnet = 8, Destroyer = 9;
    // A ground box is a little wider than the spacing, so that neighbours overlap: a new piece
    // starts up to a frame's movement right of the last one's end, more as the run speeds up.
    const float PieceWidth = 2, GroundWidth = 2.3f, Scroll = 0.04f;

    /// <summary>Layer names and the contacts that Unity's physics settings would switch off.</summary>
    public static void SetLayers()
    {
        // These names must match the strings scripts pass to LayerMask.NameToLayer; cliffcheck
        // masks its linecast with cliffdetect.
        Engine.SetLayer(15, "ground");
        Engine.SetLayer(19, "obstacles");
        Engine.SetLayer(20, "2ndbase");
        Engine.SetLayer(21, "cliffdetect");
        Engine.SetLayer(22, "powerups");
        Engine.SetLayer(Magnet, "magnet");
        Engine.SetLayer(Destroyer, "destroyer");
        // The character's magnet child meets pickups only.
        for (int layer = 0; layer < 32; layer++)
            if (layer != 22) Physics2D.IgnoreLayerCollision(Magnet, layer, true);
    }

    /// <summary>
    /// The object is parented before its local position is set, so x and y are relative to the
    /// parent, or to the world when parent is null.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, float x, float y, params Type[] types)
    {
        var go = new GameObject(name, types);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

    static Text Label(string name, GameObject parent, string text = "")
    {
        var t = Add<Text>(Obj(name, parent, 0, 0));
        t.text = text;
        return t;
    }

    /// <summary>
    /// Returns the object it deactivates, so a construction can be wrapped inline; such objects are
    /// off when the scene starts.
    /// </summary>
    static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static BoxCollider2D Box(GameObject go, float w, float h, float ox, float oy, bool trigger = false)
    {
        var box = Add<BoxCollider2D>(go);
        box.size = new Vector2(w, h);
        box.offset = new Vector2(ox, oy);
        box.isTrigger = trigger;
        return box;
    }

    static GameObject Scrolling(GameObject go)
    {
        Add<sidemovement>(go).diff = new Vector3(Scroll, 0, 0);
        return go;
    }

    /// <summary>Solid ground whose top is at y -1.</summary>
    static GameObject Ground(string name, GameObject parent, float x)
    {
        // The 4-high box, offset 3 down, spans y -5 to -1, and its 2.3 width overlaps each
        // neighbour 2 units away by 0.3.
        GameObject g = Obj(name, parent, x, 0);
        g.layer = 15;
        Box(g, GroundWidth, 4, 0, -3);
        return g;
    }

    static GameObject Pickup(string name)
    {
        GameObject p = Engine.Prefab(Obj(name, null, 0, 0, typeof(SpriteRenderer)));
        Add<PWRcollectable>(p);
        return p;
    }

    public static void Build()
    {
        // ---- prefabs ----
        GameObject ordinary = Engine.Prefab(Scrolling(Ground("ordinary", null, 0)));
        // The energy dot hangs 0.6 below the piece's centre in a small trigger on layer 22, the
        // only layer the magnet's reach meets.
        GameObject dots = Obj("dots", ordinary, 0, -0.6f);
        dots.layer = 22;
        Box(dots, 0.3f, 0.3f, 0, 0, true);
        Add<PWRcollectable>(Obj("energyDots(Clone)", dots, 0, 0, typeof(SpriteRenderer)));

        GameObject edge = Engine.Prefab(Scrolling(Ground("cliffEdge", null, 0)));

        // A cliff middle has no solid top: its own box is a trigger from y -5.3 to -3.7, well
        // under the ground top of -1.
        GameObject middle = Engine.Prefab(Scrolling(Obj("cliffMiddle", null, 0, 0)));
        middle.layer = 15;
        Box(middle, PieceWidth, 1.6f, 0, -4.5f, true);
        // The island is solid, from y -2 to -1, so its top is level with the ground.
        GameObject island = Obj("island", middle, 0, -1.5f);
        island.layer = 15;
        Box(island, 0.5f, 1, 0, 0);
        // The pit trigger spans y -3.6 to -1.6, across the y -2.5 line that cliffcheck casts from
        // x 7.8 to 10.2 relative to the camera.
        GameObject pit = Obj("cliffdetect", middle, 0, -2.6f);
        pit.layer = 21;
        Box(pit, PieceWidth, 2, 0, 0, true);

        // A bridge is ground with a raised second base, 0.3 high and centred at y 0.4, so its
        // underside is at 0.25.
        GameObject bridge = Engine.Prefab(Scrolling(Ground("bridge", null, 0)));
        GameObject secondBase = Obj("secondBase", bridge, 0, 0.4f);
        secondBase.layer = 20;
        Box(secondBase, PieceWidth, 0.3f, 0, 0);
        // The activator is centred at 0.4 - 0.775 = -0.375 and is 1.25 high, so it fills exactly
        // the gap from the ground top at -1 to the second base's underside at 0.25.
        GameObject activator = Obj("activator", secondBase, 0, -0.775f, typeof(SecndbaseActivator));
        Box(activator, PieceWidth, 1.25f, 0, 0, true);

        // The seed that instantiater copies has no sidemovement, only the ground box and a
        // groundscript holding the piece prefabs.
        GameObject seed = Engine.Prefab(Obj("groundSeed", null, 0, 0));
        seed.layer = 15;
        Box(seed, GroundWidth, 4, 0, -3);
        var gs = Add<groundscript>(seed);
        gs.ordinary = ordinary;
        gs.bidge = bridge;
        // All six entries of each cliff array are the same prefab, so every cliff is built alike:
        // edge, middle, edge.
        gs.cliff1 = Enumerable.Repeat(edge, 6).ToArray();
        gs.cliffcon = Enumerable.Repeat(middle, 6).ToArray();
        gs.cliff2 = Enumerable.Repeat(edge, 6).ToArray();

        // The wood cutter's trigger, 0.6 high and offset 0.7 down, spans y -1 to -0.4, standing on
        // the ground top.
        GameObject wood = Engine.Prefab(Scrolling(Obj("woodCutter", null, 0, 0, typeof(AudioSource))));
        wood.layer = 19;
        Box(wood, 0.4f, 0.6f, 0, -0.7f, true);
        // Its sound starts disabled; woodCutterSoundDelay enables it after the one-second delay
        // set next.
        wood.GetComponent<AudioSource>().enabled = false;
        Add<woodCutterSoundDelay>(wood).delay = 1;
        GameObject air = Engine.Prefab(Scrolling(Obj("airObstacle", null, 0, 0, typeof(AudioSource), typeof(airhurtscript))));
        air.layer = 19;
        air.tag = "airhurt";
        // The airborne obstacle's trigger spans y 0.35 to 0.65.
        Box(air, 0.5f, 0.3f, 0, 0.5f, true);

        // The holder is the layer-22 trigger that both bonus spawners copy, with each spawned
        // pickup parented under its copy.
        GameObject holder = Engine.Prefab(Scrolling(Obj("pickup", null, 0, 0)));
        holder.layer = 22;
        Box(holder, 0.4f, 0.4f, 0, 0, true);
        // The six normal pickups go to bonusNormal, the four bigger ones to bonusBig.
        GameObject[] normalPickups = new[] { "shield", "magnet", "BandAid", "SpeedRun", "x2power", "doublejump" }.Select(Pickup).ToArray();
        GameObject[] bigPickups = new[] { "mysteryBox", "life", "collectable", "score" }.Select(Pickup).ToArray();

        GameObject particle = Engine.Prefab(Obj("particle", null, 0, 0, typeof(SpriteRenderer), typeof(Rigidbody2D)));

        // ---- camera, generators ----
        GameObject cam = Obj("Main Camera", null, 0, 0, typeof(Animator));
        Add<CamScript>(cam).enabled = false;
        Add<mainfile>(Obj("mainscript", cam, 0, 0));
        // Spawners, checks and destroyer sit under this inactive child of the camera, so they move
        // with it; GameUIController receives it as MainGameGenerators.
        GameObject generators = Inactive(Obj("MainGameGenerators", cam, 0, 0));
        var inst = Add<instantiater>(Obj("instantiater", generators, 10, -4.5f));
        inst.obj = seed;
        // The instantiater stands 10 right of the camera at y -4.5; its endI marks half a piece
        // width, 1 unit, behind it.
        inst.endI = Obj("endI", inst.gameObject, -PieceWidth / 2, 0).transform;
        var wd = Add<WDObInit>(Obj("WDObInit", generators, 9, 0));
        wd.obj = new[] { wood, air };
        wd.obj2 = new[] { wood, air };
        // Each check is created as the next child of WDObInit, so GetChild(0) is cliffcheck and
        // GetChild(1) is pipecheck; each endI lies 2.4 ahead.
        Add<cliffcheck>(Obj("cliffcheck", wd.gameObject, -1.2f, -2.5f)).endI = Obj("endI", wd.transform.GetChild(0).gameObject, 2.4f, 0).transform;
        // The pipe check's line at y 0.4 passes through a bridge's second base, which spans 0.25
        // to 0.55.
        Add<pipecheck>(Obj("pipecheck", wd.gameObject, -1.2f, 0.4f)).endI = Obj("endI", wd.transform.GetChild(1).gameObject, 2.4f, 0).transform;
        // The destroyer is a 14-high trigger at x -9, from y -9 to 5, with a gravity-free body so
        // it does not fall.
        GameObject destroyer = Obj("destroyer", generators, -9, -2, typeof(destroyscript));
        destroyer.layer = Destroyer;
        Add<Rigidbody2D>(destroyer).gravityScale = 0;
        Box(destroyer, 0.5f, 14, 0, 0, true);
        // The bonus spawners stand half a unit apart at y -0.6, the height of the energy dots.
        var normal = Add<bonusscriptnormal>(Obj("bonusNormal", generators, 9, -0.6f));
        normal.holder = holder;
        normal.pickups = normalPickups;
        var big = Add<bonusscript>(Obj("bonusBig", generators, 9.5f, -0.6f));
        big.holder = holder;
        big.pickups = bigPickups;

        // ---- ground already in place, scenery ----
        for (float x = -7; x <= 9; x += PieceWidth) Scrolling(Ground("ground", null, x));
        GameObject background = Obj("background", null, 0, 2, typeof(SpriteRenderer));
        Box(background, 20, 10, 0, 0, true);
        Add<optimizeInit2>(background);
        GameObject fog = Obj("fog", null, 0, 0, typeof(SpriteRenderer));
        Box(fog, 20, 4, 0, 0, true);
        Add<optimizeInitforFog>(fog);
        GameObject sign = Obj("signboard", null, 4, -0.5f);
        var board = Add<signboardScript>(sign);
        board.rotateboard = true;
        board.val = 99;
        board.leg = Obj("leg", sign, 0, -0.3f);
        board.body = Obj("board", sign, 0, 0.2f);
        board.txt = Add<TextMesh>(Obj("miles", board.body, 0, 0, typeof(Renderer), typeof(miletextCorrecter)));
        Add<positioncorrector>(Obj("cloud", null, 6, 3, typeof(SpriteRenderer)));
        GameObject rain = Obj("rain", null, 0, 0, typeof(AudioSource), typeof(AudioSource));
        rain.GetComponents<AudioSource>()[0].enabled = false;
        rain.GetComponents<AudioSource>()[1].enabled = false;
        Add<rainDelaySet>(rain);

        // ---- characters ----
        GameObject fake = Obj("menuCharacter", null, -6, -0.7f, typeof(SpriteRenderer));
        // The menu character stands where the playing one starts, at x -6, y -0.7.
        Add<MainCharScreenScript>(fake).eye = Obj("eye", fake, 0.1f, 0.2f, typeof(Animator));

        GameObject ch = Inactive(Obj("CHARACTER", null, -6, -0.7f, typeof(Animator), typeof(SpriteRenderer)));
        ch.tag = "Player";
        var body = Add<Rigidbody2D>(ch);
        body.gravityScale = 3;
        // The main circle of radius 0.3, centred at y -0.7, rests exactly on the ground top at -1;
        // the smaller slide circle starts disabled.
        Add<CircleCollider2D>(ch).radius = 0.3f;
        var slideCollider = Add<CircleCollider2D>(ch);
        slideCollider.radius = 0.2f;
        slideCollider.enabled = false;
        for (int i = 0; i < 8; i++) Add<AudioSource>(ch);
        var run = Add<firstCharRunScript>(ch);
        run.cam = cam.transform;
        run.speed = 3;
        var cs = Add<charscript>(ch);
        cs.camera = cam;
        // groundPoint is 0.45 below the centre, at y -1.15, 0.15 inside the ground while the
        // character stands on it.
        cs.groundPoint = Obj("groundPoint", ch, 0, -0.45f).transform;
        // The magnet's reach is a 0.4 trigger on the magnet layer, which SetLayers lets meet only
        // pickups.
        cs.magnet = Obj("magnet", ch, 0, 0);
        cs.magnet.layer = Magnet;
        var reach = Add<CircleCollider2D>(cs.magnet);
        reach.radius = 0.4f;
        reach.isTrigger = true;
        cs.charAnim = Add<Animator>(Inactive(Obj("charAnim", ch, 0, 0)));
        cs.stepAudio = new[] { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
        cam.GetComponent<CamScript>().player = ch.transform;

        // ---- UI ----
        GameObject canvas = Obj("Canvas", null, 0, 0, typeof(AudioSource), typeof(AudioSource));
        // The canvas's second audio source starts disabled and set to loop.
        canvas.GetComponents<AudioSource>()[1].enabled = false;
        canvas.GetComponents<AudioSource>()[1].loop = true;
        var ui = Add<GameUIController>(canvas);
        ui.cameraMain = cam;
        ui.MainGameGenerators = generators;
        ui.charcter = ch;
        ui.fakeCharcter = fake;
        ui.particlesDie = particle;

        ui.menuItems = Obj("menu", canvas, 0, 0);
        ui.highscore = Obj("highscore", ui.menuItems, 0, 0);
        ui.highscoreText = Label("highscoreText", ui.highscore);
        Label("tapToPlay", ui.menuItems, "TAP TO PLAY");
        Add<noadsbuttonScript>(Obj("noAdsButton", ui.menuItems, 0, 0));

        GameObject store = Inactive(Obj("store", canvas, 0, 0));
        var shop = Add<storepanelscript>(store);
        shop.scoreText = Label("storePoints", store);
        shop.ErrorText = Label("storeMessage", store);
        // Six upgrade rows, each with a button, a cost label and a bar of five level images dimmed
        // to alpha 0.3.
        shop.durationPlus = new GameObject[6];
        shop.durationText = new GameObject[6];
        shop.duration = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            shop.durationPlus[i] = Obj("upgrade" + i, store, 0, 0);
            shop.durationText[i] = Label("upgradeCost" + i, store).gameObject;
            shop.duration[i] = Obj("upgradeBar" + i, store, 0, 0);
            for (int j = 0; j < 5; j++)
                Add<Image>(Obj("level" + j, shop.duration[i], 0, 0)).color = new Color(1, 1, 1, 0.3f);
        }
        // The settings toggles carry the names Host.Show looks for; windows lists store, settings
        // and about in that order.
        GameObject settings = Inactive(Obj("settings", canvas, 0, 0));
        ui.music = Obj("musicOn", settings, 0, 0);
        ui.efx = Obj("effectsOn", settings, 0, 0);
        ui.vibration = Obj("vibrationOn", settings, 0, 0);
        ui.windows = new[] { store, settings, Inactive(Obj("about", canvas, 0, 0)) };

        ui.gameplayItems = Inactive(Obj("gameplay", canvas, 0, 0));
        ui.score = Label("score", ui.gameplayItems, "0");
        Add<Animator>(ui.score.gameObject);
        Add<ScoreTextEnlarge>(ui.score.gameObject);
        ui.collectable = Label("lives", ui.gameplayItems);
        ui.bottomDistance = Label("distance", ui.gameplayItems);
        ui.helathbar = Add<Image>(Obj("healthBar", ui.gameplayItems, 0, 0, typeof(Animator)));
        ui.heartbeat = Inactive(Obj("heartbeat", ui.gameplayItems, 0, 0, typeof(AudioSource)));
        ui.x2 = Add<Animator>(Obj("powerFlash", ui.gameplayItems, 0, 0, typeof(Image)));
        // Nine icon sprites named after pickups: the six normal ones, then score, collectable and
        // life; mysteryBox has none.
        ui.powerUpsIcon = new[] { "shield", "magnet", "BandAid", "SpeedRun", "x2power", "doublejump", "score", "collectable", "life" }
            .Select(n => new Sprite { name = n }).ToArray();
        // Three power slots, each inactive, with its icon as child 0 and filler as child 1.
        ui.UIobjects = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject slot = ui.UIobjects[i] = Inactive(Obj("slot" + i, ui.gameplayItems, 0, 0));
            Add<Image>(Obj("icon", slot, 0, 0));
            Add<Image>(Obj("filler", slot, 0, 0));
        }
        ui.touchinput = Obj("touchArea", ui.gameplayItems, 0, 0, typeof(touchInputScript));
        // The health overlay lies over the touch area, so it takes the touches first.
        ui.healthIndic = Add<Image>(Obj("healthOverlay", ui.gameplayItems, 0, 0, typeof(touchInputScript)));

        ui.pauseScreen = Inactive(Obj("pauseScreen", canvas, 0, 0, typeof(PuseMenuScript)));
        ui.saveme = Inactive(Obj("reviveScreen", canvas, 0, 0));
        // The revive screen shows playerinfo.msg in reviveMessage; the cost label and the
        // buy-lives prompt inside the offer go to the controller.
        Add<reviveScreenScript>(ui.saveme).msgText = Label("reviveMessage", ui.saveme);
        ui.lifetext = Label("reviveCost", ui.saveme);
        GameObject offer = Obj("reviveOffer", ui.saveme, 0, 0, typeof(Animator));
        ui.lifeasker = Inactive(Obj("buyLivesPrompt", offer, 0, 0));

        GameObject player = Obj("playerinfo", null, 0, 0, typeof(AudioSource));
        Add<playerinfo>(player).controller = ui;
        Obj("IAPManager", null, 0, 0, typeof(IAPManager));
    }
}
