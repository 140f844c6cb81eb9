// Stand-in for the Unity engine's object model (not the engine itself): game objects, components,
// behaviours with their lifecycle messages, coroutines, Invoke, Destroy and the frame step that the
// example and the tests drive in place of the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool Dead => destroyed;

        public static bool operator ==(Object a, Object b) =>
            ReferenceEquals(a, b) || (a is null ? b.Dead : b is null && a.Dead);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>A destroyed object leaves the scene at once, or after t seconds.</summary>
        public static void Destroy(Object obj, float t = 0)
        {
            // Only a game object is destroyed here, and a component passed in is ignored, where
            // Unity removes just that component. With no delay, the object also goes at once,
            // where Unity waits for the end of the frame.
            var go = obj as GameObject;
            if (t > 0) Engine.Schedule(null, t, () => Destroy(go));
            else if (go != null && !go.destroyed) go.Kill();
        }

        /// <summary>
        /// Casting to GameObject makes a component passed in throw here, while Unity keeps that
        /// component's game object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = Engine.objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
            Array result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return result as Object[];
        }

        public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Activate(value);
        }

        internal void Activate(bool on)
        {
            if (!on) Engine.pending.RemoveAll(p => p.routine != null && p.owner.gameObject == this);
            foreach (Behaviour b in components.OfType<Behaviour>().ToArray())
            {
                if (destroyed) return;
                if (on) { b.Wake(); if (b.enabled) b.Call("OnEnable"); }
                else if (b.enabled && b.awake) b.Call("OnDisable");
            }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.active) child.gameObject.Activate(on);
        }

        internal void Kill()
        {
            if (activeInHierarchy) Activate(false);
            destroyed = true;
            foreach (Behaviour b in components.OfType<Behaviour>()) if (b.awake) b.Call("OnDestroy");
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Kill();
            transform.parent?.children.Remove(transform);
            Engine.objects.Remove(this);
            Engine.pending.RemoveAll(p => p.owner != null && p.owner.gameObject == this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (c is Behaviour b && activeInHierarchy) { b.Wake(); if (b.enabled) b.Call("OnEnable"); }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Reaches private methods too, as triggers and animation events do.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method no behaviour has is skipped silently, while Unity's SendMessage by default
            // logs an error for a message with no receiver.
            foreach (Behaviour b in components.OfType<Behaviour>().ToArray()) b.Call(methodName, value);
        }

        /// <summary>
        /// There is no tag list in this stub, so any tag gives the first active match or null,
        /// where Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal override bool Dead => gameObject.destroyed;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awake;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awake && gameObject.activeInHierarchy) Call(value ? "OnEnable" : "OnDisable");
            }
        }

        internal void Wake()
        {
            if (awake) return;
            awake = true;
            Call("Awake");
        }

        internal void Call(string method, object arg = null)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// The routine starts even on an inactive object, where Unity refuses to start a coroutine
        /// there and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
            return new Coroutine();
        }

        public void Invoke(string methodName, float time) => Engine.Schedule(this, time, () => Call(methodName));

        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>
    /// Stand-in only: the player loop. Step runs one frame: Start once before a behaviour's first
    /// Update, Update on active enabled behaviours, then due coroutines, Invokes and delayed
    /// destroys, then a pending scene load.
    /// </summary>
    public static class Engine
    {
        internal class Pending { public MonoBehaviour owner; public IEnumerator routine; public Action action; public float due; public int frame; }
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> pending = new List<Pending>();
        static int frameCount;
        static AsyncOperation load;
        static string loadName;

        internal static void Schedule(MonoBehaviour owner, float seconds, Action action) =>
            pending.Add(new Pending { owner = owner, action = action, due = Time.time + seconds, frame = frameCount + 1 });

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            pending.Add(new Pending { owner = owner, routine = routine, due = Time.time + wait, frame = frameCount + 1 });
        }

        internal static void Load(AsyncOperation operation, string sceneName) { load = operation; loadName = sceneName; }

        public static void Step(float seconds = 0.1f)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            MonoBehaviour[] live() => objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components)
                .OfType<MonoBehaviour>().Where(b => b.enabled).ToArray();
            foreach (MonoBehaviour b in live()) if (!b.started && !b.Dead) { b.started = true; b.Call("Start"); }
            foreach (MonoBehaviour b in live()) if (b.started && !b.Dead && b.gameObject.activeInHierarchy) b.Call("Update");
            foreach (Pending p in pending.Where(p => p.frame <= frameCount && p.due <= Time.time + 1e-4f).ToArray())
            {
                if (!pending.Remove(p)) continue;
                if (p.routine != null) Resume(p.owner, p.routine); else p.action();
            }
            if (load == null) return;
            if (load.progress < 0.9f) { load.progress = Math.Min(0.9f, load.progress + 0.3f); return; }
            AsyncOperation done = load;
            load = null;
            foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.kept).ToArray()) go.Kill();
            SceneManagement.SceneManager.builders[loadName]();
            done.isDone = true;
        }

        /// <summary>Runs frames of 0.1 s for the given seconds.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += 0.1f) Step();
        }

        /// <summary>Empties the scene, the timers and the clock, for a new run.</summary>
        public static void Clear()
        {
            foreach (GameObject go in objects.Where(go => go.transform.parent == null).ToArray()) go.Kill();
            pending.Clear();
            load = null;
            Time.time = 0;
            Time.timeScale = 1;
            Application.platform = RuntimePlatform.LinuxPlayer;
        }
    }
}
