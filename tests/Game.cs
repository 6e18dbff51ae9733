// Starts the game as the host does (a fresh data folder, Title first) and drives it by the host's commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    /// <summary>A fresh install: new data folder (inside its own folder, so the server records are its own too),
    /// no save, the host's scenes, the Title scene loaded.</summary>
    public static string Start(string scene = "Title")
    {
        string root = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
        string data = Path.Combine(root, "player");
        Directory.CreateDirectory(data);
        Use(data);
        SavableSingleton<SaveData>.Instance.Reset();
        CSVLoader.Instance.MonsterCorData = null;
        if (scene != null) Load(scene);
        return data;
    }

    /// <summary>Restarts the game on a data folder, as quitting and starting again does.</summary>
    public static void Use(string data)
    {
        Engine.DataPath = data;
        Engine.Reset();
        Scenes.Install();
        // a new process reads the save again from PlayerPrefs
        typeof(SavableSingleton<SaveData>).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        // and starts the game's static flags afresh
        MonsterBoxManager.end = MonsterBoxManager.isMymonsterDisp = false;
        IkuseiDataManager.Instance.SelectMonsterNo = 0;
        TamagoCanvas.isSomeThingPanelOpen = false;
        TouchPoint.isHeroWalking = false;
    }

    /// <summary>A fresh install through the title's and the prologue's buttons to the egg hunt's hub.</summary>
    public static string ToHub(Action beforeTamago = null)
    {
        string data = Start();
        Do("button StartButton", "button DouiStartButton", "button NameOpenButton", "type nameInputField タロウ");
        beforeTamago?.Invoke();
        Do("button nameButton", "wait 1");
        Assert.Equal("Tamago", SceneName);
        return data;
    }

    /// <summary>On through the floor changer to map 1, its first egg hatched and named: Ikusei.</summary>
    public static string ToIkusei(Action beforeTamago = null)
    {
        string data = ToHub(beforeTamago);
        Do("tap 0 -4", "wait 2", "button Map1", "button YesButton", "wait 2", "click", "click", "click", "click", "tap 6 0", "wait 3",
           "click", "click", "click", "button fukaButton", "wait 2", "button closeButton", "wait 3");
        Assert.Equal("Ikusei", SceneName);
        return data;
    }

    public static void Clicks(int n) { for (int i = 0; i < n; i++) Do("click"); }

    public static void Load(string scene)
    {
        Engine.LoadScene(scene);
        for (int i = 0; i < Commands.SettleFrames; i++) Engine.Frame();
    }

    /// <summary>Runs host commands; returns what they printed.</summary>
    public static string Do(params string[] lines)
    {
        var w = new StringWriter();
        foreach (var l in lines) Commands.Run(l, w);
        return w.ToString();
    }

    public static string Screen() { var w = new StringWriter(); Commands.Show(w); return w.ToString(); }

    public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    public static string SceneName { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

    /// <summary>Exceptions the game's callbacks threw (the engine catches and logs them as Unity does).</summary>
    public static string[] Errors { get { return Engine.Log.Where(l => l.StartsWith("Exception")).ToArray(); } }

    public static SaveData Save { get { return SavableSingleton<SaveData>.Instance; } }
}
