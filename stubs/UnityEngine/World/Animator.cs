// Stand-in for the engine: the Animator, which plays no clips but keeps the parameters the scripts set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Triggers are kept with the bools, as the engine does (GetBool reads a trigger's state).
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private Dictionary<string, float> floats = new Dictionary<string, float>();
        private Dictionary<string, int> ints = new Dictionary<string, int>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
        public void SetTrigger(string name) => bools[name] = true;
        public void ResetTrigger(string name) => bools[name] = false;
    }
}
