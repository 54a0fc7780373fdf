// The start: builds the scene objects Unity would load, runs frames until the login screen is up, then takes typed
// commands (taps and tween ends) from standard input until it ends, and sends OnApplicationQuit.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Treats standard input as a script: each trimmed line is one command, and every command except
/// blank, "wait" and "show" is followed by exactly one frame.
/// </summary>
public static class Host
{
    /// <summary>
    /// Length of one frame at 60 frames per second; every Step advances the engine by this much,
    /// and Wait turns seconds into a frame count with it.
    /// </summary>
    const float FrameTime = 1f / 60f;

    public static void Main(string[] args)
    {
        // Only the exact pair "--data <dir>" changes the data folder, and it is set before any
        // scene object exists; any other arguments are ignored.
        if (args.Length == 2 && args[0] == "--data")
        {
            Application.persistentDataPath = args[1];
        }
        BuildScene();
        string line;
        // ReadLine returns null at end of input, which ends the loop and leads to the quit
        // message.
        while ((line = Console.ReadLine()) != null)
        {
            Run(line.Trim());
        }
        EngineLoop.SendApplicationQuit();
    }

    /// <summary>
    /// Builds what the scene holds, managers first and GameMain last, and runs frames until the login screen is up.
    /// </summary>
    public static void BuildScene()
    {
        GameObject uiRoot = new GameObject("UI Root");
        GameObject uiCamera = new GameObject("Camera");
        uiCamera.transform.parent = uiRoot.transform;
        uiCamera.AddComponent<Camera>();
        new GameObject("FXCamera").AddComponent<Camera>();
        // AddComponent runs Awake at once, so each manager sets its static Inst before GameMain is
        // added.
        new GameObject("SoundManager").AddComponent<SoundManager>();
        new GameObject("CorutineInstance").AddComponent<CorutineInstance>();
        new GameObject("ParticlePool").AddComponent<ParticlePool>();
        new GameObject("ADManager").AddComponent<ADManager>();
        new GameObject("IAPManager").AddComponent<IAPManager>();
        GameObject gameMain = new GameObject("GameMain");
        GameObject penguins = new GameObject("PenguinCollection");
        penguins.transform.parent = gameMain.transform;
        // Adds six children named "0" to "5" under PenguinCollection, each holding a UIAtlas.
        for (int i = 0; i < 6; i++)
        {
            GameObject penguin = new GameObject(i.ToString());
            penguin.transform.parent = penguins.transform;
            penguin.AddComponent<UIAtlas>();
        }
        gameMain.AddComponent<GameMain>();
        // Stops once GameMain reports Login, or after 600 frames (10 seconds at FrameTime) with no
        // error raised if it never does.
        for (int i = 0; i < 600 && GameMain.Inst.GameState != EnumState.enumGameState.Login; i++)
        {
            EngineLoop.Step(FrameTime);
        }
    }

    /// <summary>
    /// Runs one typed command: "Type.Method [args]", "wait S", "pause", "resume" or "show [path]".
    /// </summary>
    public static void Run(string command)
    {
        // Splits only at the first space, so "Type.Method a b" gives "Type.Method" and "a b", and
        // "wait 1.5" gives rest "1.5".
        string[] words = command.Split(new[] { ' ' }, 2);
        string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
        try
        {
            switch (words[0])
            {
                case "":
                    return;
                // Wait and show return before the trailing Step, while pause, resume and method
                // calls fall through to it.
                case "wait":
                    Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                    return;
                case "pause":
                case "resume":
                    EngineLoop.SendApplicationPause(words[0] == "pause");
                    break;
                case "show":
                    Show(Resolve(rest.Length > 0 ? rest : "UI Root"));
                    return;
                default:
                    Call(words[0], rest);
                    break;
            }
        }
        catch (Exception e)
        {
            // Any failure is logged and the frame still steps; Invoke wraps a method's own
            // exception, so the inner one is logged.
            Debug.LogError(e is TargetInvocationException ? e.InnerException : e);
        }
        EngineLoop.Step(FrameTime);
    }

    public static void Wait(float seconds)
    {
        // For example, 0.5 seconds is 0.5 × 60 = 30 frames, and a value under half a frame rounds
        // to zero frames.
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
        {
            EngineLoop.Step(FrameTime);
        }
    }

    static void Call(string typeAndMethod, string rest)
    {
        // The type name is everything before the last dot, looked up in GameMain's assembly. A
        // name without a dot throws in Substring, which Run catches.
        int dot = typeAndMethod.LastIndexOf('.');
        Type type = typeof(GameMain).Assembly.GetType(typeAndMethod.Substring(0, dot));
        // The type must expose a public static Inst field, and methods are invoked on that object.
        object target = type.GetField("Inst", BindingFlags.Public | BindingFlags.Static).GetValue(null);
        foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
        {
            ParameterInfo[] parameters = method.GetParameters();
            // A one-parameter method receives the whole rest, spaces included; otherwise rest is
            // split on spaces. The first method matching both name and count is called.
            string[] values = parameters.Length == 1 ? new[] { rest } : rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (method.Name == typeAndMethod.Substring(dot + 1) && values.Length == parameters.Length)
            {
                object[] args = new object[values.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    args[i] = Convert(values[i], parameters[i].ParameterType);
                }
                method.Invoke(target, args);
                return;
            }
        }
        throw new MissingMethodException(typeAndMethod);
    }

    static object Convert(string value, Type type)
    {
        // Transform parameters are written as scene paths and resolved the way "show" resolves
        // them.
        if (type == typeof(Transform))
        {
            return Resolve(value);
        }
        // The invariant culture makes "1.5" parse the same under any system locale.
        return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Finds a scene object by path; a "#n" segment picks the n-th child.
    /// </summary>
    static Transform Resolve(string path)
    {
        string[] parts = path.Split('/');
        // The first segment is looked up by GameObject.Find, later ones by child name or "#n"
        // index; for example, "UI Root/#0" is the Camera.
        Transform current = GameObject.Find(parts[0]).transform;
        for (int i = 1; i < parts.Length; i++)
        {
            current = parts[i].StartsWith("#") ? current.GetChild(int.Parse(parts[i].Substring(1))) : current.Find(parts[i]);
        }
        return current;
    }

    /// <summary>
    /// Prints every active label text and sprite name under the node, with its path.
    /// </summary>
    static void Show(Transform root)
    {
        // The root is included, but inactive widgets are not, since includeInactive is not passed.
        foreach (UIWidget widget in root.GetComponentsInChildren<UIWidget>())
        {
            UILabel label = widget as UILabel;
            UISprite sprite = widget as UISprite;
            // Widgets that are neither labels nor sprites yield null and are skipped, as are empty
            // texts.
            string text = label != null ? label.text : sprite != null ? sprite.spriteName : null;
            if (!string.IsNullOrEmpty(text))
            {
                string path = widget.name;
                // The path is built upward and stops before root, so it is relative to root and
                // excludes root's own name.
                for (Transform node = widget.transform.parent; node != root && node != null; node = node.parent)
                {
                    path = node.name + "/" + path;
                }
                Console.WriteLine(path + " = " + text);
            }
        }
    }
}
