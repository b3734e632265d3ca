using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

/// <summary>
/// Plays the engine's part: loads the game scene, then runs the frame loop at 60 frames a second
/// for the seconds given (3 by default). Each line read on standard input names a key (U, L, H, K,
/// Keypad0...) that is held down for one frame. Ends at Application.Quit or when the time is up.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture) : 3f;
        var keys = new ConcurrentQueue<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null) keys.Enqueue(line.Trim());
        }) { IsBackground = true }.Start();

        GameScene scene = GameScene.Build();
        const float frame = 1f / 60f;
        KeyCode? held = null;
        var clock = Stopwatch.StartNew();
        for (int i = 0; i < seconds * 60 && !EngineHost.QuitRequested; i++)
        {
            if (held.HasValue) Input.ReleaseKey(held.Value);
            held = null;
            if (keys.TryDequeue(out string name) && Enum.TryParse(name, true, out KeyCode key))
            {
                Input.PressKey(key);
                held = key;
            }
            EngineHost.RunFrame(frame);
            int wait = (int)((i + 1) * frame * 1000 - clock.ElapsedMilliseconds);
            if (wait > 0) Thread.Sleep(wait);
        }
        var loot = new System.Collections.Generic.List<string>();
        foreach (Transform spot in scene.Loot.transform) loot.Add(spot.childCount > 0 ? spot.GetChild(0).name : "empty");
        Console.WriteLine($"tapes played: {scene.Data.GetNumberCassettes()}, tapes in the scene: {UnityEngine.Object.FindObjectsOfType<PlayAudioTape>().Length}, loot: {string.Join(", ", loot)}");
        Console.WriteLine($"{Time.frameCount} frames, {Time.time:0.00} s of game time, {EngineHost.Errors.Count} script errors");
        return EngineHost.Errors.Count == 0 ? 0 : 1;
    }
}
