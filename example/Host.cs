// The host's part, in Unity's place: starts the game on scene 0, runs frames and turns the
// player's commands into taps, swipes, key presses and button presses.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Seconds of game time each simulated frame covers; Run(1) steps 50 frames.
    /// </summary>
    public const float FrameTime = 0.02f;

    public static void Start(string saveFolder)
    {
        // The folder is created before it becomes persistentDataPath, so writes under that path
        // find it in place.
        Directory.CreateDirectory(saveFolder);
        Application.persistentDataPath = saveFolder;
        // Layer names are set before the scene is built, so scripts that look a layer up by name,
        // as cliffcheck does for cliffdetect, find it.
        Scene0.SetLayers();
        // Scene 0 is registered before it is loaded, and one frame then runs so the new scene has
        // had a frame before the first command.
        Engine.RegisterScene(0, Scene0.Build);
        Engine.LoadScene(0);
        Engine.Frame(FrameTime);
    }

    public static void Run(float seconds)
    {
        // The small tolerance absorbs float drift: for 0.1 seconds, t takes 0, 0.02, 0.04, 0.06
        // and 0.08, five frames, where a t landing just under 0.1 would otherwise add a sixth.
        for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Engine.Frame(FrameTime);
    }

    /// <summary>Carries out one command line; false once the game has quit.</summary>
    public static bool Do(string line)
    {
        // Runs of spaces give no empty words, so a blank or all-space line does nothing.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "run":
                Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "swipe":
                // Any word other than up swipes down; 200 is well past touchInputScript's default
                // minSwipe of 50.
                Swipe(words[1] == "up" ? 200 : -200);
                break;
            case "key":
                Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
                Engine.Frame(FrameTime);
                break;
            case "press":
                // The optional third word becomes the method's single argument.
                Press(words[1], words.Length > 2 ? words[2] : null);
                Engine.Frame(FrameTime);
                break;
            case "show":
                Show();
                break;
            case "quit":
                Engine.Quit();
                // False ends Program's read loop.
                return false;
            default:
                Console.WriteLine("commands: run S | swipe up|down | key Escape | press TYPE.METHOD [ARG] | show | quit");
                break;
        }
        return true;
    }

    /// <summary>A finger down and up on the touch area, under the health overlay while that is up.</summary>
    static void Swipe(float dy)
    {
        // Find returns only active objects, so the overlay, which lies over the touch area, takes
        // the swipe while it is shown.
        GameObject target = GameObject.Find("healthOverlay") ?? GameObject.Find("touchArea");
        if (target == null) { Console.WriteLine("no touch area on screen"); return; }
        // Down at y 500 and up at 500 plus dy, a frame apart, gives touchInputScript a vertical
        // delta of exactly dy.
        Engine.PointerDown(target, new Vector2(500, 500));
        Engine.Frame(FrameTime);
        Engine.PointerUp(target, new Vector2(500, 500 + dy));
        Engine.Frame(FrameTime);
    }

    /// <summary>A UI button bound to a public method of the live script of that type.</summary>
    static void Press(string binding, string arg)
    {
        string[] parts = binding.Split('.');
        // The first live script whose class name matches the part before the dot gets the call;
        // for press T.M 2 that is a T with a one-parameter M.
        MonoBehaviour script = Engine.Components<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == parts[0]);
        if (script == null) { Console.WriteLine("no button for " + binding + " on screen"); return; }
        // Overloads are told apart by parameter count only: none without an argument, one with it.
        MethodInfo method = script.GetType().GetMethods()
            .First(m => m.Name == parts[1] && m.GetParameters().Length == (arg == null ? 0 : 1));
        // The argument text is converted to the parameter's type, so 2 becomes an int for an int
        // parameter.
        object[] args = arg == null ? new object[0]
            : new[] { Convert.ChangeType(arg, method.GetParameters()[0].ParameterType) };
        // Reflection wraps an exception thrown by the game method; its inner message is printed
        // and the command loop goes on.
        try { method.Invoke(script, args); }
        catch (TargetInvocationException e) { Console.WriteLine("exception: " + e.InnerException.Message); }
    }

    static void Show()
    {
        foreach (Text t in Engine.Components<Text>().Where(t => t.enabled))
            Console.WriteLine("text " + t.gameObject.name + ": " + t.text);
        string[] panels = { "menu", "gameplay", "store", "settings", "about", "pauseScreen", "reviveScreen", "buyLivesPrompt", "noAdsButton", "heartbeat", "highscore",
            "musicOn", "effectsOn", "vibrationOn" };
        // A panel counts as open when Find sees it, that is, while it is active.
        Console.WriteLine("open: " + string.Join(" ", panels.Where(p => GameObject.Find(p) != null)));
        GameObject ch = GameObject.Find("CHARACTER");
        if (ch != null)
            Console.WriteLine("runner at " + ch.transform.position + ", health " + charscript.script.health.ToString("0.#"));
        Console.WriteLine("lives " + playerinfo.data.life + ", run points " + playerinfo.realpoint + ", points " + playerinfo.data.score
            + ", distance " + mainfile.MainFile.distance.ToString("0.0") + ", time scale " + Time.timeScale);
        for (int i = 0; i < 3; i++)
        {
            GameObject slot = GameObject.Find("slot" + i);
            // Each slot's child 0 is its icon and child 1 its filler, in the order Scene0 builds
            // them.
            Console.WriteLine("slot " + i + ": " + (slot == null ? "empty" : slot.transform.GetChild(0).GetComponent<Image>().sprite.name
                + " " + slot.transform.GetChild(1).GetComponent<Image>().fillAmount.ToString("0.00")));
        }
    }
}
