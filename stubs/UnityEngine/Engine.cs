// Stand-in for the Unity player: its frame loop, scene loading, coroutines and the messages it sends
// by name. Engine is not Unity API: it is what the host program calls to register the scenes and
// prefabs it builds, load the first scene and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30;

        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> s_Builders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<(Object target, double time)> s_Destroys = new List<(Object, double)>();
        static List<Component> s_Made;
        static bool s_Asset;
        internal static string s_NextScene;
        internal static int s_Frame;
        internal static double s_Time, s_RealTime;

        public static void RegisterScene(string name, Action build) => s_Scenes[name] = build;

        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            s_Builders[path] = build;
            s_Prefabs.Remove(path);
        }

        /// <summary>A fresh world: every object gone, time at 0, PlayerPrefs read again from its file.</summary>
        public static void Reset()
        {
            foreach (GameObject g in s_Objects.ToArray()) DestroyNow(g);
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Destroys.Clear();
            DOTween.s_Tweens.Clear();
            s_NextScene = null;
            s_Frame = 0;
            s_Time = s_RealTime = 0;
            Time.timeScale = 1;
            Input.s_MouseDown = false;
            PlayerPrefs.FilePath = PlayerPrefs.FilePath;
        }

        /// <summary>Builds a registered scene at once; scripts load scenes with SceneManager.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject g in s_Objects.Where(g => g.transform.m_Parent is null && !g.m_Kept).ToArray()) DestroyNow(g);
            Build(() => { s_Scenes[name](); return null; }, false);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
        }

        /// <summary>Clicks at that screen point for one frame.</summary>
        public static void Tap(Vector2 screenPoint)
        {
            Input.mousePosition = screenPoint;
            Input.s_MouseDown = true;
            Frame();
        }

        /// <summary>Sends a message, such as OnApplicationPause or OnApplicationQuit, to every active script.</summary>
        public static void Send(string message, params object[] args)
        {
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
            {
                if (b.m_Awoken && Live(b)) Call(b, message, args);
            }
        }

        public static void Frame()
        {
            s_Frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            s_Time += Time.deltaTime;
            // realtimeSinceStartup grows by exactly FrameTime each frame, whatever the time scale,
            // and not by wall-clock time as in Unity.
            s_RealTime += FrameTime;
            // Only Awake, Start, Update, FixedUpdate and the messages passed to Send ever reach
            // scripts here; unlike Unity, OnEnable, OnDisable, LateUpdate and OnDestroy are never
            // called.
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
            {
                if (!b.m_Awoken || b.m_Started || !Live(b)) continue;
                b.m_Started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
            {
                if (b.m_Started && Live(b)) Call(b, "Update");
            }
            // FixedUpdate runs once per frame, after Update, and reads the frame's deltaTime;
            // Unity instead runs it on its own fixed timestep, zero or more times per frame and
            // before Update, with deltaTime equal to fixedDeltaTime.
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
            {
                if (b.m_Started && Live(b)) Call(b, "FixedUpdate");
            }
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (Running(co) && !co.m_EndOfFrame && co.m_Frame <= s_Frame && co.m_Until <= s_Time + 1e-6
                    && (co.m_Wait == null || co.m_Wait.m_Done)) Step(co);
            }
            DOTween.Update(Time.deltaTime);
            foreach (Coroutine co in s_Coroutines.Where(c => c.m_EndOfFrame).ToArray())
            {
                if (Running(co)) Step(co);
            }
            foreach (var d in s_Destroys.Where(d => d.time <= s_Time + 1e-6).ToArray())
            {
                s_Destroys.Remove(d);
                DestroyNow(d.target);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            Input.s_MouseDown = false;
            if (s_NextScene == null) return;
            string scene = s_NextScene;
            s_NextScene = null;
            LoadScene(scene);
        }

        static bool Live(MonoBehaviour b) => !b.m_Destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static bool Running(Coroutine co)
        {
            if (!co.m_Done && (co.m_Owner.m_Destroyed || !co.m_Owner.gameObject.activeInHierarchy)) co.m_Done = true;
            return !co.m_Done;
        }

        /// <summary>Calls the method of that name on the most derived class that declares it.</summary>
        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name);
            if (!s_Methods.TryGetValue(key, out MethodInfo method))
            {
                Type[] types = args.Select(a => a.GetType()).ToArray();
                for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
                }
                s_Methods[key] = method;
            }
            try
            {
                method?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Created(GameObject g)
        {
            g.m_IsAsset = s_Asset;
            if (!s_Asset) s_Objects.Add(g);
        }

        internal static void Added(Component c)
        {
            if (c.gameObject.m_IsAsset) return;
            if (c is MonoBehaviour b) s_Behaviours.Add(b);
            if (s_Made != null) s_Made.Add(c);
            else Wake(c);
        }

        static void Wake(Component c)
        {
            if (c is MonoBehaviour b && !b.m_Awoken && !b.m_Destroyed && b.gameObject.activeInHierarchy)
            {
                b.m_Awoken = true;
                Call(b, "Awake");
            }
        }

        /// <summary>What a builder makes is awoken after it returns, in the order it was made.</summary>
        static GameObject Build(Func<GameObject> build, bool asset)
        {
            List<Component> outer = s_Made, made = new List<Component>();
            bool outerAsset = s_Asset;
            s_Made = made;
            s_Asset = asset;
            GameObject root;
            try
            {
                root = build();
            }
            finally
            {
                s_Made = outer;
                s_Asset = outerAsset;
            }
            if (asset) return root;
            if (outer != null) outer.AddRange(made);
            else made.ForEach(Wake);
            return root;
        }

        internal static void ActiveChanged(GameObject g)
        {
            if (g.activeInHierarchy)
            {
                if (s_Made == null) WakeAll(g);
            }
            else
            {
                foreach (Coroutine co in s_Coroutines) Running(co);
            }
        }

        static void WakeAll(GameObject g)
        {
            g.m_Components.ToList().ForEach(Wake);
            foreach (Transform child in g.transform) WakeAll(child.gameObject);
        }

        /// <summary>The prefab registered under that path, built once as an asset that is never awoken.</summary>
        internal static GameObject Prefab(string path)
        {
            if (s_Prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
            if (!s_Builders.TryGetValue(path, out Func<GameObject> build)) return null;
            prefab = Build(build, true);
            prefab.m_Builder = build;
            prefab.name = path.Substring(path.LastIndexOf('/') + 1);
            return s_Prefabs[path] = prefab;
        }

        internal static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Transform root = source.transform;
            while (!(root.m_Parent is null)) root = root.m_Parent;
            // Unlike Unity, which copies the object in its present state, the copy is rebuilt by
            // the root prefab's builder, so changes made since the build are lost and a scene
            // object can't be instantiated at all.
            if (root.gameObject.m_Builder == null) throw new NotSupportedException("Only prefabs can be instantiated here: " + source.name);
            GameObject copy = Build(root.gameObject.m_Builder, false);
            copy.name = root.name + "(Clone)";
            // For a component, the copy's first component of that type is returned, counting
            // inactive objects; Unity returns the exact counterpart of the original.
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.GetComponentInChildren(original.GetType(), true);
        }

        internal static void Destroy(Object target, float delay)
        {
            if (target) s_Destroys.Add((target, s_Time + delay));
        }

        static void DestroyNow(Object target)
        {
            if (target is Component c)
            {
                c.m_Destroyed = true;
                c.gameObject.m_Components.Remove(c);
                return;
            }
            var g = (GameObject)target;
            foreach (Transform child in g.transform) DestroyNow(child.gameObject);
            g.m_Destroyed = true;
            g.m_Components.ForEach(component => component.m_Destroyed = true);
            g.transform.m_Parent?.m_Children.Remove(g.transform);
            s_Objects.Remove(g);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner, m_Routine = routine };
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in s_Coroutines.Where(c => c.m_Routine == routine)) co.m_Done = true;
        }

        /// <summary>Runs the routine to its next yield and notes what it waits for.</summary>
        static void Step(Coroutine co)
        {
            co.m_EndOfFrame = false;
            co.m_Wait = null;
            co.m_Until = 0;
            co.m_Frame = s_Frame + 1;
            bool more;
            try
            {
                more = co.m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                co.m_Done = true;
                return;
            }
            switch (co.m_Routine.Current)
            {
                case WaitForSeconds wait:
                    co.m_Until = s_Time + wait.m_Seconds;
                    break;
                case WaitForEndOfFrame _:
                    co.m_EndOfFrame = true;
                    break;
                case IEnumerator inner:
                    co.m_Wait = StartCoroutine(co.m_Owner, inner);
                    break;
                case Coroutine other:
                    co.m_Wait = other;
                    break;
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal bool m_Done, m_EndOfFrame;
        internal int m_Frame;
        internal double m_Until;
        internal Coroutine m_Wait;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1;

        public static float deltaTime { get; internal set; }

        public static float realtimeSinceStartup => (float)Engine.s_RealTime;
    }

    public static class Input
    {
        internal static bool s_MouseDown;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && s_MouseDown;

        // The host's only pointer is the mouse: it sets no touches.
        public static int touchCount => 0;

        public static Touch GetTouch(int index) => throw new ArgumentOutOfRangeException(nameof(index));
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size, whereas Unity reports the real window or device size.
        /// </summary>
        public static int width => 720;

        public static int height => 1280;

        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is built at the end of the frame, after every root object not kept is destroyed.</summary>
        public static void LoadScene(string sceneName) => Engine.s_NextScene = sceneName;
    }
}
