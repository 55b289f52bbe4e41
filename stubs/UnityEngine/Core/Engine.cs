// The stand-in's own driver (not Unity API): the host (the example and the tests) registers scene
// builders, loads a scene, steps frames, presses keys, sets touches, quits and resets. It does
// Unity's part: the object lists, the Awake / OnEnable / Start / Update / LateUpdate / OnDisable /
// OnDestroy messages, coroutines, Invoke, deferred destruction and scene loads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        private static readonly List<Object> PendingDestroy = new List<Object>();
        private static readonly List<Action> NextFrame = new List<Action>();
        private static readonly List<(MonoBehaviour owner, string method, float time)> Invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<AsyncOperation> Loads = new List<AsyncOperation>();
        private static string _pendingLoad;
        private static int _silent;

        /// <summary>Where the host's output goes: Debug lines, analytics, services, opened addresses.</summary>
        public static Action<string> Output = Console.WriteLine;

        /// <summary>Every exception a script threw and Unity would have logged, in order.</summary>
        public static readonly List<string> Exceptions = new List<string>();

        public static int Frame { get; private set; }
        internal static int EndOfFrameCount { get; private set; }
        public static string SceneName { get; private set; } = "";
        public static bool QuitRequested { get; internal set; }
        public static bool HasQuit { get; private set; }

        internal static void Print(string line)
        {
            Output?.Invoke(line);
        }

        internal static void RunNextFrame(Action action)
        {
            NextFrame.Add(action);
        }

        public static void RegisterScene(string name, Action builder)
        {
            Builders[name] = builder;
        }

        /// <summary>Loads a scene at once: what the host does to start the game.</summary>
        public static void LoadScene(string name)
        {
            Load(name);
            DestroyPending();
        }

        public static void PressKey(KeyCode key)
        {
            Input.Pressed.Add(key);
        }

        public static void SetTouches(params Touch[] touches)
        {
            Input.Current = touches;
        }

        /// <summary>Runs one frame of dt seconds (scaled by Time.timeScale).</summary>
        public static void Step(float dt = 1f / 30f)
        {
            if (HasQuit)
            {
                return;
            }
            Frame++;
            Time.Advance(dt);
            foreach (Action action in NextFrame.ToArray())
            {
                NextFrame.Remove(action);
                action();
            }
            foreach (Component c in LiveComponents())
            {
                if (c is Behaviour b && !b.Started && b.Awoken && b.enabled && Alive(b))
                {
                    b.Started = true;
                    Messages.Call(b, "Start", null, false);
                }
            }
            // No FixedUpdate or physics step runs in this frame, unlike Unity's player loop, which
            // calls FixedUpdate before Update.
            CallAll("Update");
            Coroutines.Resume();
            foreach (var invoke in Invokes.ToArray())
            {
                if (Time.time >= invoke.time)
                {
                    Invokes.Remove(invoke);
                    if (Alive(invoke.owner))
                    {
                        Messages.Call(invoke.owner, invoke.method, null, false);
                    }
                }
            }
            CallAll("LateUpdate");
            EndOfFrameCount++;
            Coroutines.EndOfFrame();
            DestroyPending();
            ProgressLoads();
            Input.Clear();
            if (QuitRequested)
            {
                Quit();
            }
        }

        /// <summary>What Application.Quit ends in: every object is destroyed and PlayerPrefs are written.</summary>
        public static void Quit()
        {
            if (HasQuit)
            {
                return;
            }
            DestroyAll();
            PlayerPrefs.Save();
            HasQuit = true;
        }

        /// <summary>Destroys everything and puts every setting back, for the next test.</summary>
        public static void Reset()
        {
            DestroyAll();
            Builders.Clear();
            PendingDestroy.Clear();
            NextFrame.Clear();
            Invokes.Clear();
            Loads.Clear();
            Coroutines.All.Clear();
            Exceptions.Clear();
            _pendingLoad = null;
            _silent = 0;
            Frame = 0;
            EndOfFrameCount = 0;
            SceneName = "";
            QuitRequested = false;
            HasQuit = false;
            Time.Reset();
            Input.Clear();
            Screen.Reset();
            Application.Reset();
            PlayerPrefs.Reset();
            ResetServices?.Invoke();
        }

        /// <summary>Other parts of the stand-in put their own state back here.</summary>
        internal static event Action ResetServices;

        private static bool Alive(Component c)
        {
            return !c.IsDestroyed && c.Owner.activeInHierarchy;
        }

        private static List<Component> LiveComponents()
        {
            List<Component> list = new List<Component>();
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    list.AddRange(go.Components);
                }
            }
            return list;
        }

        private static void CallAll(string message)
        {
            foreach (Component c in LiveComponents())
            {
                if (c is Behaviour b && b.Started && b.enabled && Alive(b) && Messages.Has(b.GetType(), message))
                {
                    Messages.Call(b, message, null, false);
                }
            }
        }

        internal static void Register(GameObject go)
        {
            Objects.Add(go);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            Invokes.Add((owner, method, Time.time + delay));
        }

        internal static void QueueLoad(string name)
        {
            _pendingLoad = name;
        }

        private static void ProgressLoads()
        {
            if (_pendingLoad != null)
            {
                string name = _pendingLoad;
                _pendingLoad = null;
                Load(name);
                DestroyPending();
                return;
            }
            foreach (AsyncOperation op in Loads.ToArray())
            {
                if (op.progress < 0.9f)
                {
                    // Progress rises by a fixed 0.3 a frame, e.g. from 0 to 0.3, 0.6, then 0.9,
                    // instead of following real loading as Unity's does; like Unity it holds at
                    // 0.9 until allowSceneActivation is set.
                    op.progress = Mathf.Min(0.9f, op.progress + 0.3f);
                }
                else if (op.allowSceneActivation)
                {
                    Loads.Remove(op);
                    Load(op.SceneName);
                    op.progress = 1f;
                    op.isDone = true;
                    DestroyPending();
                    return;
                }
            }
        }

        private static void Load(string name)
        {
            if (!Builders.TryGetValue(name, out Action builder))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in Objects.ToArray())
            {
                if (!go.IsDestroyed && go.transform.parent == null && !go.KeepOnLoad)
                {
                    DestroyNow(go);
                }
            }
            SceneName = name;
            int first = Objects.Count;
            Silently(() =>
            {
                builder();
                return true;
            });
            // Every active object of the new scene, in creation order: Awake, then OnEnable.
            for (int i = first; i < Objects.Count; i++)
            {
                GameObject go = Objects[i];
                if (!go.IsDestroyed && go.activeInHierarchy)
                {
                    Wake(go);
                }
            }
        }

        private static void Wake(GameObject go)
        {
            foreach (Component c in go.Components.ToArray())
            {
                if (c.IsDestroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (!c.Awoken)
                {
                    c.Awoken = true;
                    Messages.Call(c, "Awake", null, false);
                }
                if (c is Behaviour b && b.enabled && !b.EnabledState && go.activeInHierarchy && !b.IsDestroyed)
                {
                    b.EnabledState = true;
                    Messages.Call(b, "OnEnable", null, false);
                }
            }
        }

        private static void Sleep(GameObject go)
        {
            foreach (Component c in go.Components.ToArray())
            {
                if (c is Behaviour b && b.EnabledState)
                {
                    b.EnabledState = false;
                    Messages.Call(b, "OnDisable", null, false);
                }
                if (c is MonoBehaviour mb)
                {
                    Coroutines.StopAll(mb);
                }
            }
        }

        private static void Subtree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    Subtree(child.gameObject, list);
                }
            }
        }

        /// <summary>The object's activeInHierarchy has just changed: wake or put to sleep its subtree.</summary>
        internal static void HierarchyActivationChanged(GameObject go, bool becameActive)
        {
            if (_silent > 0)
            {
                return;
            }
            List<GameObject> list = new List<GameObject>();
            Subtree(go, list);
            foreach (GameObject g in list)
            {
                if (g.IsDestroyed || g.activeInHierarchy != becameActive)
                {
                    continue;
                }
                if (becameActive)
                {
                    Wake(g);
                }
                else
                {
                    Sleep(g);
                }
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (_silent == 0 && c.Owner.activeInHierarchy)
            {
                Wake(c.Owner);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (_silent > 0 || !b.Awoken || !b.Owner.activeInHierarchy)
            {
                return;
            }
            if (b.enabled && !b.EnabledState)
            {
                b.EnabledState = true;
                Messages.Call(b, "OnEnable", null, false);
            }
            else if (!b.enabled && b.EnabledState)
            {
                b.EnabledState = false;
                Messages.Call(b, "OnDisable", null, false);
            }
        }

        /// <summary>Runs f with the lifecycle messages held back (a scene build or a copy in progress).</summary>
        internal static T Silently<T>(Func<T> f)
        {
            _silent++;
            try
            {
                return f();
            }
            finally
            {
                _silent--;
            }
        }

        internal static bool Building
        {
            get { return _silent > 0; }
        }

        internal static void MarkForDestroy(Object obj)
        {
            if ((object)obj != null && !obj.IsDestroyed && !PendingDestroy.Contains(obj))
            {
                PendingDestroy.Add(obj);
            }
        }

        private static void DestroyPending()
        {
            while (PendingDestroy.Count > 0)
            {
                Object obj = PendingDestroy[0];
                PendingDestroy.RemoveAt(0);
                if (obj.IsDestroyed)
                {
                    continue;
                }
                if (obj is GameObject go)
                {
                    DestroyNow(go);
                }
                else if (obj is Component c)
                {
                    DestroyComponent(c);
                }
                else
                {
                    obj.IsDestroyed = true;
                }
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c is Behaviour b && b.EnabledState)
            {
                b.EnabledState = false;
                Messages.Call(b, "OnDisable", null, false);
            }
            if (c is MonoBehaviour mb)
            {
                Coroutines.StopAll(mb);
            }
            if (c.Awoken)
            {
                Messages.Call(c, "OnDestroy", null, false);
            }
            c.IsDestroyed = true;
            c.Owner.Components.Remove(c);
        }

        private static void DestroyNow(GameObject go)
        {
            List<GameObject> all = new List<GameObject>();
            CollectAll(go, all);
            foreach (GameObject g in all)
            {
                if (g.activeInHierarchy)
                {
                    Sleep(g);
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.Components.ToArray())
                {
                    if (c is MonoBehaviour mb)
                    {
                        Coroutines.StopAll(mb);
                    }
                    if (c.Awoken && !c.IsDestroyed)
                    {
                        Messages.Call(c, "OnDestroy", null, false);
                    }
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.Components)
                {
                    c.IsDestroyed = true;
                }
                g.IsDestroyed = true;
                Objects.Remove(g);
                Invokes.RemoveAll(i => ReferenceEquals(i.owner.Owner, g));
            }
            Transform parent = go.transform.parent;
            if (parent != null)
            {
                parent.Children.Remove(go.transform);
            }
        }

        private static void CollectAll(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform)
            {
                CollectAll(child.gameObject, list);
            }
        }

        private static void DestroyAll()
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (!go.IsDestroyed && go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            Objects.Clear();
        }

        internal static void LogException(string text)
        {
            Exceptions.Add(text);
        }
    }
}
