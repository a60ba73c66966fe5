// The start: plays the Unity player's part. It loads the first scene, runs the frame loop and
// reads the host's commands from standard input, one a line (see README.md):
//   wait S | tap NAME | call Type.Method [args] | type NAME TEXT | key NAME | touch X Y | release | screen | quit
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Program runs the game headless. It reads the host's commands from standard input and prints one
/// reply for each. Main takes an optional --data folder and calls Host.Start, which must run before
/// any command because it sets the data folder, reloads PlayerPrefs, wires the scene and prefab
/// tables and loads Startup. Each command line goes to Host.Run. Run executes it inside
/// EngineLoop.RunOnMainLoop, and the commands that act on the game then step one or more frames
/// with EngineLoop.Step before replying, so the reply reflects the game after those frames. When
/// input ends or the application is quitting, Main calls Host.Quit, which broadcasts
/// OnApplicationQuit and saves PlayerPrefs.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string data = "player-data";
        // The loop stops one short of the end so a trailing --data with no value is ignored, and
        // the last pair wins: with args --data a --data b, data is b.
        for (int i = 0; i < args.Length - 1; i++)
            if (args[i] == "--data") data = args[i + 1];
        Host.Start(data);
        Console.WriteLine("started: " + SceneManager.GetActiveScene().name);
        string line;
        // isQuitting is checked before each read, so the loop ends as soon as the game is quitting
        // as well as when ReadLine returns null at the end of input.
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine(Host.Run(line));
        }
        Host.Quit();
        return 0;
    }
}

/// <summary>The host's commands on the running game; the tests drive the game through it too.</summary>
public static class Host
{
    public static void Start(string dataFolder)
    {
        // The data path is set before the folder is created and PlayerPrefs reloaded.
        // Directory.CreateDirectory also makes missing parent folders and does nothing if the
        // folder exists.
        Application.persistentDataPath = dataFolder;
        Directory.CreateDirectory(Application.persistentDataPath);
        PlayerPrefs.Reload();
        EngineLoop.SceneTable = Scenes.Get;
        EngineLoop.PrefabTable = Prefabs.Get;
        // The load runs through the main loop like every command, then one Step runs a first frame
        // before Main prints the active scene's name.
        EngineLoop.RunOnMainLoop(() => SceneManager.Load("Startup"));
        EngineLoop.Step();
    }

    /// <summary>Runs a command on the engine's main loop, as Unity runs input and scene loads.</summary>
    public static string Run(string line)
    {
        // Splitting into at most two parts keeps the rest intact: "type name hello world" gives
        // "type" and "name hello world".
        string[] parts = line.Trim().Split(new[] { ' ' }, 2);
        string rest = parts.Length > 1 ? parts[1].Trim() : "";
        try
        {
            string said = null;
            // said is assigned inside the lambda, so its value is read only after RunOnMainLoop
            // has returned.
            EngineLoop.RunOnMainLoop(() => said = Command(parts[0], rest));
            return said;
        }
        catch (Exception e)
        {
            // Reflection wraps exceptions thrown by an invoked method in
            // TargetInvocationException. Unwrapping it makes the log and the reply name the game's
            // own exception, for example "call failed: " followed by the inner message.
            Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
            return parts[0] + " failed: " + (e is TargetInvocationException ? e.InnerException : e).Message;
        }
    }

    static string Command(string name, string rest)
    {
        switch (name)
        {
            // A value that is not a number makes float.Parse throw, and Run turns that into "wait
            // failed: ...".
            case "wait": return Wait(float.Parse(rest, CultureInfo.InvariantCulture));
            case "tap": return Tap(rest);
            case "call": return Call(rest);
            case "type": return Type(rest);
            case "key": return Key(rest);
            case "touch": return Touch(rest);
            case "release": return Release();
            case "screen": return Screen();
            case "quit": Quit(); return "quit";
            default: return "unknown command: " + name;
        }
    }

