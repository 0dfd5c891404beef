// Plays the scenes as the player does, through its typed commands, for the tests.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>
    /// The scenes are registered once, before the first call.
    /// </summary>
    static Play() => Scenes.Register();

    public static void Scene(string name)
    {
        // Clearing the log and the quit flag means Logged and HasQuit reflect only this scene.
        Player.Log.Clear();
        Player.HasQuit = false;
        Player.Load(name);
        // One frame runs, so the scene's start-up work is done before any assertion.
        Player.Frame();
    }

    public static void Run(params string[] commands)
    {
        foreach (var command in commands) Player.Run(command);
    }

    public static GameObject Find(string name) => Player.Find(name);
    public static T Get<T>(string name) => Player.Find(name).GetComponent<T>();
    public static string Text(string name) => Get<Text>(name).text;
    /// <summary>
    /// The ": " prefix stops a longer label that merely ends with the text from matching.
    /// </summary>
    public static bool Shows(string text) => Player.Show().Split('\n').Any(line => line.EndsWith(": " + text));
    public static bool Logged(string text) => Player.Log.Any(line => line.Contains(text));
}
