using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh scene of the start (example/Scene.cs), its own PlayerPrefs folder, the log kept; driven by the start's commands.</summary>
public abstract class GameTest : IDisposable
{
    static readonly Stubs.GameServer server = Serve();
    protected GameScene scene;
    protected readonly List<string> log = new List<string>();
    readonly string folder = Path.Combine(Path.GetTempPath(), "minetest-" + Guid.NewGuid().ToString("N"));

    static Stubs.GameServer Serve()
    {
        var s = new Stubs.GameServer(Stubs.GameServer.FreePort());
        s.Start();
        return s;
    }

    protected GameTest() { Restart(); }

    /// <summary>Runs the start's commands, one a line.</summary>
    protected void Do(params string[] lines) { foreach (var l in lines) scene.Do(l); }

    /// <summary>Play from the main menu and wait until the grid is in play.</summary>
    protected void Play() { Do("wait 1", "click NewGridSpawner PlayClick", "wait 3"); }

    /// <summary>A fresh run, as a new process: the scene built again on the same PlayerPrefs folder, or on another
    /// device's (a folder of that name inside it).</summary>
    protected void Restart(string device = null)
    {
        scene = GameScene.Build(device == null ? folder : Path.Combine(folder, device), server.Url);
        Engine.LogSink = log.Add;
        scene.Out = log.Add;
        scene.root.SetActive(true);
    }

    protected bool Logged(string part) { return log.Any(l => l.Contains(part)); }

    public void Dispose()
    {
        Engine.Reset();
        Engine.LogSink = Console.WriteLine;
        try { Directory.Delete(folder, true); } catch (IOException) { }
    }
}
