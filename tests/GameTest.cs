using System;
using System.IO;
using UnityEngine;

// The engine's state is static and shared, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as example/ does and waits on the menu; what the game prints is kept in Log.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter _out = Console.Out;
    readonly StringWriter _log = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(_log);
        Host.Start();
        Host.Wait(7);
    }

    protected string Log => _log.ToString();

    /// <summary>Runs commands as typed into the start.</summary>
    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Host.Run(command);
    }

    protected static GameObject Find(string path) => Host.Find(path);
    protected static T Get<T>(string path) => Host.Find(path).GetComponent<T>();

    /// <summary>Plays level 0 from the menu, through LoadGame.</summary>
    protected static void PlayLevel() => Run("click StartBt", "click LevelsContent/0", "wait 7");

    public void Dispose() => Console.SetOut(_out);
}
