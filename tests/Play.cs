using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game is full of statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does and types its commands.
/// </summary>
public static class Play
{
    /// <summary>
    /// A start of the app; fresh clears the saved PlayerPrefs first.
    /// </summary>
    public static string Launch(bool fresh = true)
    {
        Engine.UnloadScene();
        AdUtilities.LastAdShowTime = 0;
        if (fresh) PlayerPrefs.DeleteAll();
        return Capture(() =>
        {
            Scene.Build();
            Engine.Step();
        });
    }

    /// <summary>
    /// A start with the tutorial already seen, so the menu opens.
    /// </summary>
    public static void LaunchToMenu()
    {
        Launch();
        TutorialScreen.TutorialShowed = true;
        Launch(fresh: false);
    }

    /// <summary>
    /// From the menu, starts a classic match with the play button on show, and runs until the
    /// game screen.
    /// </summary>
    public static string Match()
    {
        GameManager.Instance.isEventPlayActive = false;
        Do("wait 3");
        return Do(UIScreenController.Instance.menuScreen.playButton.gameObject.activeInHierarchy ? "click playButton" : "click playSmallButton", "wait 1");
    }

    /// <summary>
    /// Moves the player out of the living area, where the next frame eliminates it.
    /// </summary>
    public static string Lose()
    {
        GameManager.Instance.playerCharacter.transform.position = new Vector3(1000, 0, 0);
        return Do("wait 0.1");
    }

    /// <summary>
    /// Types the commands at the example's prompt and returns what the game printed.
    /// </summary>
    public static string Do(params string[] commands)
    {
        return Capture(() =>
        {
            foreach (var command in commands) Program.Run(command);
        });
    }

    private static string Capture(Action action)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
