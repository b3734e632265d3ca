// Stand-in for the engine: the XR device, absent unless the host says otherwise.
namespace UnityEngine.XR
{
    public static class XRDevice
    {
        /// <summary>The headset's model name; null unless the host sets it.</summary>
        public static string model { get; set; }
        public static bool isPresent { get; set; }
    }
}
