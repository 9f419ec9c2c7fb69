using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Obtanix.Purchasing;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh, as the program does, and types the host's commands; no
// exception or error may be logged on the way.
public abstract class Play : IDisposable
{
    protected Play()
    {
        Scenes.RegisterAll();
        PlayerPrefs.DeleteAll();
        Purchaser.TestBought.Clear();
        Restart("Initialize");
    }

    // Starts the program again with the prefs kept, as a next run would find them.
    protected static void Restart(string scene)
    {
        UpdateDialog.IsConfirmed = false;
        Engine.Start(scene);
        Engine.Frame();
    }

    public void Dispose()
    {
        Assert.Empty(Engine.Errors);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Assert.True(Program.Run(command), command);
    }

    // What the commands logged.
    protected static string Logged(params string[] commands)
    {
        return Logged(() => Do(commands));
    }

    protected static string Logged(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    protected static List<string> Shown(string kind = null)
    {
        return Engine.Drawn.Where(d => kind == null || d.Kind == kind).Select(d => d.Text).ToList();
    }

    protected static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static GameManaging Manager { get { return Find<GameManaging>("GameManager"); } }
}
