// Stand-in for the Unity player loop: it keeps the live objects, calls the scripts' messages
// (Awake, Start, Update, OnTriggerEnter, OnRenderImage, OnDestroy), runs coroutines and Invokes,
// loads scenes through the builders that the host registers, and steps simulated time in fixed
// frames, never the wall clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;

namespace StandIns
{
    public static class Host
    {
        public static float FrameTime = 1f / 30f;
        public static int FrameCount { get; private set; }
        public static string ActiveScene { get; private set; } = string.Empty;
        public static readonly List<string> Errors = new List<string>();

        /// <summary>What the host or a test sets in place of the device and the ad network.</summary>
        public static bool Reachable = true;
        public static bool UnityAdsReady = true;
        public static ShowResult UnityAdsResult = ShowResult.Finished;
        public static bool QuitRequested { get; internal set; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Component> ticking = new List<Component>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<(int frame, Action action)> later = new List<(int, Action)>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Queue<(string scene, AsyncOperation op)> pendingLoads = new Queue<(string, AsyncOperation)>();
        static readonly List<MonoBehaviour> awakeQueue = new List<MonoBehaviour>();
        static readonly HashSet<KeyCode> keysNextFrame = new HashSet<KeyCode>();
        static bool building, endOfFrame;
        static string dataPath;

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
        }

        public static string PersistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Path.Combine(Path.GetTempPath(), "standin-data");
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
            set
            {
                dataPath = value;
                Directory.CreateDirectory(value);
            }
        }

        public static void RegisterScene(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        /// <summary>Clears every object, the clock, the saved values and what the stand-ins recorded.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            ticking.Clear();
            routines.Clear();
            invocations.Clear();
            later.Clear();
            pendingLoads.Clear();
            awakeQueue.Clear();
            keysNextFrame.Clear();
            Input.keysDown.Clear();
            Input.mousePosition = Vector3.zero;
            Input.touchCount = 0;
            Errors.Clear();
            Record.Lines.Clear();
            PlayerPrefs.DeleteAll();
            Time.Reset();
            FrameCount = 0;
            ActiveScene = string.Empty;
            Reachable = true;
            UnityAdsReady = true;
            UnityAdsResult = ShowResult.Finished;
            QuitRequested = false;
            admob.Admob.ResetStandIn();
            UnityEngine.Random.InitState(0);
            Screen.width = 360;
            Screen.height = 640;
        }

