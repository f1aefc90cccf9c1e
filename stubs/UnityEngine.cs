// Stand-in for the Unity engine: only the part of UnityEngine that the game's scripts call, enough to
// run them on a plain frame loop (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate; Invoke,
// coroutines and tweens on scaled time). Nothing is rendered, no physics runs and no sound is played:
// the host (example/) builds the scenes, reports trigger contacts and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;

        public virtual string name { get => _name; set => _name = value; }

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        internal Object Copy() => (Object)MemberwiseClone();

        /// <summary>An active copy named "name(Clone)", with copies of its components and children.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)(Object)PlayerLoop.Clone((GameObject)(Object)original, position, rotation);

        /// <summary>
        /// Destruction takes effect at once and OnDestroy is never called, and a behaviour
        /// destroyed on its own gets no OnDisable. Unity destroys at the end of the frame and calls
        /// both. A Transform is kept here without a word, where Unity logs an error.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) PlayerLoop.DestroyObject(go);
            else if (obj is Component c && !(c is Transform)) { c.gameObject.components.Remove(c); c.destroyed = true; }
        }

        /// <summary>
        /// Passing a component throws InvalidCastException here. Unity accepts a component and
        /// keeps the root of its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).transform.root.gameObject.keptOnLoad = true;

        public static T FindObjectOfType<T>() where T : Object =>
            PlayerLoop.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true, keptOnLoad;
        bool _activeSelf = true;

        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            Attach(new Transform());
            PlayerLoop.objects.Add(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            if (c is Transform t)
            {
                if (transform != null)
                {
                    t.CopyFrom(transform, true);
                    components.Remove(transform);
                }
                transform = t;
                components.Insert(0, t);
            }
            else components.Add(c);
        }

        /// <summary>Adding a RectTransform replaces the Transform, as in Unity.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            if (c is MonoBehaviour mb && inScene && activeInHierarchy && !PlayerLoop.loading) PlayerLoop.Wake(mb);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>This object's and its descendants' components, active objects only.</summary>
        public T[] GetComponentsInChildren<T>() =>
            transform.SelfAndDescendants().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool was = activeInHierarchy;
            if (!value && was) PlayerLoop.Deactivate(this);
            _activeSelf = value;
            if (value && activeInHierarchy && inScene && !PlayerLoop.loading) PlayerLoop.Activate(this);
        }

        /// <summary>Calls the method on every MonoBehaviour of this object that has it, private ones too.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method name that no behaviour has is ignored without a word. Unity's default
            // SendMessage logs an error when nothing receives the message.
            foreach (var mb in components.OfType<MonoBehaviour>().ToArray())
                PlayerLoop.Send(mb, methodName, value == null ? new object[0] : new[] { value });
        }

        /// <summary>
        /// Only a whole name matches. Unity's Find also takes a path with slashes down through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) => PlayerLoop.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        public static GameObject FindWithTag(string tag) => PlayerLoop.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy && !destroyed)
                    PlayerLoop.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => PlayerLoop.timers.Add(new PlayerLoop.Timer(this, methodName, Time.time + time, 0));

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            PlayerLoop.timers.Add(new PlayerLoop.Timer(this, methodName, Time.time + time, repeatRate));

        public void CancelInvoke(string methodName) => PlayerLoop.timers.RemoveAll(tm => tm.owner == this && tm.method == methodName);

        public bool IsInvoking(string methodName) => PlayerLoop.timers.Exists(tm => tm.owner == this && tm.method == methodName);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The routine starts even when the object is inactive. Unity refuses to start it in
            // that case and logs an error.
            var co = new Coroutine { owner = this, routine = routine };
            PlayerLoop.Step(co);
            return co;
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float due;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    /// <summary>The host's side of the engine: the frame loop, scene loading and the life cycle.</summary>
    public static class PlayerLoop
    {
        internal sealed class Timer
        {
            public readonly MonoBehaviour owner;
            public readonly string method;
            public float due;
            public readonly float repeat;
            public Timer(MonoBehaviour owner, string method, float due, float repeat) { this.owner = owner; this.method = method; this.due = due; this.repeat = repeat; }
        }

        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo[]> methods = new Dictionary<(Type, string, int), MethodInfo[]>();
        internal static bool loading, inFrame;
        static float fixedTime;

        /// <summary>Every exception that a callback threw, as printed.</summary>
        public static readonly List<string> Exceptions = new List<string>();

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => g.inScene && !g.destroyed).ToArray();

        /// <summary>The active root objects of the scene, in creation order.</summary>
        public static IEnumerable<GameObject> Roots() => SceneObjects().Where(g => g.transform.parent == null && g.activeSelf);

        /// <summary>Takes an object and its children out of the scene: an asset that Instantiate copies.</summary>
        public static void MakePrefab(GameObject go)
        {
            foreach (var t in go.transform.SelfAndDescendants()) t.gameObject.inScene = false;
        }

        /// <summary>Awake, then OnEnable, for the components of every active scene object not yet awoken.</summary>
        internal static void WakeScene()
        {
            foreach (var go in SceneObjects())
                if (go.activeInHierarchy)
                    foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                        if (!mb.awoken) Wake(mb);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (var t in go.transform.SelfAndDescendants().ToArray())
                if (t.gameObject.activeInHierarchy)
                    foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
                    {
                        if (!mb.awoken) Wake(mb);
                        else if (mb.enabled) Call(mb, "OnEnable");
                    }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var t in go.transform.SelfAndDescendants().ToArray())
                if (t.gameObject.activeInHierarchy)
                    foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
                    {
                        coroutines.RemoveAll(co => co.owner == mb);
                        if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                    }
        }

        internal static void DestroyObject(GameObject go)
        {
            if (go.activeInHierarchy && go.inScene) Deactivate(go);
            foreach (var t in go.transform.SelfAndDescendants().ToArray())
            {
                t.gameObject.destroyed = true;
                foreach (var c in t.gameObject.components) c.destroyed = true;
            }
            if (go.transform.parent != null) go.transform.parent = null;
            objects.RemoveAll(g => g.destroyed);
            timers.RemoveAll(tm => tm.owner.destroyed);
            coroutines.RemoveAll(co => co.owner.destroyed);
        }

        internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
        {
            GameObject root = CloneTree(source, null);
            root.name = source.name + "(Clone)";
            root.SetActiveQuietly();
            root.transform.position = position;
            root.transform.rotation = rotation;
            if (!loading) Activate(root);
            return root;
        }

        static GameObject CloneTree(GameObject source, Transform parent)
        {
            var go = new GameObject(source.name) { tag = source.tag };
            if (!source.activeSelf) go.SetActiveQuietly(false);
            go.transform.CopyFrom(source.transform);
            if (parent != null) go.transform.SetParentLocal(parent);
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)c.Copy();
                if (copy is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
                go.Attach(copy);
            }
            foreach (var child in source.transform.children.ToArray()) CloneTree(child.gameObject, go.transform);
            return go;
        }

        /// <summary>Calls a method by name with no arguments; a missing method is skipped.</summary>
        internal static void Call(MonoBehaviour mb, string method) => Send(mb, method, new object[0]);

        /// <summary>
        /// Calls the method of that name whose parameters take the arguments, private ones too; an
        /// exception is printed and the loop goes on, as in Unity. Returns false when none fits.
        /// </summary>
        public static bool Send(MonoBehaviour mb, string method, object[] args, bool publicOnly = false)
        {
            if (!methods.TryGetValue((mb.GetType(), method, args.Length), out var found))
            {
                var list = new List<MethodInfo>();
                for (Type t = mb.GetType(); t != null; t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == method && m.GetParameters().Length == args.Length));
                methods[(mb.GetType(), method, args.Length)] = found = list.ToArray();
            }
            var candidates = found.Where(m => !publicOnly || m.IsPublic)
                .OrderBy(m => args.Length == 1 && args[0] != null && m.GetParameters()[0].ParameterType == args[0].GetType() ? 0 : 1);
            foreach (var m in candidates)
            {
                object[] converted;
                try
                {
                    converted = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
                }
                catch (Exception) { continue; }
                try { m.Invoke(mb, converted); }
                catch (TargetInvocationException e) { Report(e.InnerException); }
                return true;
            }
            return false;
        }

        static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (type.IsEnum) return Enum.ToObject(type, value);
            if (value is float f && type == typeof(int)) return (int)Math.Round(f);
            return System.Convert.ChangeType(value, type);
        }

        static void Report(Exception e)
        {
            Exceptions.Add(e.ToString());
            Console.WriteLine(e);
        }

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        static void Broadcast(string method, bool startedOnly = true)
        {
            foreach (var go in SceneObjects())
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                    if (Runs(mb) && (mb.started || !startedOnly)) Call(mb, method);
        }

        internal static void Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { coroutines.Remove(co); return; }
            }
            catch (Exception e) { Report(e); coroutines.Remove(co); return; }
            // Only WaitForSeconds delays for longer than a frame. Yielding null, a Coroutine or an
            // AsyncOperation resumes at the next frame's coroutine step. Unity waits for a yielded
            // coroutine to finish and for a yielded operation to complete.
            co.due = Time.time + (co.routine.Current is WaitForSeconds w ? w.seconds : 0);
            if (!coroutines.Contains(co)) coroutines.Add(co);
        }

        /// <summary>One frame: Start for behaviours not yet started, FixedUpdate, Update, timers, LateUpdate.</summary>
        public static void Frame()
        {
            inFrame = true;
            foreach (var go in SceneObjects())
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                    if (Runs(mb) && mb.awoken && !mb.started) { mb.started = true; Call(mb, "Start"); }
            float dt = FrameTime * Time.timeScale;
            for (fixedTime += dt; fixedTime >= FrameTime - 1e-6f; fixedTime -= FrameTime)
            {
                Time.deltaTime = FrameTime;
                Broadcast("FixedUpdate");
            }
            Time.deltaTime = dt;
            Time.time += dt;
            Broadcast("Update");
            foreach (var tm in timers.Where(tm => tm.due <= Time.time + 1e-5f).OrderBy(tm => tm.due).ToArray())
            {
                if (tm.repeat > 0) tm.due += tm.repeat; else timers.Remove(tm);
                if (!tm.owner.destroyed) Call(tm.owner, tm.method);
            }
            foreach (var co in coroutines.Where(co => co.due <= Time.time + 1e-5f).ToArray()) Step(co);
            Broadcast("LateUpdate");
            inFrame = false;
            SceneManager.LoadPending();
        }

        /// <summary>Runs frames for that much game time, unscaled, with no sleeping.</summary>
        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
        }

        /// <summary>What Unity does when the app closes: OnApplicationQuit on every running behaviour.</summary>
        public static void Quit() => Broadcast("OnApplicationQuit", false);

        /// <summary>Back to a fresh start: no objects, no timers, time and volume restored, saved data read again.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear();
            timers.Clear();
            coroutines.Clear();
            Exceptions.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            fixedTime = 0;
            AudioListener.volume = 1;
            RenderSettings.skybox = null;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            PlayerPrefs.Reload();
            SceneManager.Clear();
        }

        internal static void SetActiveQuietly(this GameObject go, bool value = true)
        {
            bool wasLoading = loading;
            loading = true;
            go.SetActive(value);
            loading = wasLoading;
        }
    }

    public class Transform : Component
    {
        Vector3 _localPosition, _localScale = Vector3.one;
        Quaternion _localRotation = Quaternion.identity;
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => _parent;
            set
            {
                // Keeps the world position and rotation, as Unity does.
                Vector3 p = position;
                Quaternion r = rotation;
                SetParentLocal(value);
                position = p;
                rotation = r;
            }
        }

        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        internal void SetParentLocal(Transform value)
        {
            _parent?.children.Remove(this);
            _parent = value;
            _parent?.children.Add(this);
        }

        /// <summary>Takes the other's local values; taking its place also takes its parent and children.</summary>
        internal void CopyFrom(Transform other, bool takePlace = false)
        {
            _localPosition = other._localPosition;
            _localRotation = other._localRotation;
            _localScale = other._localScale;
            if (!takePlace) return;
            if (other._parent != null) SetParentLocal(other._parent);
            other.SetParentLocal(null);
            foreach (var child in other.children.ToArray()) child.SetParentLocal(this);
        }

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (var child in children.ToArray())
                foreach (var t in child.SelfAndDescendants()) yield return t;
        }

        public Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
        public Vector3 localScale { get => _localScale; set => _localScale = value; }

        public Vector3 position
        {
            // World position ignores every parent's scale, and setting parent keeps no world
            // scale. In Unity a parent's scale stretches its children's positions, and reparenting
            // keeps the world scale.
            get => _parent == null ? _localPosition : _parent.position + _parent.rotation * _localPosition;
            set => _localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
        }

        public Quaternion rotation
        {
            get => _parent == null ? _localRotation : _parent.rotation * _localRotation;
            set => _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public struct Rect
    {
        public float yMin;
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public override bool Equals(object other) => other is Vector3 v && (x, y, z) == (v.x, v.y, v.z);
        public override int GetHashCode() => (x, y, z).GetHashCode();

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";

        internal System.Numerics.Vector3 ToNumerics() => new System.Numerics.Vector3(x, y, z);
        internal static Vector3 From(System.Numerics.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    }

    /// <summary>Unity's rotation: Euler angles in degrees, applied Z, then X, then Y.</summary>
    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        System.Numerics.Quaternion ToNumerics() => new System.Numerics.Quaternion(x, y, z, w);
        static Quaternion From(System.Numerics.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

        public static Quaternion Euler(float x, float y, float z) =>
            From(System.Numerics.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        public static Quaternion AngleAxis(float angle, Vector3 axis) =>
            From(System.Numerics.Quaternion.CreateFromAxisAngle(System.Numerics.Vector3.Normalize(axis.ToNumerics()), angle * Mathf.Deg2Rad));

        public static Quaternion LookRotation(Vector3 forward)
        {
            float yaw = (float)Math.Atan2(forward.x, forward.z), flat = (float)Math.Sqrt(forward.x * forward.x + forward.z * forward.z);
            float pitch = (float)Math.Atan2(-forward.y, flat);
            return Euler(pitch * Mathf.Rad2Deg, yaw * Mathf.Rad2Deg, 0);
        }

        public static Quaternion Inverse(Quaternion q) => From(System.Numerics.Quaternion.Inverse(q.ToNumerics()));
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => From(System.Numerics.Quaternion.Lerp(a.ToNumerics(), b.ToNumerics(), Mathf.Clamp01(t)));

        public static Quaternion operator *(Quaternion a, Quaternion b) => From(System.Numerics.Quaternion.Concatenate(b.ToNumerics(), a.ToNumerics()));
        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(System.Numerics.Vector3.Transform(v.ToNumerics(), q.ToNumerics()));

        public Vector3 eulerAngles
        {
            get
            {
                float ex = (float)Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
                float ey = (float)Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
                float ez = (float)Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
                return new Vector3(Mathf.Repeat(ex * Mathf.Rad2Deg, 360), Mathf.Repeat(ey * Mathf.Rad2Deg, 360), Mathf.Repeat(ez * Mathf.Rad2Deg, 360));
            }
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180, Rad2Deg = 180 / PI;
        public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float Repeat(float t, float length) => t - (float)Math.Floor(t / length) * length;

        public static float LerpAngle(float a, float b, float t)
        {
            float delta = Repeat(b - a, 360);
            if (delta > 180) delta -= 360;
            return a + delta * Clamp01(t);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>The upper bound is left out.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = PlayerLoop.FrameTime;
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, though no clip is playing. In Unity it turns false when
        /// a clip that does not loop ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Debug.Log("[Audio] " + clip.name + " played at " + position);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out int value) ? value : 0;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Camera : Behaviour { }
    public class Canvas : Behaviour { }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }
    public class Material : Object { }
    public class Sprite : Object { }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>Reachable, as a phone online is, unless a test sets it NotReachable.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>The folder that UNITY_PERSISTENT_DATA_PATH names, else one under the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".bike-ramp-stunts");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url) => Debug.Log("[OpenURL] " + url);
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);

        /// <summary>
        /// The load is not spread over frames. isDone is set once the builder has run, at once
        /// outside a frame or at the frame's end inside one.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            SceneManager.LoadScene(name);
            return SceneManager.pendingOperation;
        }
    }

    public static class Resources
    {
        /// <summary>The asset of that name in the Resources folder beside the program; null when there is none.</summary>
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            // Any file other than a .wav comes back as a plain Object, so a cast to Sprite or
            // Material fails. Unity returns the asset as its own type.
            return Path.GetExtension(file) == ".wav" ? new AudioClip { name = path } : new Object { name = path };
        }
    }

    /// <summary>Saved in PlayerPrefs.json under Application.persistentDataPath, written at each change.</summary>
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Store Data => store ??= System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Store>(System.IO.File.ReadAllText(File)) : new Store();

        internal static void Reload() => store = null;

        static void Save() => System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Data));

        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string value) ? value : defaultValue;
        public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            Data.ints[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            // Ints and strings are kept in separate maps, so one key can hold both, and SetString
            // leaves an older int under that key readable by GetInt. In Unity a key holds one
            // value, and setting it replaces a value of the other type.
            Data.strings[key] = value;
            Save();
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// Public properties are written and read too, while private fields marked SerializeField
        /// are not. Unity's JsonUtility handles serializable fields only, never properties.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>Scenes are built in code: the host registers a builder under each scene's name.</summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string active, pending;
        internal static AsyncOperation pendingOperation;

        public static void AddBuilder(string sceneName, Action build) => builders[sceneName] = build;
        public static Scene GetActiveScene() => new Scene { name = active };

        /// <summary>
        /// Inside a frame the load happens at its end; outside one, at once. Every scene object but
        /// those kept with DontDestroyOnLoad is destroyed, then the builder runs and the new objects wake.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            // Outside a frame the scene is rebuilt before LoadScene returns. In Unity the load
            // always completes in a later frame.
            pending = sceneName;
            pendingOperation = new AsyncOperation();
            if (!PlayerLoop.inFrame) LoadPending();
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            AsyncOperation operation = pendingOperation;
            pending = null;
            if (!builders.TryGetValue(name, out Action build))
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded: no builder is registered under that name");
                return;
            }
            foreach (var go in PlayerLoop.SceneObjects().Where(g => g.transform.parent == null && !g.keptOnLoad)) Object.Destroy(go);
            PlayerLoop.loading = true;
            try { build(); }
            finally { PlayerLoop.loading = false; }
            active = name;
            operation.isDone = true;
            PlayerLoop.WakeScene();
        }

        internal static void Clear() => active = pending = null;
    }
}
