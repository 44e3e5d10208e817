/*
 * Runs the game without a window and drives it from text commands. Boot registers every scene and
 * prefab builder, loads the boot scene and runs one frame. Run splits each command line into words
 * and turns it into a simulated touch, an NGUI click or press, a key, or a pause event. Every
 * action is followed by stepped frames, so the game has reacted before the next command. Time only
 * moves through Step, in fixed 1/30 s frames. Find and Show both walk the current scene roots, so
 * they see only what exists and is active at that moment.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the Unity player's part: boots the game, steps frames, turns typed commands into
/// touches, clicks and keys, and prints what the screen shows.
/// </summary>
public static class Host
{
    /// <summary>
    /// Each frame adds exactly this much simulated time, so one second is 30 frames.
    /// </summary>
    public const float FRAME = 1f / 30f;
    /// <summary>
    /// With 6 steps, each Moved event covers a sixth of the swipe's path.
    /// </summary>
    private const int SWIPE_STEPS = 6;

    /// <summary>
    /// Printed for an unknown command, and also when a number fails to parse or an argument is
    /// missing.
    /// </summary>
    public const string HELP = "commands: tap X Y | swipe X0 Y0 X1 Y1 | click NAME | press NAME | release NAME | back | pause | resume | wait SECONDS | show | quit | peer ...";

    /// <summary>Registers the scenes and prefabs, loads the boot scene and runs its first frame.</summary>
    public static void Boot()
    {
        Scenes.Register();
        SceneManager.LoadScene(Scenes.BOOT);
        // This single frame lets the boot scene's startup code run before the first command
        // arrives.
        Step(1);
    }

    public static void Step(int frames)
    {
        // A count of zero or less runs no frames.
        for (int i = 0; i < frames; i++) UnityPlayer.Step(FRAME);
    }

    public static void Wait(float seconds)
    {
        // Rounds up to whole frames. The small subtraction stops float error from adding a frame
        // at exact multiples: 1 s gives 30 − 0.001, which rounds up to 30 rather than 31, and 0.5
        // s gives 15 frames. A negative wait steps nothing.
        Step(Mathf.CeilToInt(seconds / FRAME - 0.001f));
    }

    private static Vector2 Pixel(float x, float y)
    {
        // Coordinates are fractions of the screen, so 0.5 0.5 is the center at any resolution.
        return new Vector2(x * Screen.width, y * Screen.height);
    }

    public static void Tap(float x, float y)
    {
        // Began and Ended each get their own frame, so the game sees a press and then a release at
        // the same point.
        Input.SetTouch(TouchPhase.Began, Pixel(x, y));
        Step(1);
        Input.SetTouch(TouchPhase.Ended, Pixel(x, y));
        Step(1);
    }

    public static void Swipe(float x0, float y0, float x1, float y1)
    {
        // The finger goes down at the start point and stays there for one frame.
        Input.SetTouch(TouchPhase.Began, Pixel(x0, y0));
        Step(1);
        for (int i = 1; i <= SWIPE_STEPS; i++)
        {
            // t runs from 1/6 to 1, so the last Moved event lands exactly on the end point, where
            // the touch then ends.
            float t = (float)i / SWIPE_STEPS;
            Input.SetTouch(TouchPhase.Moved, Pixel(x0 + (x1 - x0) * t, y0 + (y1 - y0) * t));
            Step(1);
        }
        Input.SetTouch(TouchPhase.Ended, Pixel(x1, y1));
        Step(1);
    }

    /// <summary>The active object of that name, the topmost (last made) when several match.</summary>
    public static GameObject Find(string name)
    {
        // Each match overwrites the last, so the last match in root order and depth-first child
        // order wins. GetComponentsInChildren skips inactive objects by default, so hidden views
        // never match.
        GameObject found = null;
        foreach (GameObject root in UnityPlayer.Roots())
        {
            foreach (Transform t in root.GetComponentsInChildren<Transform>())
            {
                // Instantiated prefabs carry "(Clone)" in their names; stripping it lets commands
                // use the plain name.
                if (t.gameObject.name == name || t.gameObject.name.Replace("(Clone)", "") == name) found = t.gameObject;
            }
        }
        return found;
    }

    public static bool Click(string name)
    {
        GameObject go = Find(name);
        if (go == null)
        {
            Console.WriteLine("no " + name + " on screen");
            return false;
        }
        UICamera.Click(go);
        Step(1);
        return true;
    }

    /// <summary>Runs one command line; false when the player quits.</summary>
    public static bool Run(string line)
    {
        // A null separator splits on any whitespace, and RemoveEmptyEntries drops the empty pieces
        // left by runs of spaces. Blank lines and lines starting with # just continue the session.
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return true;
        // The invariant culture makes "0.5" parse the same in every locale. A missing word throws
        // IndexOutOfRangeException and a bad number throws FormatException; the catch below
        // handles both.
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        try
        {
            switch (w[0])
            {
                case "tap": Tap(F(1), F(2)); break;
                case "swipe": Swipe(F(1), F(2), F(3), F(4)); break;
                // The remaining words are joined back together, so names that contain spaces still
                // match.
                case "click": Click(string.Join(" ", w.Skip(1))); break;
                case "press":
                case "release":
                    GameObject go = Find(string.Join(" ", w.Skip(1)));
                    // With no name given, w[1] throws here, and the catch prints HELP instead.
                    if (go == null) Console.WriteLine("no " + w[1] + " on screen");
                    else { UICamera.Press(go, w[0] == "press"); Step(1); }
                    break;
                // Escape is the key Unity reports for the Android back button.
                case "back": Input.PressKey(KeyCode.Escape); Step(1); break;
                case "pause": UnityPlayer.SendApplicationPause(true); Step(1); break;
                case "resume": UnityPlayer.SendApplicationPause(false); Step(1); break;
                case "wait": Wait(F(1)); break;
                case "show": Console.Write(Show()); break;
                // Peer receives the whole word array, "peer" included.
                case "peer": Peer.Run(w); break;
                case "quit": return false;
                default: Console.WriteLine(HELP); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            // Any other exception is not caught here and reaches the caller.
            Console.WriteLine(HELP);
        }
        // This also ends the session when the game itself asked to quit, for example through its
        // Quit button.
        return !Application.isQuitRequested;
    }

    /// <summary>
    /// The current screen and popup, then for each view on screen its buttons, texts and
    /// pictures; in a game, the state, scores and the lit target.
    /// </summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        UIScreenController ui = UIScreenController.Instance;
        if (ui != null)
        {
            // The header needs UIScreenController; the music state is read from SoundManager's
            // private _audio field.
            sb.AppendLine("screen: " + ui.getCurrentScreenName() + "   popup: " + (ui.getCurrentPopupName() ?? "-")
                + "   ads: " + (AdmobManager.Instance.isBannerShown ? "banner " : "") + (AdmobManager.Instance.isMiddleShown ? "middle" : "")
                + "   music: " + (((AudioSource)Build.Get(SoundManager.Instance, "_audio")).isPlaying ? "on" : "off") + (Time.timeScale == 0f ? "   time stopped" : ""));
        }
        // Groups each listed item under its enclosing screen or popup; one line is printed per
        // group.
        Dictionary<GameObject, List<string>> views = new Dictionary<GameObject, List<string>>();
        foreach (GameObject root in UnityPlayer.Roots())
        {
            foreach (Transform t in root.GetComponentsInChildren<Transform>())
            {
                Describe(t.gameObject, views);
            }
        }
        foreach (KeyValuePair<GameObject, List<string>> view in views)
        {
            sb.AppendLine("[" + view.Key.name.Replace("(Clone)", "") + "] " + string.Join("  ", view.Value));
        }
        Game game = Game.Instance;
        if (game != null && game.gameState != Game.GameState.NONE)
        {
            // Player, dart and round are stored from zero, so each is shown plus one:
            // currentPlayer 0 prints as player 1.
            sb.AppendFormat("game: {0} {1} {2}, {3}, player {4} to throw, dart {5}, round {6}, scores {7} / {8}",
                game.gameType, game.gameMode, game.gameLevel, game.gameState, game.currentPlayer + 1,
                game.getThrowCount() + 1, game.gameRound + 1, game.getPlayerScore(0), game.getPlayerScore(1));
            // A target counts as lit when any of its ring renderers is enabled;
            // Scenes.TargetEffects builds them all disabled.
            string lit = string.Join(" ", UnityEngine.Object.FindObjectsOfType<TargetEffect>()
                .Where(e => ((MeshRenderer[])Build.Get(e, "_effect")).Any(r => r != null && r.enabled)).Select(e => e.num));
            sb.Append(lit.Length > 0 ? ", target lit: " + lit : "");
            // AppendLine closes the game line whether or not a camera offset is added.
            sb.AppendLine(game.getCameraOffset() != Vector3.zero ? ", camera offset " + game.getCameraOffset() : "");
        }
        return sb.ToString();
    }

    private static void Describe(GameObject go, Dictionary<GameObject, List<string>> views)
    {
        // Climbs to the nearest ancestor holding UIScreen or UIPopup. If there is none, it stops
        // at the scene root, so stray items group under their root.
        Transform view = go.transform;
        while (view.parent != null && view.GetComponent<UIScreen>() == null && view.GetComponent<UIPopup>() == null)
        {
            view = view.parent;
        }
        Transform parent = go.transform.parent;
        // Prefixes the parent's name unless the parent is the view itself. A label under Slide
        // prints as "Slide/Close", while a direct child prints as just its own name.
        string name = (parent != null && parent != view ? parent.name + "/" : "") + go.name;
        string item = null;
        UILabel label = go.GetComponent<UILabel>();
        UISprite sprite = go.GetComponent<UISprite>();
        BoxCollider box = go.GetComponent<BoxCollider>();
        // Buttons are checked first: an enabled BoxCollider plus a script with OnClick or OnPress.
        // A button is therefore never also listed as a label or a sprite, and it is shown by the
        // name that click expects.
        if (box != null && box.enabled && go.GetComponents<MonoBehaviour>().Any(Clickable))
        {
            item = "(" + go.name.Replace("(Clone)", "") + (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName) ? " <" + sprite.spriteName + ">" : "") + ")";
        }
        else if (label != null && label.enabled && !string.IsNullOrWhiteSpace(label.text))
        {
            // Alpha is shown only when the label is partly faded.
            item = name + " \"" + label.text + "\"" + (label.alpha < 1f ? " alpha " + label.alpha.ToString("0.00", CultureInfo.InvariantCulture) : "");
        }
        else if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName) && go.transform.localScale != Vector3.zero)
        {
            // Fill is shown only when partial, for example "fill 0.40" on a countdown bar.
            item = name + " <" + sprite.spriteName + ">" + (sprite.fillAmount < 1f ? " fill " + sprite.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "");
        }
        if (item == null) return;
        // The group's list is created the first time an item is found in that view.
        if (!views.TryGetValue(view.gameObject, out List<string> items)) views[view.gameObject] = items = new List<string>();
        items.Add(item);
    }

    private static bool Clickable(MonoBehaviour c)
    {
        // Looks up public and non-public instance methods on the script's type, including
        // inherited public ones.
        return c.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null
            || c.GetType().GetMethod("OnPress", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null;
    }
}
