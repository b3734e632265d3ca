// Stand-in for the Oculus SDK: OVRInputModule, the UI pointer module, only the ray origin the game sets.
namespace UnityEngine.EventSystems
{
    public class OVRInputModule : MonoBehaviour
    {
        /// <summary>The transform the UI laser is cast from.</summary>
        public Transform rayTransform;
    }
}
