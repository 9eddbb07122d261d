// What the tests share: they drive the game through the example's host commands, one test at a time,
// since the engine stand-in is static.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    static Play() => Engine.BuildScene = Scenes.Build;

    /// <summary>Runs the host's commands and returns what they printed.</summary>
    protected static string Run(params string[] lines)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (var line in lines)
                Host.Run(line);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>Starts a round of GameScene in the mode, with no throws, past the Slicer's first second.</summary>
    protected static GameModel Round(int mode)
    {
        Run("pref Mode " + mode, "load GameScene", "wait 0.02");
        var model = GameModel.getInstance();
        model.NextThrowTime = float.MaxValue;
        Run("wait 1");
        return model;
    }

    protected static GameObject Find(string name) => Engine.Scene.FirstOrDefault(o => o.name == name);

    /// <summary>A still copy of a thrown item at the world point.</summary>
    protected static GameObject Place(int item, float x, float y) =>
        (GameObject)UnityEngine.Object.Instantiate(GameModel.getInstance().thrownObject[item], new Vector3(x, y, 0), Quaternion.identity);

    /// <summary>A swipe along the world line y between two world x positions.</summary>
    protected static string Swipe(float fromX, float toX, float y = 0) =>
        Run($"swipe {(fromX + 16) * 40} {(y + 10) * 40} {(toX + 16) * 40} {(y + 10) * 40}");

    protected static string Scene => Application.loadedLevelName;
}
