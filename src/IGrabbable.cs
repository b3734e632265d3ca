using UnityEngine;

/// <summary>
/// Shared state of anything a hand can hold. The hand scripts set the flags (IsCatch, Isdrop,
/// IsInHand, handRight, HandOffset) and the item acts on them in its own update.
/// </summary>
public interface IGrabbable
{
    int IDobject { get; set; }
    int StatePose { get; set; }
    GameObject HandOffset { get; set; }
    GameObject HandOffsetRot { get; set; }
    bool IsInHand { get; set; }
    bool Isdrop { get; set; }
    bool IsCatch { get; set; }
    bool handRight { get; set; }
    OVRInput.Controller m_controller { get; set; }
}
