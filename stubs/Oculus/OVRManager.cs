// Stand-in for the Oculus SDK: OVRManager's input focus events, raised by the host.
using System;

public static class OVRManager
{
    /// <summary>Raised when the app gets input focus back (e.g. the system menu closes).</summary>
    public static event Action InputFocusAcquired;

    /// <summary>Raised when the app loses input focus (e.g. the system menu opens).</summary>
    public static event Action InputFocusLost;

    public static void RaiseInputFocusAcquired() => InputFocusAcquired?.Invoke();

    public static void RaiseInputFocusLost() => InputFocusLost?.Invoke();
}
