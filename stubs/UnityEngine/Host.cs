// The engine stand-in's own host class, not Unity API, written for this project: it plays the part
// of the Unity player. It registers scene builders, lists the live objects, runs frames with a
// fixed 0.02 s step, feeds input, sets the platform and screen, and resets everything.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        public const float Step = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string pendingLevel;
        internal static int frame;
        /// <summary>
        /// Seeded with 0, so Random.Range gives the same sequence after every Reset, unlike Unity,
        /// which seeds its generator differently at each start.
        /// </summary>
        internal static System.Random random = new System.Random(0);

        // Input, as Input reads it.
        internal static readonly Dictionary<KeyCode, int> keyDownFrame = new Dictionary<KeyCode, int>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Vector3 mousePosition;
        internal static bool mouseHeld;
        internal static bool mouseHeldLastFrame;
        internal static Touch[] touches = new Touch[0];
        internal static Vector3 acceleration;

        public static int Vibrations { get; internal set; }

        public static IEnumerable<GameObject> Objects
        {
            get { return objects.ToArray(); }
        }

        public static void RegisterScene(string name, Action builder)
        {
            scenes[name] = builder;
        }

        // Marks a hierarchy as an asset, like a prefab: out of every scene, never called, and its
        // copies come out active.
        public static void MakePrefab(GameObject prefab)
        {
            foreach (GameObject go in Hierarchy(prefab))
            {
                go.isPrefab = true;
                objects.Remove(go);
            }
            prefab.SetActive(true);
        }

        public static void PressKey(KeyCode key)
        {
            keyDownFrame[key] = frame + 1;
        }

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        public static void SetMouse(Vector3 position, bool held)
        {
            mousePosition = position;
            mouseHeld = held;
        }

        public static void SetTouches(params Touch[] newTouches)
        {
            touches = newTouches;
        }

        public static void SetAcceleration(Vector3 value)
        {
            acceleration = value;
        }

        public static void SetPlatform(RuntimePlatform platform)
        {
            Application.platform = platform;
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void RunSeconds(float seconds)
        {
            RunFrames((int)Math.Round(seconds / Step));
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                RunFrame();
            }
        }

        private static void RunFrame()
        {
            frame++;
            Time.time = frame * Step;
            Time.deltaTime = Step;
            Time.fixedDeltaTime = Step;
            bool pending = true;
            while (pending)
            {
                pending = false;
                foreach (MonoBehaviour behaviour in Behaviours())
                {
                    if (!behaviour.started && behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    {
                        behaviour.started = true;
                        pending = true;
                        if (Call(behaviour, "Start", null) is IEnumerator routine)
                        {
                            behaviour.StartCoroutine(routine);
                        }
                    }
                }
            }
            // FixedUpdate runs exactly once per frame, just before Update, since both steps are
            // 0.02 s; the Unity player may run it zero or several times in a frame, depending on
            // the real frame time.
            foreach (string phase in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour behaviour in Behaviours())
                {
                    if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    {
                        Call(behaviour, phase, null);
                    }
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                foreach (Coroutine coroutine in behaviour.coroutines.ToArray())
                {
                    bool ready = coroutine.waitingFor != null ? coroutine.waitingFor.done : Time.time >= coroutine.resumeAt - 1e-4f;
                    if (ready && coroutine.lastStepFrame != frame && behaviour.gameObject.activeInHierarchy)
                    {
                        StepCoroutine(behaviour, coroutine);
                    }
                }
            }
            mouseHeldLastFrame = mouseHeld;
            EndOfFrame();
        }

        private static void EndOfFrame()
        {
            DestroyQueued();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                foreach (GameObject go in objects.ToArray())
                {
                    if ((object)go.transform.parent == null && !go.keptOnLoad)
                    {
                        DestroyNow(go);
                    }
                }
                Application.loadedLevelName = level;
                scenes[level]();
                DestroyQueued();
            }
        }

        private static void DestroyQueued()
        {
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.transform.SetParent(null, false);
                foreach (GameObject part in Hierarchy(go))
                {
                    StopCoroutines(part);
                    part.destroyed = true;
                    part.components.ForEach(component => component.destroyed = true);
                    objects.Remove(part);
                }
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                (component as MonoBehaviour)?.coroutines.Clear();
            }
            else
            {
                obj.destroyed = true;
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                DestroyNow(go);
            }
            objects.Clear();
            destroyQueue.Clear();
            scenes.Clear();
            pendingLevel = null;
            frame = 0;
            Time.time = 0;
            random = new System.Random(0);
            keyDownFrame.Clear();
            axes.Clear();
            SetMouse(Vector3.zero, false);
            mouseHeldLastFrame = false;
            touches = new Touch[0];
            acceleration = Vector3.zero;
            Vibrations = 0;
            PlayerPrefs.values.Clear();
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.loadedLevelName = "";
            SetScreen(1280, 720);
            RenderSettings.skybox = null;
        }

        internal static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform)
            {
                foreach (GameObject go in Hierarchy(child.gameObject))
                {
                    yield return go;
                }
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component component in go.components.ToArray())
                {
                    if (component is MonoBehaviour behaviour && !behaviour.destroyed)
                    {
                        list.Add(behaviour);
                    }
                }
            }
            return list;
        }

        // Awake for every component that is now active in the hierarchy for the first time.
        internal static void WakeUp(GameObject root)
        {
            if (!root.activeInHierarchy)
            {
                return;
            }
            foreach (GameObject go in Hierarchy(root))
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component component in go.components.ToArray())
                    {
                        if (component is MonoBehaviour behaviour && !behaviour.awoken)
                        {
                            Awake(behaviour);
                        }
                    }
                }
            }
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            behaviour.awoken = true;
            Call(behaviour, "Awake", null);
        }

        internal static void StopCoroutines(GameObject root)
        {
            foreach (GameObject go in Hierarchy(root))
            {
                foreach (Component component in go.components)
                {
                    (component as MonoBehaviour)?.coroutines.Clear();
                }
            }
        }

        internal static void StepCoroutine(MonoBehaviour owner, Coroutine coroutine)
        {
            coroutine.lastStepFrame = frame;
            coroutine.waitingFor = null;
            if (!coroutine.routine.MoveNext())
            {
                coroutine.done = true;
                owner.coroutines.Remove(coroutine);
                return;
            }
            object current = coroutine.routine.Current;
            coroutine.resumeAt = current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
            if (current is Coroutine inner)
            {
                coroutine.waitingFor = inner;
            }
            else if (current is IEnumerator nested)
            {
                coroutine.waitingFor = owner.StartCoroutine(nested);
            }
        }

        // Calls a script's method by name, public or not, as the engine does.
        internal static object Call(Component target, string name, object argument)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    {
                        if (candidate.Name == name && candidate.GetParameters().Length <= 1)
                        {
                            method = candidate;
                        }
                    }
                }
                methods[(type, name)] = method;
            }
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 1 ? new[] { argument } : null);
            }
            catch (TargetInvocationException e)
            {
                // A script's exception leaves RunFrame and ends the frame here, whereas Unity logs
                // it and goes on with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                return null;
            }
        }
    }
}