    public static string Wait(float seconds)
    {
        // The wait steps round(S / FrameSeconds) frames, so a wait of less than half a frame steps
        // none.
        int frames = Mathf.RoundToInt(seconds / Time.FrameSeconds);
        for (int i = 0; i < frames && !Application.isQuitting; i++) EngineLoop.Step();
        return "waited " + seconds.ToString(CultureInfo.InvariantCulture) + " s, scene " + SceneManager.GetActiveScene().name;
    }

    /// <summary>
    /// Frame steps the engine once after the action, so handlers run and the game updates before
    /// the reply is returned.
    /// </summary>
    static string Frame(string said)
    {
        EngineLoop.Step();
        return said;
    }

    /// <summary>The active object of that name (or path a/b/c), the newest where several are.</summary>
    public static GameObject Find(string name)
    {
        string[] path = name.Split('/');
        GameObject found = null;
        foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
        {
            Transform t = go.transform;
            bool match = true;
            // The path is matched from its last name upward: "a/b/c" matches an object named c
            // whose parent is b and grandparent a. Ancestors above a are not checked, so a single
            // name matches at any depth.
            for (int i = path.Length - 1; i >= 0 && match; i--, t = t?.parent)
                match = t != null && t.gameObject.name == path[i];
            // Each match overwrites found, so where several objects match, the last one
            // FindObjectsOfType returns wins.
            if (match) found = go;
        }
        return found;
    }

