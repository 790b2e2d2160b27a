using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh scene of the start (example/Scene.cs), its own folder and server, the log kept; driven by the start's commands.</summary>
public abstract class GameTest : IDisposable
{
    Stubs.GameServer server;
    protected GameScene scene;
    protected readonly List<string> log = new List<string>();
    readonly string folder = Path.Combine(Path.GetTempPath(), "minetest-" + Guid.NewGuid().ToString("N"));

    protected GameTest() { Restart(); }

    /// <summary>Runs the start's commands, one a line.</summary>
    protected void Do(params string[] lines) { foreach (var l in lines) scene.Do(l); }

    /// <summary>Play from the main menu and wait until the grid is in play.</summary>
    protected void Play() { Do("wait 1", "click NewGridSpawner PlayClick", "wait 3"); }

    /// <summary>A fresh run, as a new process: the server and the scene started again on the same folder, or the scene
    /// on another device's (a folder of that name inside it).</summary>
    protected void Restart(string device = null)
    {
        server?.Stop();
        server = new Stubs.GameServer(Stubs.GameServer.FreePort(), Path.Combine(folder, "Accounts.json"));
        server.Start();
        scene = GameScene.Build(device == null ? folder : Path.Combine(folder, device), server.Url);
        Engine.LogSink = log.Add;
        scene.Out = log.Add;
        scene.root.SetActive(true);
    }

    protected bool Logged(string part) { return log.Any(l => l.Contains(part)); }

    public void Dispose()
    {
        Engine.Reset();
        server.Stop();
        Engine.LogSink = Console.WriteLine;
        try { Directory.Delete(folder, true); } catch (IOException) { }
    }
}
