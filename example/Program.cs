using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

/// <summary>
/// Plays the engine's part: loads the game scene, then runs the frame loop at 60 frames a second
/// for the seconds given (3 by default). Each frame takes one line from standard input: a key (U, L,
/// H, K, Keypad0...) or a button (Jump) held down for that frame, or an axis and its value
/// (Vertical 1, Mouse X -0.5) that holds until another line changes it. Ends at Application.Quit or
/// when the time is up.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 3f;
        var keys = new ConcurrentQueue<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null) keys.Enqueue(line.Trim());
        }) { IsBackground = true }.Start();

        GameScene scene = GameScene.Build();
        const float frame = 1f / 60f;
        var clock = Stopwatch.StartNew();
        for (int i = 0; i < seconds * 60 && !EngineHost.QuitRequested; i++)
        {
            Action release = null;
            string name = keys.TryDequeue(out string line) ? line : "";
            int space = name.LastIndexOf(' ');
            if (space > 0 && float.TryParse(name.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
            {
                Input.SetAxis(name.Substring(0, space).Trim(), value);
            }
            else if (Enum.TryParse(name, true, out KeyCode key))
            {
                Input.PressKey(key);
                release = () => Input.ReleaseKey(key);
            }
            else if (name.Length > 0)
            {
                Input.PressButton(name);
                release = () => Input.ReleaseButton(name);
            }
            EngineHost.RunFrame(frame);
            release?.Invoke();
            int wait = (int)((i + 1) * frame * 1000 - clock.ElapsedMilliseconds);
            if (wait > 0) Thread.Sleep(wait);
        }
        var loot = new System.Collections.Generic.List<string>();
        foreach (Transform spot in scene.Loot.transform) loot.Add(spot.childCount > 0 ? spot.GetChild(0).name : "empty");
        Console.WriteLine($"tapes played: {scene.Data.GetNumberCassettes()}, tapes in the scene: {UnityEngine.Object.FindObjectsOfType<PlayAudioTape>().Length}, loot: {string.Join(", ", loot)}");
        GameObject rig = UnityEngine.Object.FindObjectOfType<PlayerDebugController>()?.gameObject ?? scene.Player;
        Vector3 at = rig.transform.position;
        Console.WriteLine($"{rig.name} stands at ({at.x:0.00}, {at.y:0.00}, {at.z:0.00}), facing {rig.transform.eulerAngles.y:0} degrees");
        Console.WriteLine($"{Time.frameCount} frames, {Time.time:0.00} s of game time, {EngineHost.Errors.Count} script errors");
        return EngineHost.Errors.Count == 0 ? 0 : 1;
    }
}
