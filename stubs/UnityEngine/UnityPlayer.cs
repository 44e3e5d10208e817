// Stand-in for the Unity engine: the player loop (UnityPlayer, messages, coroutines, destroys) with Time, Input and Screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class UnityPlayer
    {
        public static bool ThrowExceptions { get; set; }

        /// <summary>
        /// Only Update and LateUpdate are sent in a step, so no FixedUpdate message comes from this
        /// loop; Unity also runs FixedUpdate on a fixed timestep.
        /// </summary>
        public static void Step(float deltaTime = 1f / 30f)
        {
            if (Engine.inFrame) throw new InvalidOperationException("UnityPlayer.Step called inside a frame");
            Engine.inFrame = true;
            try
            {
                Time.Advance(deltaTime);
                Input.BeginFrame();
                Physics.TriggerPass();
                Engine.StartPhase();
                Engine.UpdatePhase("Update");
                Engine.RunCoroutines(false);
                Engine.UpdatePhase("LateUpdate");
                Engine.RunCoroutines(true);
                Engine.Flush();
            }
            finally
            {
                Engine.inFrame = false;
                Input.EndFrame();
                Time.frameCount++;
            }
        }

        public static void Reset()
        {
            foreach (Object o in Engine.live) o.destroyed = true;
            Engine.live.Clear();
            Engine.objects.Clear();
            Engine.behaviours.Clear();
            Engine.coroutines.Clear();
            Engine.pendingDestroy.Clear();
            Engine.pendingScene = null;
            Engine.sceneBuilders.Clear();
            Engine.assetDepth = 0;
            Engine.depth = 0;
            Engine.flushing = false;
            Engine.inFrame = false;
            Physics.touching.Clear();
            Resources.Clear();
            Input.Clear();
            Time.Clear();
            Screen.SetResolution(720, 1280, true);
        }

        public static void SendApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
                if (!mb.destroyed && mb.awakened && mb.gameObject.activeInHierarchy)
                    Engine.Message(mb, "OnApplicationPause", typeof(bool), paused);
        }

        public static IDisposable BuildingAssets()
        {
            Engine.assetDepth++;
            return new AssetScope();
        }

        sealed class AssetScope : IDisposable
        {
            bool closed;

            public void Dispose()
            {
                if (closed) return;
                closed = true;
                if (Engine.assetDepth > 0) Engine.assetDepth--;
            }
        }

        public static List<GameObject> Roots()
        {
            var roots = new List<GameObject>();
            foreach (GameObject go in Engine.objects)
                if (!go.destroyed && go.transform.parent is null) roots.Add(go);
            return roots;
        }
    }

    internal static class Engine
    {
        internal static readonly HashSet<Object> live = new HashSet<Object>(ReferenceEqualityComparer.Instance);
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        internal static string pendingScene;
        internal static int assetDepth, depth;
        internal static bool inFrame, flushing;
        static long yieldSeq;

        internal sealed class Handler
        {
            internal MethodInfo method;
            internal bool takesArgument;
        }

        static readonly Dictionary<(Type, string, Type, bool), Handler> handlers = new Dictionary<(Type, string, Type, bool), Handler>();

        // The most derived declaration wins; with an argument type, a one-parameter method taking it is preferred
        // within a class, and a parameterless one is the fallback. anyReference lets a null argument reach a
        // one-parameter method of reference type.
        internal static Handler FindHandler(Type type, string name, Type argType, bool anyReference)
        {
            var key = (type, name, argType, anyReference);
            if (handlers.TryGetValue(key, out Handler found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0)
                    {
                        found ??= new Handler { method = m };
                    }
                    else if (ps.Length == 1 && !ps[0].ParameterType.IsByRef
                        && ((argType != null && ps[0].ParameterType.IsAssignableFrom(argType))
                            || (anyReference && argType == null && !ps[0].ParameterType.IsValueType)))
                    {
                        found = new Handler { method = m, takesArgument = true };
                        break;
                    }
                }
            }
            handlers[key] = found;
            return found;
        }

        internal static void Message(MonoBehaviour mb, string name, Type argType = null, object arg = null)
        {
            Handler h = FindHandler(mb.GetType(), name, argType, false);
            if (h != null) Call(mb, h, arg);
        }

        internal static void Call(MonoBehaviour mb, Handler h, object arg)
        {
            object result = null;
            depth++;
            try
            {
                result = h.method.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, h.takesArgument ? new[] { arg } : null, null);
            }
            catch (Exception e) when (!UnityPlayer.ThrowExceptions)
            {
                LogException(e);
            }
            finally
            {
                depth--;
            }
            if (result is IEnumerator routine) StartCoroutine(mb, routine, null);
            AfterCall();
        }

        // Unity's console form: "Type: message" and the script's frames, without the reflection that called it.
        internal static void LogException(Exception e)
        {
            var text = new System.Text.StringBuilder(e.GetType().Name + ": " + e.Message);
            foreach (string line in (e.StackTrace ?? "").Split('\n'))
            {
                if (line.Contains("System.Reflection.") || line.Contains("InvokeStub_") || line.Contains("UnityEngine.Engine.")) break;
                text.Append('\n').Append(line.TrimEnd());
            }
            // The exception is logged as an error message; Unity logs an uncaught script exception
            // with the Exception log type.
            Debug.LogError(text.ToString());
        }

        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0) list.RemoveAt(i);
        }

        // Outside a frame, what a message asked to happen at the end of the frame happens once the outermost call returns.
        internal static void AfterCall()
        {
            if (depth == 0 && !inFrame && !flushing) Flush();
        }

        internal static void Flush()
        {
            if (flushing) return;
            flushing = true;
            try
            {
                while (pendingDestroy.Count > 0 || pendingScene != null)
                {
                    while (pendingDestroy.Count > 0)
                    {
                        Object[] batch = pendingDestroy.ToArray();
                        pendingDestroy.Clear();
                        foreach (Object o in batch) DestroyNow(o);
                    }
                    if (pendingScene != null)
                    {
                        string scene = pendingScene;
                        pendingScene = null;
                        DoLoadScene(scene);
                    }
                }
            }
            finally
            {
                flushing = false;
            }
        }

        static bool Runnable(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.awakened && mb.gameObject.activeInHierarchy;

        // Awake and OnEnable for each script of an object that became active in the hierarchy, parents first.
        internal static void Activate(GameObject go)
        {
            if (go.isAsset || go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb) Wake(mb);
                if (!go.activeInHierarchy) return;
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.dying) return;
            if (!mb.awakened)
            {
                mb.awakened = true;
                Message(mb, "Awake");
            }
            if (mb.enabled && !mb.enabledState && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enabledState = true;
                Message(mb, "OnEnable");
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb) Disable(mb);
            // Also a child that an OnDisable above just deactivated: its scripts still hold their enabled state.
            foreach (Transform child in go.transform.children.ToArray())
                Deactivate(child.gameObject);
        }

        static void Disable(MonoBehaviour mb)
        {
            StopCoroutines(mb, c => true);
            if (!mb.enabledState) return;
            mb.enabledState = false;
            Message(mb, "OnDisable");
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.gameObject.isAsset || mb.destroyed || !mb.awakened || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled && !mb.enabledState)
            {
                mb.enabledState = true;
                Message(mb, "OnEnable");
            }
            else if (!mb.enabled && mb.enabledState)
            {
                mb.enabledState = false;
                Message(mb, "OnDisable");
            }
        }

        internal static void StartPhase()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (mb.started || !Runnable(mb)) continue;
                    mb.started = true;
                    any = true;
                    Message(mb, "Start");
                }
            }
        }

        internal static void UpdatePhase(string name)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && Runnable(mb)) Message(mb, name);
        }

        internal static void RequestDestroy(Object obj)
        {
            if (obj is null || obj.destroyed || obj.dying || obj.queued) return;
            if (inFrame || depth > 0 || flushing)
            {
                obj.queued = true;
                pendingDestroy.Add(obj);
            }
            else
            {
                // Outside a frame, any message and any flush, the object is destroyed at once;
                // Unity always delays Destroy until after the current Update loop.
                DestroyNow(obj);
                AfterCall();
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed || obj.dying) return;
            switch (obj)
            {
                case GameObject go:
                    DestroyGameObject(go);
                    break;
                case Transform t:
                    obj.queued = false;
                    Debug.LogError("Can't destroy Transform component of '" + t.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                    break;
                case Component c:
                    c.dying = true;
                    if (c is MonoBehaviour mb && !c.gameObject.isAsset)
                    {
                        if (c.gameObject.activeInHierarchy) Disable(mb);
                        StopCoroutines(mb, co => true);
                        if (mb.awakened) Message(mb, "OnDestroy");
                        RemoveRef(behaviours, mb);
                    }
                    RemoveRef(c.gameObject.components, c);
                    Kill(c);
                    break;
                default:
                    Kill(obj);
                    break;
            }
        }

        static void Kill(Object o)
        {
            o.destroyed = true;
            live.Remove(o);
        }

        static void DestroyGameObject(GameObject root)
        {
            var nodes = new List<GameObject>();
            Gather(root, nodes);
            foreach (GameObject go in nodes)
            {
                go.dying = true;
                foreach (Component c in go.components) c.dying = true;
            }
            if (!root.isAsset)
            {
                bool active = root.activeInHierarchy;
                foreach (GameObject go in nodes)
                {
                    if (!active || !go.activeInHierarchy) continue;
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb) Disable(mb);
                }
                foreach (GameObject go in nodes)
                {
                    foreach (Component c in go.components.ToArray())
                    {
                        if (c is not MonoBehaviour mb) continue;
                        StopCoroutines(mb, co => true);
                        if (mb.awakened) Message(mb, "OnDestroy");
                    }
                }
            }
            root.transform.AttachRaw(null);
            foreach (GameObject go in nodes)
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb) RemoveRef(behaviours, mb);
                    Kill(c);
                }
                RemoveRef(objects, go);
                Kill(go);
            }
        }

        static void Gather(GameObject go, List<GameObject> nodes)
        {
            nodes.Add(go);
            foreach (Transform child in go.transform.children) Gather(child.gameObject, nodes);
        }

        internal static void LoadScene(string sceneName)
        {
            if (sceneName == null || !sceneBuilders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            // The load runs in Flush at the end of the current frame, or at once when outside a
            // frame and any message; Unity loads the scene in the next frame. Here a scene is only
            // a name given a builder through SceneManager.Register.
            pendingScene = sceneName;
            if (!inFrame && depth == 0 && !flushing) Flush();
        }

        static void DoLoadScene(string sceneName)
        {
            foreach (GameObject root in UnityPlayer.Roots())
                if (!root.dontDestroy) DestroyNow(root);
            depth++;
            try
            {
                sceneBuilders[sceneName]();
            }
            finally
            {
                depth--;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                Debug.LogError("Coroutine couldn't be started because the routine is null");
                return null;
            }
            if (owner.destroyed || owner.dying || owner.gameObject.isAsset || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.gameObject.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == (object)owner && !co.done && match(co)) co.done = true;
        }

        static void Advance(Coroutine co)
        {
            if (co.done) return;
            MonoBehaviour mb = co.owner;
            if (mb.destroyed || !mb.gameObject.activeInHierarchy)
            {
                co.done = true;
                return;
            }
            bool more = false;
            depth++;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e) when (!UnityPlayer.ThrowExceptions)
            {
                LogException(e);
            }
            finally
            {
                depth--;
                if (!more) co.done = true;
            }
            if (!more)
            {
                foreach (Coroutine waiter in co.waiters.ToArray()) Advance(waiter);
                co.waiters.Clear();
            }
            else if (!co.done)
            {
                Wait(co, co.routine.Current);
            }
            AfterCall();
        }

        static void Wait(Coroutine co, object instruction)
        {
            co.seq = ++yieldSeq;
            co.frame = inFrame ? Time.frameCount : Time.frameCount - 1;
            co.wait = Coroutine.Wait.Frame;
            if (instruction is IEnumerator nested) instruction = StartCoroutine(co.owner, nested, null);
            switch (instruction)
            {
                case WaitForSeconds w:
                    co.wait = Coroutine.Wait.Seconds;
                    co.resumeAt = Time.timeExact + w.seconds;
                    break;
                case WaitForEndOfFrame:
                    co.wait = Coroutine.Wait.EndOfFrame;
                    break;
                case Coroutine other when !other.done:
                    co.wait = Coroutine.Wait.Coroutine;
                    other.waiters.Add(co);
                    break;
            }
        }

        internal static void RunCoroutines(bool endOfFrame)
        {
            long stamp = yieldSeq;
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.seq > stamp) continue;
                bool ready = endOfFrame
                    ? co.wait == Coroutine.Wait.EndOfFrame
                    : co.frame < Time.frameCount && (co.wait == Coroutine.Wait.Frame
                        || (co.wait == Coroutine.Wait.Seconds && Time.timeExact + 1e-6 >= co.resumeAt));
                if (ready) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }
    }

    public static class Time
    {
        internal static double timeExact, unscaledTimeExact;
        static float m_TimeScale = 1f;

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// This advances only by the steps passed to UnityPlayer.Step, not by wall-clock time as in
        /// Unity.
        /// </summary>
        public static float realtimeSinceStartup => (float)unscaledTimeExact;
        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get => m_TimeScale;
            set => m_TimeScale = value < 0f ? 0f : value;
        }

        internal static void Advance(float step)
        {
            unscaledDeltaTime = step;
            // The step is not capped here; Unity limits deltaTime by Time.maximumDeltaTime.
            deltaTime = step * m_TimeScale;
            unscaledTimeExact += step;
            timeExact += deltaTime;
        }

        internal static void Clear()
        {
            timeExact = unscaledTimeExact = 0;
            deltaTime = unscaledDeltaTime = 0f;
            m_TimeScale = 1f;
            frameCount = 0;
        }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly Touch[] none = new Touch[0];
        static Touch[] touches = none;
        static Touch? pendingTouch;
        static readonly bool[] held = new bool[3], wasHeld = new bool[3], down = new bool[3], up = new bool[3], heldNow = new bool[3];
        static Vector3 mouse, pendingMouse;
        static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];

        public static Vector3 mousePosition => mouse;

        public static bool GetMouseButtonDown(int button) => button >= 0 && button < 3 && down[button];
        public static bool GetMouseButtonUp(int button) => button >= 0 && button < 3 && up[button];
        public static bool GetMouseButton(int button) => button >= 0 && button < 3 && heldNow[button];

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        public static void ResetInputAxes()
        {
            touches = none;
            keys.Clear();
            for (int b = 0; b < 3; b++) down[b] = up[b] = heldNow[b] = false;
        }

        public static void SetTouch(TouchPhase phase, Vector2 position) =>
            pendingTouch = new Touch { phase = phase, position = position };

        public static void PressKey(KeyCode key) => pendingKeys.Add(key);

        internal static void BeginFrame()
        {
            touches = pendingTouch.HasValue ? new[] { pendingTouch.Value } : none;
            pendingTouch = null;
            for (int b = 0; b < 3; b++)
            {
                down[b] = held[b] && !wasHeld[b];
                up[b] = !held[b] && wasHeld[b];
                heldNow[b] = wasHeld[b] = held[b];
            }
            mouse = pendingMouse;
            keys.Clear();
            keys.UnionWith(pendingKeys);
            pendingKeys.Clear();
        }

        internal static void EndFrame()
        {
            touches = none;
            keys.Clear();
            for (int b = 0; b < 3; b++) down[b] = up[b] = false;
        }

        internal static void Clear()
        {
            EndFrame();
            pendingTouch = null;
            pendingKeys.Clear();
            mouse = pendingMouse = Vector3.zero;
            for (int b = 0; b < 3; b++) held[b] = wasHeld[b] = heldNow[b] = false;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 720;
        public static int height { get; private set; } = 1280;

        /// <summary>
        /// The size changes at once and the fullscreen argument is ignored; Unity applies a
        /// resolution change when the current frame ends and also sets the fullscreen mode.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