        /// <summary>Loads a scene at once, as the player does for the first scene.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            if (!builders.TryGetValue(sceneName, out Action build))
                throw new ArgumentException("No scene builder registered for " + sceneName);
            ActiveScene = sceneName;
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (MonoBehaviour mb in awakeQueue.ToArray())
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) Awake(mb);
            awakeQueue.Clear();
            FinishDestroys();
            Record.Write("scene", sceneName + " loaded");
        }

        internal static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            pendingLoads.Enqueue((sceneName, op));
            return op;
        }

        public static void PressKey(KeyCode key)
        {
            keysNextFrame.Add(key);
        }

        public static void SetPointer(Vector3 position, int touches)
        {
            Input.mousePosition = position;
            Input.touchCount = touches;
        }

        /// <summary>Runs frames until that much game time has passed (unscaled while paused).</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames && !QuitRequested; i++)
                Frame();
        }

        public static void Frame()
        {
            FrameCount++;
            Time.Advance(FrameTime);
            // Only one queued async load finishes per frame, all at once at the start of the frame
            // before Start and Update, where Unity's LoadSceneAsync spreads the loading over
            // frames.
            if (pendingLoads.Count > 0)
            {
                (string scene, AsyncOperation op) = pendingLoads.Dequeue();
                LoadScene(scene);
                op.isDone = true;
            }
            Input.keysDown.Clear();
            Input.keysDown.UnionWith(keysNextFrame);
            keysNextFrame.Clear();

            // Of the messages Unity sends, OnEnable, OnDisable, FixedUpdate and LateUpdate are
            // never called by this loop.
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && Runs(mb)) Send(mb, "Update");

            foreach (Component c in ticking.ToArray())
                if (c is ParticleSystem ps && !ps.destroyed && ps.gameObject.activeInHierarchy) ps.Tick(Time.deltaTime);
            foreach ((int frame, Action action) item in later.ToArray())
            {
                if (item.frame > FrameCount) continue;
                later.Remove(item);
                Guard(item.action);
            }
            RunInvokes();
            ResumeRoutines();
            Render();
            endOfFrame = true;
            ResumeRoutines();
            endOfFrame = false;
            FinishDestroys();
        }

        /// <summary>Runs an action that many frames from now, after the scripts' Update.</summary>
        internal static void Later(int frames, Action action)
        {
            later.Add((FrameCount + frames, action));
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && !mb.gameObject.pendingDestroy && mb.isActiveAndEnabled;
        }

        /// <summary>The physics engine's report: the object entered that trigger.</summary>
        public static void SendTrigger(GameObject target, Component trigger)
        {
            string message = trigger is Collider2D ? "OnTriggerEnter2D" : "OnTriggerEnter";
            // Only the scripts on the target get the message, where Unity sends the trigger
            // message to the scripts on both objects.
            foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
                if (Runs(mb)) Send(mb, message, trigger);
        }

        public static GameObject Find(string objectName)
        {
            foreach (GameObject go in LiveObjects())
                if (go.name == objectName) return go;
            return null;
        }

        public static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && !go.pendingDestroy) yield return go;
        }

        public static T FindScript<T>() where T : Component
        {
            foreach (GameObject go in LiveObjects())
            {
                T script = go.GetComponent<T>();
                if (script != null && go.activeInHierarchy) return script;
            }
            return null;
        }

        static void Render()
        {
            RenderTexture source = null;
            // Cameras are handled in the order their objects were created, not by Unity's camera
            // depth.
            foreach (GameObject go in LiveObjects())
            {
                Camera camera = go.GetComponent<Camera>();
                if (camera == null || !camera.isActiveAndEnabled) continue;
                MonoBehaviour[] effects = Array.FindAll(go.GetComponents<MonoBehaviour>(), mb => Runs(mb) && FindMethod(mb.GetType(), "OnRenderImage") != null);
                if (effects.Length == 0) continue;
                // The screen is captured once, and every effect on every camera gets that same
                // capture with a null destination, where Unity chains effects so that each one's
                // output is the next one's source.
                source = source ?? Screen.Capture();
                Screen.Undefine();
                foreach (MonoBehaviour mb in effects)
                    Send(mb, "OnRenderImage", source, null);
            }
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void ComponentAdded(Component component)
        {
            if (component is ParticleSystem) ticking.Add(component);
            if (!(component is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (building) awakeQueue.Add(mb);
            else if (mb.gameObject.activeInHierarchy) Awake(mb);
        }

        static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Send(mb, "Awake");
        }

        internal static List<GameObject> Subtree(GameObject root)
        {
            List<GameObject> all = new List<GameObject> { root };
            for (int i = 0; i < all.Count; i++)
                foreach (Transform child in all[i].transform.children)
                    all.Add(child.gameObject);
            return all;
        }

        internal static void ActivityChanged(List<GameObject> tree, bool[] before)
        {
            for (int i = 0; i < tree.Count; i++)
            {
                bool now = tree[i].activeInHierarchy;
                if (now == before[i]) continue;
                foreach (MonoBehaviour mb in tree[i].GetComponents<MonoBehaviour>())
                {
                    if (!now) StopAllCoroutines(mb);
                    else if (!building) Awake(mb);
                }
            }
        }

        internal static void Destroy(UnityEngine.Object obj, bool immediate)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go != null && !immediate)
            {
                go.pendingDestroy = true;
                return;
            }
            // Immediate GameObjects and all components and other objects end here, so components
            // go at once even without immediate, where Unity's Destroy defers them to the end of
            // the frame as it does GameObjects.
            if (go != null) DestroyNow(go);
            else if (obj is Component c) DestroyComponent(c);
            else obj.destroyed = true;
        }

        static void FinishDestroys()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.pendingDestroy && !go.destroyed) DestroyNow(go);
        }

        static void DestroyNow(GameObject go)
        {
            foreach (GameObject g in Subtree(go))
            {
                foreach (Component c in g.components.ToArray())
                    DestroyComponent(c);
                g.destroyed = true;
                objects.Remove(g);
            }
            go.transform.parent?.children.Remove(go.transform);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken) Send(mb, "OnDestroy");
                StopAllCoroutines(mb);
                invocations.RemoveAll(i => i.owner == mb);
                behaviours.Remove(mb);
            }
            ticking.Remove(c);
            c.destroyed = true;
        }

        // ---- messages ----

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static MethodInfo FindMethod(Type type, string methodName)
        {
            if (methods.TryGetValue((type, methodName), out MethodInfo cached)) return cached;
            return methods[(type, methodName)] = SearchMethod(type, methodName);
        }

        static MethodInfo SearchMethod(Type type, string methodName)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo best = null;
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == methodName && (best == null || m.GetParameters().Length < best.GetParameters().Length)) best = m;
                if (best != null) return best;
            }
            return null;
        }

        static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo method = FindMethod(mb.GetType(), message);
            if (method == null) return;
            Call(mb, method, method.GetParameters().Length == 0 ? new object[0] : args);
        }

        /// <summary>Calls a script's method; an exception is logged and the frame goes on, as in the player.</summary>
        public static object Call(MonoBehaviour mb, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Error(mb.GetType().Name + "." + method.Name + ": " + e.InnerException);
                return null;
            }
        }

        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Error(e.ToString());
            }
        }

        internal static void Error(string message)
        {
            Errors.Add(message);
            Record.Write("error", message);
        }

        // ---- Invoke ----

        internal static void Invoke(MonoBehaviour owner, string methodName, float delay)
        {
            if (owner.destroyed) return;
            invocations.Add(new Invocation { owner = owner, method = methodName, due = Time.time + delay });
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in invocations.ToArray())
            {
                if (inv.due > Time.time || !invocations.Contains(inv)) continue;
                invocations.Remove(inv);
                MethodInfo method = FindMethod(inv.owner.GetType(), inv.method);
                if (method == null) Error("Trying to Invoke method: " + inv.method + " couldn't be called.");
                else Call(inv.owner, method, new object[0]);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.destroyed || routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Error("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine);
            routines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in routines)
                if (co.owner == owner && co.root == routine) co.done = true;
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in routines)
                if (co.owner == owner) co.done = true;
        }

        static void ResumeRoutines()
        {
            for (int i = 0; i < routines.Count; i++)
            {
                Coroutine co = routines[i];
                if (!co.done && Ready(co)) Step(co);
            }
            routines.RemoveAll(co => co.done);
        }

        static bool Ready(Coroutine co)
        {
            object wait = co.waitingFor;
            if (wait is WaitForEndOfFrame)
                return endOfFrame && (co.waitFrame < FrameCount || !co.waitedAtEnd);
            if (endOfFrame || co.waitFrame >= FrameCount) return false;
            switch (wait)
            {
                case WaitForSeconds w: return Time.time >= co.waitUntil;
                case WaitForSecondsRealtime r: return Time.unscaledTime >= co.waitUntil;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.done;
                default: return true;
            }
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Error(co.owner.GetType().Name + " coroutine: " + e);
                    co.done = true;
                    break;
                }
                if (co.done) break;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitingFor = current;
                co.waitFrame = FrameCount;
                co.waitedAtEnd = endOfFrame;
                if (current is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                if (current is WaitForSecondsRealtime r) co.waitUntil = Time.unscaledTime + r.waitTime;
                return;
            }
        }
    }
}
