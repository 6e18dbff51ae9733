// The host example: plays Unity's part for the game — builds the scenes, runs frames, reads commands from stdin.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string dataDir = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "./data";
        Directory.CreateDirectory(dataDir);
        Engine.DataPath = Path.GetFullPath(dataDir);
        Engine.Reset();
        Scenes.Install();
        var output = Console.Out;
        output.WriteLine("data folder " + Engine.DataPath + "; " + Commands.Help);
        try
        {
            Engine.LoadScene("Title");
            for (int i = 0; i < Commands.SettleFrames; i++) Engine.Frame();
        }
        catch (Exception e)
        {
            output.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
        }
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Commands.Run(line, output)) break;
        }
        return 0;
    }
}
