// Stand-in for the FMOD audio engine: the Unity integration (RuntimeManager, RuntimeUtils).
using System.Collections.Generic;
using UnityEngine;
using FMOD;
using FMOD.Studio;

namespace FMODUnity
{
    public static class RuntimeManager
    {
        /// <summary>How long every started event plays, in seconds of game time.</summary>
        public static float EventLength = 2f;

        /// <summary>The path of every event started so far, in order.</summary>
        public static readonly List<string> Started = new List<string>();

        /// <summary>Volume set on each bus, by bus path.</summary>
        public static readonly Dictionary<string, float> BusVolumes = new Dictionary<string, float>();

        public static Bus GetBus(string path) => new Bus(path);

        public static EventInstance CreateInstance(string path) => new EventInstance(path);

        /// <summary>The instance's 3D position follows the transform while it plays.</summary>
        public static void AttachInstanceToGameObject(EventInstance instance, Transform transform, Rigidbody rigidBody)
        {
            instance.Attach(transform);
        }
    }

    public static class RuntimeUtils
    {
        public static VECTOR ToFMODVector(this Vector3 vec) => new VECTOR { x = vec.x, y = vec.y, z = vec.z };

        public static ATTRIBUTES_3D To3DAttributes(Transform transform) => new ATTRIBUTES_3D
        {
            position = transform.position.ToFMODVector(),
            forward = transform.forward.ToFMODVector(),
            up = transform.up.ToFMODVector(),
        };

        public static ATTRIBUTES_3D To3DAttributes(GameObject go) => To3DAttributes(go.transform);
    }
}
