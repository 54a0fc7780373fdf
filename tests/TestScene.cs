// Test helper: each test starts on a fresh engine and save folder, with the scene the host builds.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestScene
{
    /// <summary>
    /// The scene path of the login screen.
    /// </summary>
    public const string Login = "UI Root/UI001_Login/";

    /// <summary>
    /// The scene path of the billboard's label, where the game shows refusals and errors.
    /// </summary>
    public const string Billboard = "UI Root/UI000_Common/Billboard/Bot/Frame/Label";

    public static void Start()
    {
        EngineLoop.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "penguin-tests", Guid.NewGuid().ToString("N"));
        UnityEngine.Random.InitState(7);
        Host.BuildScene();
    }

    /// <summary>
    /// Collects the log lines written from now on.
    /// </summary>
    public static List<string> CaptureLog()
    {
        List<string> lines = new List<string>();
        Application.RegisterLogCallback((condition, stackTrace, type) => lines.Add(condition));
        return lines;
    }

    /// <summary>
    /// The text of the label at a scene path.
    /// </summary>
    public static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }
}
