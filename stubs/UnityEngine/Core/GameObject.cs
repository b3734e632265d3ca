// Stand-in for the engine: scene objects, their components, activation and messages sent by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        private static readonly List<GameObject> scene = new List<GameObject>();
        private static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();

        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        internal bool isAsset;
        internal bool activeSelfFlag = true;

        /// <summary>
        /// Any string is accepted here, unlike in Unity, which throws when the tag is not defined
        /// in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            isAsset = EngineHost.BuildingAssets;
            transform = new Transform();
            transform.Bind(this);
            components.Add(transform);
            if (register) Register(this);
        }

        internal static void Register(GameObject go)
        {
            if (!go.isAsset) scene.Add(go);
        }

        internal static IEnumerable<GameObject> SceneObjects => scene.Where(go => !go.destroyed).ToList();

        public bool activeSelf => activeSelfFlag;

        public bool activeInHierarchy
            => activeSelfFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject gameObject => this;

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            activeSelfFlag = value;
            RefreshActivation();
        }

        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.ResetEngineState(this);
            FillSerializedFields(c);
            components.Add(c);
            RefreshActivation();
            return c;
        }

        public T GetComponent<T>() => Matching<T>(new[] { this }).FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

        public T GetComponentInChildren<T>() => Matching<T>(Descendants(this, false)).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Matching<T>(Descendants(this, includeInactive)).ToArray();

        public T GetComponentInParent<T>() => Matching<T>(Ancestors()).FirstOrDefault();

        public T[] GetComponentsInParent<T>() => Matching<T>(Ancestors()).ToArray();

        /// <summary>
        /// Only a whole name matches here. Unity's Find also accepts a path such as "Parent/Child".
        /// </summary>
        public static GameObject Find(string name) => SceneObjects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);

        private static IEnumerable<T> Matching<T>(IEnumerable<GameObject> objects)
        {
            foreach (GameObject go in objects)
                foreach (Component c in go.components.ToList())
                    if (c is T t && !c.destroyed) yield return t;
        }

        private static IEnumerable<GameObject> Descendants(GameObject go, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.isAsset) yield break;
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject d in Descendants(child.gameObject, includeInactive)) yield return d;
        }

        private IEnumerable<GameObject> Ancestors()
        {
            for (Transform t = transform; t != null; t = t.parent) yield return t.gameObject;
        }

        // As the engine does on load: public and [SerializeField] arrays, lists and strings left null become empty.
        private static void FillSerializedFields(Component c)
        {
            for (Type type = c.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.GetValue(c) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(c, "");
                    else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                }
            }
        }

        // Awake on first activation, then OnEnable/OnDisable as each component's enabled state in the scene changes.
        internal void RefreshActivation()
        {
            if (EngineHost.Loading) return;
            bool active = activeInHierarchy && !isAsset;
            foreach (Component c in components.ToList())
            {
                if (c.destroyed) continue;
                if (active && !c.awoken)
                {
                    c.awoken = true;
                    c.SendMessageByName("Awake", null);
                }
                c.RefreshEnabled();
            }
            foreach (Transform child in transform.children.ToList()) child.gameObject.RefreshActivation();
        }

        internal void SendToAll(string method, object arg)
        {
            foreach (Component c in components.ToList())
                if (!c.destroyed) c.SendMessageByName(method, arg);
        }

        internal static MethodInfo FindMessage(Type type, string method)
        {
            if (messageCache.TryGetValue((type, method), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
                if (found != null) break;
            }
            messageCache[(type, method)] = found;
            return found;
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyNow();
            foreach (Component c in components.ToList()) c.DestroyNow();
            destroyed = true;
            transform.AttachLocal(null);
            scene.Remove(this);
        }

        internal static void DestroyAllNow()
        {
            foreach (GameObject go in scene.ToList()) go.DestroyNow();
            scene.Clear();
        }
    }
}
