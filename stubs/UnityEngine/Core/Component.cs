// Stand-in for the engine: components, behaviours and MonoBehaviour with its coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        private GameObject owner;
        internal bool awoken;
        internal bool enabledInScene;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        /// <summary>
        /// This tag has no setter, unlike Unity's Component.tag, where setting it sets the
        /// GameObject's tag.
        /// </summary>
        public string tag { get => owner.tag; }

        internal virtual void ResetEngineState(GameObject go)
        {
            owner = go;
            destroyed = false;
            awoken = false;
            enabledInScene = false;
        }

        internal virtual bool EnabledFlag => true;

        internal void RefreshEnabled()
        {
            bool now = !destroyed && awoken && owner.activeInHierarchy && !owner.isAsset && EnabledFlag;
            if (now == enabledInScene) return;
            enabledInScene = now;
            if (!owner.activeInHierarchy && this is MonoBehaviour mb) mb.coroutines.ForEach(c => c.done = true);
            SendMessageByName(now ? "OnEnable" : "OnDisable", null);
        }

        internal void SendMessageByName(string method, object arg)
        {
            MethodInfo m = GameObject.FindMessage(GetType(), method);
            if (m == null) return;
            try
            {
                object result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine && this is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                EngineHost.Report(e.InnerException ?? e, this, method);
            }
        }

        internal virtual void DestroyNow()
        {
            if (destroyed) return;
            if (enabledInScene) { enabledInScene = false; SendMessageByName("OnDisable", null); }
            if (awoken) SendMessageByName("OnDestroy", null);
            destroyed = true;
            owner.components.Remove(this);
        }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>() => owner.GetComponentsInParent<T>();
    }

    public class Behaviour : Component
    {
        private bool enabledFlag = true;

        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (!destroyed) RefreshEnabled();
            }
        }

        internal override bool EnabledFlag => enabledFlag;

        public bool isActiveAndEnabled => !destroyed && enabledFlag && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal override void ResetEngineState(GameObject go)
        {
            base.ResetEngineState(go);
            started = false;
            coroutines = new List<Coroutine>();
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Begin(new Coroutine(routine, null));

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = GameObject.FindMessage(GetType(), methodName);
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return Begin(new Coroutine(routine, methodName));
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines.Where(c => c.methodName == methodName)) c.done = true;
        }

        private Coroutine Begin(Coroutine c)
        {
            coroutines.Add(c);
            c.Step(this);
            return c;
        }

        // Runs after Update: each waiting coroutine goes on once what it yielded is over.
        internal void ResumeCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.done && c.Ready()) c.Step(this);
            }
            coroutines.RemoveAll(c => c.done);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly IEnumerator routine;
        internal readonly string methodName;
        internal bool done;
        private int lastFrame;
        private float resumeAt;
        private Coroutine waitingFor;

        internal Coroutine(IEnumerator routine, string methodName)
        {
            this.routine = routine;
            this.methodName = methodName;
        }

        internal bool Ready()
            => Time.frameCount > lastFrame && Time.time >= resumeAt && (waitingFor == null || waitingFor.done);

        internal void Step(MonoBehaviour owner)
        {
            lastFrame = Time.frameCount;
            waitingFor = null;
            resumeAt = 0;
            try
            {
                if (!routine.MoveNext()) { done = true; return; }
            }
            catch (Exception e)
            {
                done = true;
                EngineHost.Report(e, owner, methodName ?? "coroutine");
                return;
            }
            switch (routine.Current)
            {
                case WaitForSeconds wait: resumeAt = Time.time + wait.seconds; break;
                case Coroutine other: waitingFor = other; break;
                case IEnumerator nested: waitingFor = owner.StartCoroutine(nested); break;
            }
        }
    }
}