    public static string Tap(string name)
    {
        GameObject go = Find(name);
        if (go == null) return "tap: no active object named " + name;
        // A Button is tried first, then a Toggle, then a Collider2D, and the first one found
        // decides how the tap is made. Only the Button checks interactable.
        Button button = go.GetComponent<Button>();
        if (button != null)
        {
            if (!button.interactable) return "tap: " + name + " is not interactable";
            button.Press();
            return Frame("tapped button " + name);
        }
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null)
        {
            toggle.Press();
            return Frame("tapped toggle " + name + ", now " + (toggle.isOn ? "on" : "off"));
        }
        if (go.GetComponent<Collider2D>() != null)
        {
            // Unity sends the OnMouse messages only to a collider that is on.
            if (!go.GetComponent<Collider2D>().enabled) return "tap: " + name + "'s collider is off";
            foreach (string message in new[] { "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton" })
                go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
            return Frame("tapped " + name);
        }
        return "tap: " + name + " has no button, toggle or collider";
    }

    public static string Call(string text)
    {
        // Arguments are split on single spaces, so an argument cannot contain a space, and doubled
        // spaces give empty arguments.
        string[] parts = text.Split(' ');
        int dot = parts[0].LastIndexOf('.');
        string typeName = parts[0].Substring(0, dot), methodName = parts[0].Substring(dot + 1);
        string[] args = parts.Skip(1).ToArray();
        System.Type type = GameType(typeName);
        if (type == null) return "call: no game type " + typeName;
        // The store's answers reach the game from the store alone: no command completes a payment.
        if (typeof(UnityEngine.Purchasing.IStoreListener).IsAssignableFrom(type)) return "call: " + typeName + " takes the store's answers; only the store calls it";
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Count(p => !p.IsOptional) <= args.Length && m.GetParameters().Length >= args.Length);
        if (method == null) return "call: " + typeName + " has no public method " + methodName + " taking " + args.Length + " arguments";
        object target = null;
        if (!method.IsStatic)
        {
            // An instance method is invoked on the first active object of that type that
            // FindObjectsOfType returns.
            target = Object.FindObjectsOfType(type).FirstOrDefault();
            if (target == null) return "call: no active " + typeName + " in the scene";
        }
        ParameterInfo[] ps = method.GetParameters();
        // Missing optional arguments take their defaults: "call T.M 5" on M(int a, int b = 2)
        // passes 5 and 2.
        object[] values = ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
        object result = method.Invoke(target, values);
        return Frame("called " + typeName + "." + methodName + (method.ReturnType == typeof(void) ? "" : " = " + result));
    }

    static object Convert(string arg, System.Type type)
    {
        // Enum.Parse here is case-sensitive and accepts a member name or a numeric string.
        if (type.IsEnum) return Enum.Parse(type, arg);
        if (type == typeof(string)) return arg;
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    static System.Type GameType(string name)
    {
        // The type is matched by simple or full name. If two namespaces hold the same simple name,
        // the first in GetTypes order is used.
        return Assembly.Load("Game").GetTypes().FirstOrDefault(t => t.Name == name || t.FullName == name);
    }

    public static string Type(string text)
    {
        // Everything after the field's name, spaces included, is typed. With no text, an empty
        // string is typed.
        string[] parts = text.Split(new[] { ' ' }, 2);
        GameObject go = Find(parts[0]);
        InputField field = go == null ? null : go.GetComponent<InputField>();
        if (field == null) return "type: no active input field named " + parts[0];
        field.Type(parts.Length > 1 ? parts[1] : "");
        return Frame("typed into " + parts[0]);
    }

    public static string Key(string name)
    {
        KeyCode key;
        // ignoreCase is true, so "space" and "Space" name the same key.
        if (!Enum.TryParse(name, true, out key)) return "key: unknown key " + name;
        // The key is held for exactly one Step, then cleared.
        Input.PressKey(key);
        EngineLoop.Step();
        Input.ClearKeys();
        return "pressed " + key;
    }

    /// <summary>Puts the finger down at (or moves it to) a point in world units for a frame; says where the ship is then.</summary>
    public static string Touch(string text)
    {
        string[] xy = text.Split(' ');
        // Two numbers are required. A missing y throws, and the reply becomes "touch failed: ...".
        Vector3 world = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0f);
        // Input.Touch is given screen coordinates, so the world point is converted with the main
        // camera.
        Input.Touch(Camera.main.WorldToScreenPoint(world));
        EngineLoop.Step();
        Input.ClearKeys();
        // The ship is found by the Player tag. If there is none, only the finger is reported.
        GameObject ship = GameObject.FindGameObjectWithTag("Player");
        return "finger at " + text + (ship == null ? "" : ", ship at " + ship.transform.position);
    }

    public static string Release()
    {
        Input.Release();
        EngineLoop.Step();
        Input.ClearKeys();
        return "finger lifted";
    }

    /// <summary>The scene's name, the open popups and every active Text and TextMesh with text.</summary>
    public static string Screen()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("scene: " + SceneManager.GetActiveScene().name);
        sb.AppendLine("popups: " + string.Join(", ", Popups()));
        foreach (Text t in Object.FindObjectsOfType<Text>())
            if (t.enabled && !string.IsNullOrEmpty(t.text)) sb.AppendLine("  " + PathOf(t.transform) + ": " + t.text);
        // TextMesh has no enabled flag, so every one with text is listed, while disabled Text
        // components are skipped.
        foreach (TextMesh t in Object.FindObjectsOfType<TextMesh>())
            if (!string.IsNullOrEmpty(t.text)) sb.AppendLine("  " + PathOf(t.transform) + ": " + t.text);
        return sb.ToString().TrimEnd();
    }

    static IEnumerable<string> Popups()
    {
        System.Type type = GameType("PopupManager");
        Object manager = type == null ? null : Object.FindObjectsOfType(type).FirstOrDefault();
        FieldInfo stack = type?.GetField("popupStacks", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        // Any missing piece yields an empty list, so the screen shows "popups: ". The missing
        // pieces are no PopupManager type, no active manager, no popupStacks field or a value that
        // is not enumerable.
        if (manager == null || stack == null || !(stack.GetValue(manager) is IEnumerable popups)) return new string[0];
        // The Unity object bool conversion drops null and destroyed entries.
        return popups.Cast<Object>().Where(p => p).Select(p => p.name);
    }

    static string PathOf(Transform t)
    {
        // The path is built from the root down, in the same a/b/c form that Find accepts.
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    public static void Quit()
    {
        // OnApplicationQuit is broadcast before Save, so anything its handlers store in
        // PlayerPrefs is written.
        EngineLoop.Broadcast("OnApplicationQuit", null);
        PlayerPrefs.Save();
    }
}
