// Stand-in for the Unity engine: the host-only side (namespace UnityHost), used by the example
// program and the tests, never by game code. Runs the frame loop, scene loads and destroys.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityHost
{
    public static class Engine
    {
        internal const float FrameTime = 0.02f;
        internal const float FixedStep = 0.02f;

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<(Object obj, double due)> PendingDestroys = new List<(Object, double)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pendingScene;
        static AsyncOperation sceneOperation;
        static double fixedAccumulator;

        internal static bool Building;
        internal static bool InFixedStep;
        internal static double TimeNow;
        internal static float DeltaTime;
        internal static float TimeScale = 1f;
        internal static int FrameCount;

        public static Action<string> Log = Console.WriteLine;
        public static bool QuitRequested { get; internal set; }
        public static string DataDirectory { get; private set; } = AppContext.BaseDirectory;
        public static string ActiveSceneName { get; private set; } = "";

        public static void Reset(string dataDirectory)
        {
            // Everything goes as on quitting: OnDisable and OnDestroy run, so static events let go.
            foreach (var go in Objects.ToArray())
            {
                if (!go.IsDestroyed && go.transform.Parent == null)
                {
                    DestroyNow(go);
                }
            }
            foreach (var go in Objects)
            {
                go.IsDestroyed = true;
                foreach (var c in go.Components)
                {
                    c.IsDestroyed = true;
                }
            }
            Objects.Clear();
            PendingDestroys.Clear();
            Coroutines.Active.Clear();
            MonoBehaviour.ClearCache();
            pendingScene = null;
            sceneOperation = null;
            fixedAccumulator = 0;
            Building = false;
            InFixedStep = false;
            TimeNow = 0;
            DeltaTime = 0;
            TimeScale = 1f;
            FrameCount = 0;
            QuitRequested = false;
            ActiveSceneName = "";
            Input.Reset();
            UnityEngine.Random.Reset();
            Directory.CreateDirectory(dataDirectory);
            DataDirectory = dataDirectory;
            PlayerPrefs.Load(Path.Combine(dataDirectory, "prefs.json"));
            EngineHooks.RunPhysicsReset();
            EngineHooks.RunTweenReset();
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void SetLayerName(int layer, string name) => LayerMask.Names[name] = layer;

        public static void LoadScene(string name)
        {
            if (HasScene(name))
            {
                SwitchScene(name);
            }
        }

        internal static bool HasScene(string name)
        {
            if (name != null && scenes.ContainsKey(name))
            {
                return true;
            }
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return false;
        }

        internal static void RequestScene(string name, AsyncOperation operation)
        {
            if (HasScene(name))
            {
                pendingScene = name;
                sceneOperation = operation;
            }
        }

        public static void MakePrefab(GameObject root)
        {
            bool was = root.activeInHierarchy;
            if (was)
            {
                root.Deactivate();
            }
            foreach (var t in root.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.IsPrefab = true;
                Objects.Remove(t.gameObject);
            }
        }

        public static IEnumerable<GameObject> SceneObjects() => Objects.ToArray();

        public static void SetMouse(Vector3 screenPosition) => Input.mousePosition = screenPosition;
        public static void SetMouseButton(bool down) => Input.ButtonHeld = down;
        public static void PressKey(KeyCode key) => Input.PendingKeys.Add(key);

        public static void Run(float seconds)
        {
            for (double elapsed = 0; elapsed + 1e-6 < seconds && !QuitRequested; elapsed += FrameTime)
            {
                Step();
            }
        }

        /// <summary>
        /// Each frame advances game time by the fixed FrameTime times TimeScale rather than by
        /// measured real time as in Unity, so at TimeScale 1 (0.02 added, 0.02 taken away) exactly
        /// one FixedUpdate and physics step runs per frame, and at 0.5 one runs every second frame.
        /// </summary>
        public static void Step()
        {
            FrameCount++;
            DeltaTime = FrameTime * TimeScale;
            TimeNow += DeltaTime;
            Input.BeginFrame();
            RunStarts();
            fixedAccumulator += DeltaTime;
            while (fixedAccumulator >= FixedStep - 1e-6)
            {
                fixedAccumulator -= FixedStep;
                InFixedStep = true;
                ForEachBehaviour("FixedUpdate");
                EngineHooks.RunPhysicsStep(FixedStep);
                InFixedStep = false;
            }
            RunStarts();
            ForEachBehaviour("Update");
            Coroutines.RunFrame();
            EngineHooks.RunTweenUpdate(DeltaTime);
            ForEachBehaviour("LateUpdate");
            RunDestroys();
            if (pendingScene != null)
            {
                string name = pendingScene;
                AsyncOperation operation = sceneOperation;
                pendingScene = null;
                sceneOperation = null;
                SwitchScene(name);
                if (operation != null)
                {
                    operation.isDone = true;
                }
            }
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in Objects)
            {
                foreach (var c in go.Components)
                {
                    if (c is MonoBehaviour mb && mb.live)
                    {
                        list.Add(mb);
                    }
                }
            }
            return list;
        }

        static void RunStarts()
        {
            foreach (var mb in LiveBehaviours())
            {
                StartIfNeeded(mb);
            }
        }

        static void StartIfNeeded(MonoBehaviour mb)
        {
            if (!mb.started && mb.live && !mb.IsDestroyed)
            {
                mb.started = true;
                mb.Message("Start");
            }
        }

        static void ForEachBehaviour(string message)
        {
            foreach (var mb in LiveBehaviours())
            {
                if (mb.live && !mb.IsDestroyed && mb.Has(message))
                {
                    StartIfNeeded(mb);
                    if (mb.live && !mb.IsDestroyed)
                    {
                        mb.Message(message);
                    }
                }
            }
        }

        static void RunDestroys()
        {
            while (true)
            {
                int index = PendingDestroys.FindIndex(p => p.due <= TimeNow + 1e-6);
                if (index < 0)
                {
                    return;
                }
                Object obj = PendingDestroys[index].obj;
                PendingDestroys.RemoveAt(index);
                DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.IsDestroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    go.Deactivate();
                }
                DestroyTree(go);
                go.transform.Attach(null);
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.Sleep(true);
                if (c.awoken)
                {
                    c.Message("OnDestroy");
                }
                c.IsDestroyed = true;
                c.gameObject.Components.Remove(c);
            }
        }

        static void DestroyTree(GameObject go)
        {
            go.IsDestroyed = true;
            Objects.Remove(go);
            foreach (var c in go.Components.ToArray())
            {
                c.Sleep(true);
                if (c.awoken)
                {
                    c.Message("OnDestroy");
                }
                c.IsDestroyed = true;
            }
            foreach (var child in go.transform.Children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
        }

        static void SwitchScene(string name)
        {
            foreach (var go in Objects.ToArray())
            {
                if (!go.IsDestroyed && go.transform.Parent == null && !go.DontDestroy)
                {
                    DestroyNow(go);
                }
            }
            ActiveSceneName = name;
            Building = true;
            try
            {
                scenes[name]();
            }
            finally
            {
                Building = false;
            }
            foreach (var go in Objects.ToArray())
            {
                if (!go.IsDestroyed && go.activeInHierarchy)
                {
                    foreach (var c in go.Components.ToArray())
                    {
                        if (!c.IsDestroyed && go.activeInHierarchy)
                        {
                            c.Wake();
                        }
                    }
                }
            }
        }
    }
}
