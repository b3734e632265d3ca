// Stand-in for the engine: the base object with the engine's null rules, Instantiate, Destroy and Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        internal static bool IsAlive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static implicit operator bool(Object o) => IsAlive(o);

        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = IsAlive(a), aliveB = IsAlive(b);
            if (!aliveA || !aliveB) return aliveA == aliveB;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && !IsAlive(this);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, null, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Clone(original, null, position, rotation);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => Clone(original, parent, position, rotation);

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (IsAlive(obj)) EngineHost.pendingDestroys.Add((obj, Time.time + t));
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsAlive(obj)) return;
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Component c) c.DestroyNow();
            else obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in GameObject.SceneObjects)
            {
                if (!go.activeInHierarchy) continue;
                if (go is T self) found.Add(self);
                foreach (Component c in go.components) if (c is T t && !c.destroyed) found.Add(t);
            }
            return found.ToArray();
        }

        // Deep copy of a hierarchy: components field by field, references inside the copy remapped.
        private static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Only a GameObject or a component can be copied here. Unity's Instantiate also copies
            // other objects, such as a ScriptableObject.
            if (source == null) throw new ArgumentException("Instantiate needs a GameObject or a Component");
            var map = new Dictionary<Object, Object>();
            var copies = new List<GameObject>();
            GameObject root = CopyTree(source, null, map, copies);
            root.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
            {
                if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
            }
            Transform t = root.transform;
            if (parent != null) { if (position.HasValue) t.AttachTo(parent); else t.AttachLocal(parent); } // no position: the original's local pose under the parent
            if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
            foreach (GameObject go in copies) GameObject.Register(go);
            root.RefreshActivation();
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<GameObject> copies)
        {
            var copy = new GameObject(source.name, false);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelfFlag = source.activeSelf;
            Transform from = source.transform, to = copy.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            if (parent != null) to.AttachLocal(parent);
            map[source] = copy;
            map[from] = to;
            copies.Add(copy);
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                // Every field is copied here, including private fields that are not serialized.
                // Unity's Instantiate copies only serialized fields and leaves the rest at their
                // initial values.
                var clone = (Component)MemberwiseCloneMethod.Invoke(c, null);
                clone.ResetEngineState(copy);
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in from.children.ToList()) CopyTree(child.gameObject, to, map, copies);
            return copy;
        }

        private static readonly MethodInfo MemberwiseCloneMethod =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        private static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type type = c.GetType(); type != null && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    object copied = CopyValue(value, map);
                    if (!ReferenceEquals(copied, value)) f.SetValue(c, copied);
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array array:
                    var newArray = (Array)array.Clone();
                    if (!array.GetType().GetElementType().IsValueType)
                        for (int i = 0; i < newArray.Length; i++) newArray.SetValue(CopyValue(newArray.GetValue(i), map), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(CopyValue(item, map));
                    return newList;
                default:
                    Type type = value.GetType();
                    if (type.IsGenericType && type.Namespace == "System.Collections.Generic")
                        return Activator.CreateInstance(type, value);
                    return value;
            }
        }
    }
}
