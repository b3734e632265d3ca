using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: a fresh engine, controllers and audio for each test, frames run as the
/// engine runs them, and no script exception left over at the end.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected const float Frame = 1f / 60f;

    protected SceneTest()
    {
        Clear();
    }

    public void Dispose()
    {
        var errors = EngineHost.Errors.ToArray();
        Clear();
        Assert.Empty(errors);
    }

    private static void Clear()
    {
        EngineHost.Reset();
        OVRInput.ResetAll();
        FMODUnity.RuntimeManager.Started.Clear();
        FMODUnity.RuntimeManager.BusVolumes.Clear();
        UnityEngine.XR.XRDevice.isPresent = false;
        UnityEngine.XR.XRDevice.model = null;
        UnityEngine.Random.InitState(1);
    }

    protected static void Frames(int count = 1)
    {
        for (int i = 0; i < count; i++) EngineHost.RunFrame(Frame);
    }

    protected static void Seconds(float seconds) => Frames((int)Math.Ceiling(seconds / Frame));

    /// <summary>Holds a key down for one frame, as a press on the keyboard.</summary>
    protected static void Press(KeyCode key)
    {
        Input.PressKey(key);
        Frames();
        Input.ReleaseKey(key);
    }
}
