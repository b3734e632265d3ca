// Stand-in for the Oculus SDK: OVRInput, the Touch controllers' buttons, triggers, velocities and vibration.
// The host plays the hardware: it sets each controller's state with SetButton, SetAxis and SetVelocity.
using System.Collections.Generic;
using UnityEngine;

public static class OVRInput
{
    /// <summary>LTouch and RTouch are single controllers; Active means whichever one is in use, so it reads either.</summary>
    [System.Flags]
    public enum Controller { None = 0, LTouch = 1, RTouch = 2, Active = LTouch | RTouch }

    public enum Button { One, Two, Three, Four, Start }

    public enum Axis1D { PrimaryIndexTrigger, PrimaryHandTrigger }

    private class Pad
    {
        public readonly HashSet<Button> buttons = new HashSet<Button>();
        public readonly Dictionary<Axis1D, float> axes = new Dictionary<Axis1D, float>();
        public Vector3 velocity, angularVelocity;
        public float frequency, amplitude;
    }

    private static readonly Pad left = new Pad(), right = new Pad();

    private static IEnumerable<Pad> Pads(Controller controller)
    {
        if ((controller & Controller.LTouch) != 0) yield return left;
        if ((controller & Controller.RTouch) != 0) yield return right;
    }

    /// <summary>True while the button is held on any controller.</summary>
    public static bool Get(Button button) => Get(button, Controller.Active);

    public static bool Get(Button button, Controller controller)
    {
        foreach (Pad pad in Pads(controller)) if (pad.buttons.Contains(button)) return true;
        return false;
    }

    /// <summary>Axis value from 0 to 1; for Active, the larger of the two controllers.</summary>
    public static float Get(Axis1D axis, Controller controller)
    {
        float value = 0f;
        foreach (Pad pad in Pads(controller)) if (pad.axes.TryGetValue(axis, out float v) && v > value) value = v;
        return value;
    }

    public static void SetControllerVibration(float frequency, float amplitude, Controller controller)
    {
        foreach (Pad pad in Pads(controller)) { pad.frequency = frequency; pad.amplitude = amplitude; }
    }

    /// <summary>Velocity in tracking space; for Active, the left controller's.</summary>
    public static Vector3 GetLocalControllerVelocity(Controller controller)
    {
        foreach (Pad pad in Pads(controller)) return pad.velocity;
        return default(Vector3);
    }

    public static Vector3 GetLocalControllerAngularVelocity(Controller controller)
    {
        foreach (Pad pad in Pads(controller)) return pad.angularVelocity;
        return default(Vector3);
    }

    // Host side: what the hardware would report.

    public static void SetButton(Button button, Controller controller, bool pressed)
    {
        foreach (Pad pad in Pads(controller)) { if (pressed) pad.buttons.Add(button); else pad.buttons.Remove(button); }
    }

    public static void SetAxis(Axis1D axis, Controller controller, float value)
    {
        foreach (Pad pad in Pads(controller)) pad.axes[axis] = Mathf.Clamp01(value);
    }

    public static void SetVelocity(Controller controller, Vector3 linear, Vector3 angular)
    {
        foreach (Pad pad in Pads(controller)) { pad.velocity = linear; pad.angularVelocity = angular; }
    }

    /// <summary>The vibration last set on a controller (for Active, the left one).</summary>
    public static (float frequency, float amplitude) GetVibration(Controller controller)
    {
        foreach (Pad pad in Pads(controller)) return (pad.frequency, pad.amplitude);
        return (0f, 0f);
    }

    /// <summary>Releases every button and axis and clears velocities and vibration on both controllers.</summary>
    public static void ResetAll()
    {
        foreach (Pad pad in Pads(Controller.Active))
        {
            pad.buttons.Clear();
            pad.axes.Clear();
            pad.velocity = pad.angularVelocity = default(Vector3);
            pad.frequency = pad.amplitude = 0f;
        }
    }
}
