// Each test starts from a new world: the engine emptied, the scripts' statics as at program start,
// output captured, and http_proxy pointed at a port of this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class World : IDisposable
{
    public static readonly int SpeechPort;
    static readonly Dictionary<FieldInfo, object> initial;
    readonly StringWriter output = new StringWriter();

    static World()
    {
        // Binding port 0 lets the system pick a free loopback port; the listener closes at once,
        // so only the number is kept for tests to listen on as the proxy.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        SpeechPort = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Environment.SetEnvironmentVariable("http_proxy", $"http://127.0.0.1:{SpeechPort}");
        // Snapshots every settable static field of the game's assembly before any test changes it;
        // constants and readonly fields are skipped because they are not reset, and fields of open
        // generic types cannot be read without a concrete type.
        initial = typeof(GamePlay).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly && !f.DeclaringType.IsGenericTypeDefinition).ToDictionary(f => f, f => f.GetValue(null));
    }

    protected World()
    {
        // The snapshot is restored first, so a test never sees counters or flags left by the one
        // before.
        foreach (var pair in initial) pair.Key.SetValue(null, pair.Value);
        Engine.Reset();
        UnityEngine.Random.seed = 7;
        Console.SetOut(output);
    }

    protected string Output => output.ToString();
    /// <summary>
    /// Any line containing "exception:" written during the test fails it when the test is disposed.
    /// </summary>
    public void Dispose() => Assert.DoesNotContain("exception:", Output);
    protected static void Run(params string[] lines) { foreach (string line in lines) Program.Run(line); }
    protected static int Count(string name) => Engine.objects.Count(o => o.Live && o.name == name);
    protected static IEnumerable<T> Live<T>() where T : Component => Engine.Live<T>();
    /// <summary>
    /// Drops the first word of each screen line and checks that the rest begins with the name and a
    /// space, so a name does not match a longer one it prefixes.
    /// </summary>
    protected static bool Shown(string name) => Engine.ScreenLines().Any(l => l.Split(' ', 2)[1].StartsWith(name + " "));

    // Boots into the menu and loads the level; with play, taps the instruction screen away.
    protected static void Level(int n, bool play = true)
    {
        Program.Boot();
        Run($"load level_{n}", "wait 0.1");
        if (play) Run("click 480 320", "wait 0.3");
    }

    protected static void Frames(float seconds, Func<bool> until = null)
    {
        // Runs 60 frames per simulated second and checks until before each frame, so 0.5 seconds
        // is at most 30 frames.
        for (int i = 0; i < seconds * 60 && (until == null || !until()); i++) Engine.Frame();
    }
}
