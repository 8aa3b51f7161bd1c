// Stand-in for the Unity engine: the frame loop that the host program (or a test) drives, with Time, Input, Resources and SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float DeltaTime = 1f / 60f;

        internal static readonly List<GameObject> _objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        internal static readonly List<KeyCode> _keysDown = new List<KeyCode>();
        internal static readonly Dictionary<KeyCode, int> _keysHeld = new Dictionary<KeyCode, int>();
        internal static string _inputString = "";
        internal static float _time;
        internal static int _buildingAsset;
        internal static int _holdAwake;

        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Object> _pendingDestroy = new List<Object>();
        private static readonly List<KeyValuePair<KeyCode, int>> _queuedKeys = new List<KeyValuePair<KeyCode, int>>();
        private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<string, Action<GameObject>> _prefabBuilds = new Dictionary<string, Action<GameObject>>();
        private static readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<string, MethodInfo> _messages = new Dictionary<string, MethodInfo>();
        private static readonly List<Exception> _exceptions = new List<Exception>();
        private static string _pendingScene;

        public static int FrameCount { get; private set; }

        public static string ActiveSceneName { get; private set; } = "";

        // Every live scene object (prefab assets excluded), in creation order.
        public static IReadOnlyList<GameObject> GameObjects
        {
            get { return _objects.FindAll(g => !g._destroyed); }
        }

        // Exceptions thrown by messages and coroutines; like Unity, they are logged and the frame goes on.
        public static IReadOnlyList<Exception> Exceptions
        {
            get { return _exceptions; }
        }

        // Where Debug.Log and print write; null means the console's standard output.
        public static TextWriter LogWriter { get; set; }

        public static void RegisterScene(string sceneName, Action build)
        {
            _scenes[sceneName] = build;
        }

        public static void RegisterPrefab(string path, Action<GameObject> build)
        {
            _prefabBuilds[path] = build;
            _prefabs.Remove(path);
        }

        public static void PressKey(KeyCode k)
        {
            HoldKey(k, 1);
        }

        // GetKey is true for the next `frames` frames, GetKeyDown on the first of them.
        public static void HoldKey(KeyCode k, int frames)
        {
            _queuedKeys.Add(new KeyValuePair<KeyCode, int>(k, frames));
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++)
                RunFrame();
        }

        public static void RunFrame()
        {
            FrameCount++;
            _time += DeltaTime;
            FlushDestroy();
            if (_pendingScene != null)
                LoadPendingScene();

            foreach (KeyValuePair<KeyCode, int> q in _queuedKeys)
            {
                if (!_keysDown.Contains(q.Key))
                    _keysDown.Add(q.Key);
                int left;
                _keysHeld.TryGetValue(q.Key, out left);
                _keysHeld[q.Key] = Math.Max(left, q.Value);
            }
            _queuedKeys.Clear();
            _inputString = InputString();

            MonoBehaviour[] live = _behaviours.ToArray();
            foreach (MonoBehaviour b in live)
            {
                if (!b._started && Runs(b))
                {
                    b._started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in live)
                if (b._started && Runs(b))
                    Send(b, "Update");
            foreach (Coroutine c in _coroutines.ToArray())
            {
                // Only destroying the owner ends a coroutine here. Unity also stops all of a
                // behaviour's coroutines when its GameObject is deactivated.
                if (c._owner._destroyed)
                    c._done = true;
                else if (!c._done && c._waitingOn == null && c._resumeFrame <= FrameCount)
                    Step(c);
            }
            FlushDestroy();

            _keysDown.Clear();
            _inputString = "";
            foreach (KeyCode k in new List<KeyCode>(_keysHeld.Keys))
                if (--_keysHeld[k] <= 0)
                    _keysHeld.Remove(k);
            _objects.RemoveAll(g => g._destroyed);
            _behaviours.RemoveAll(b => b._destroyed);
            _coroutines.RemoveAll(c => c._done || c._owner._destroyed);
        }

        // OnApplicationQuit on every live behaviour.
        public static void Quit()
        {
            foreach (MonoBehaviour b in _behaviours.ToArray())
                if (!b._destroyed && b._awoken)
                    Send(b, "OnApplicationQuit");
        }

        // Forgets every object, prefab, scene, key and coroutine; objects still referenced compare equal to null.
        public static void Reset()
        {
            foreach (GameObject g in _objects)
                MarkDestroyed(g);
            foreach (GameObject g in _prefabs.Values)
                MarkDestroyed(g);
            _objects.Clear();
            _behaviours.Clear();
            _coroutines.Clear();
            _pendingDestroy.Clear();
            _scenes.Clear();
            _prefabBuilds.Clear();
            _prefabs.Clear();
            _exceptions.Clear();
            _queuedKeys.Clear();
            _keysDown.Clear();
            _keysHeld.Clear();
            _inputString = "";
            _pendingScene = null;
            ActiveSceneName = "";
            FrameCount = 0;
            _time = 0f;
            _buildingAsset = 0;
            _holdAwake = 0;
            Screen.Reset();
            Application.runInBackground = false;
        }

        internal static void RequestScene(string sceneName)
        {
            if (_scenes.ContainsKey(sceneName))
                _pendingScene = sceneName;
            else
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered.");
        }

        // Like Unity's end-of-frame load: every root not kept by DontDestroyOnLoad goes, then the new scene is built.
        private static void LoadPendingScene()
        {
            string sceneName = _pendingScene;
            _pendingScene = null;
            foreach (GameObject g in _objects.ToArray())
                if (!g._destroyed && !g._keepOnLoad && (object)g.transform.parent == null)
                    DestroyNow(g);
            _objects.RemoveAll(g => g._destroyed);
            ActiveSceneName = sceneName;
            _scenes[sceneName]();
        }

        internal static Object LoadResource(string path)
        {
            GameObject prefab;
            if (_prefabs.TryGetValue(path, out prefab) && !prefab._destroyed)
                return prefab;
            Action<GameObject> build;
            if (!_prefabBuilds.TryGetValue(path, out build))
                return null;
            _buildingAsset++;
            try
            {
                prefab = new GameObject(Path.GetFileName(path));
                build(prefab);
            }
            finally
            {
                _buildingAsset--;
            }
            _prefabs[path] = prefab;
            return prefab;
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!_pendingDestroy.Contains(obj))
                _pendingDestroy.Add(obj);
        }

        private static void FlushDestroy()
        {
            while (_pendingDestroy.Count > 0)
            {
                Object[] list = _pendingDestroy.ToArray();
                _pendingDestroy.Clear();
                foreach (Object o in list)
                    DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj._destroyed)
                return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if ((object)go != null)
            {
                SendOnDestroy(go);
                go.transform.SetParentRaw(null);
                MarkDestroyed(go);
            }
            else if (comp is Transform)
                Debug.LogError("Destroying the transform component is not allowed.");
            else if ((object)comp != null)
            {
                if (comp is MonoBehaviour && ((MonoBehaviour)comp)._awoken)
                    Send((MonoBehaviour)comp, "OnDestroy");
                comp._destroyed = true;
                comp.gameObject._components.Remove(comp);
            }
            else
                obj._destroyed = true;
        }

        // OnDestroy on every awoken behaviour of go and its children, as Unity sends it before they go.
        private static void SendOnDestroy(GameObject go)
        {
            foreach (Component c in go._components.ToArray())
                if (c is MonoBehaviour && !c._destroyed && ((MonoBehaviour)c)._awoken)
                    Send((MonoBehaviour)c, "OnDestroy");
            for (int i = 0; i < go.transform.childCount; i++)
                SendOnDestroy(go.transform.GetChild(i).gameObject);
        }

        private static void MarkDestroyed(GameObject go)
        {
            go._destroyed = true;
            foreach (Component c in go._components)
                c._destroyed = true;
            for (int i = 0; i < go.transform.childCount; i++)
                MarkDestroyed(go.transform.GetChild(i).gameObject);
        }

        // Clones a GameObject and its children into the scene; returns the map from each original object to its copy.
        internal static Dictionary<Object, Object> Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy;
            _holdAwake++;
            try
            {
                copy = CloneTree(original, map);
                copy.name = original.name + "(Clone)";
                copy.transform.position = original.transform.position;
                copy.transform.eulerAngles = original.transform.eulerAngles;
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component && !(pair.Key is Transform))
                        CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            finally
            {
                _holdAwake--;
            }
            copy.AwakePending();
            return map;
        }

        private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name);
            dst._activeSelf = src._activeSelf;
            dst.layer = src.layer;
            dst.tag = src.tag;
            dst.transform.CopyLocal(src.transform);
            map[src] = dst;
            map[src.transform] = dst.transform;
            foreach (Component c in src._components.ToArray())
                if (!(c is Transform) && !c._destroyed)
                    map[c] = dst.AddComponent(c.GetType());
            for (int i = 0; i < src.transform.childCount; i++)
                CloneTree(src.transform.GetChild(i).gameObject, map).transform.SetParentRaw(dst.transform);
            return dst;
        }

        // Copies what Unity would serialize: for the game's classes the public and [SerializeField] fields, for
        // the stand-ins' own classes every field. References into the cloned hierarchy point at the copies;
        // lists and arrays are copied one level deep.
        private static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour)
                ((Behaviour)dst).enabled = ((Behaviour)src).enabled;
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false) || t.Assembly == typeof(Object).Assembly;
                    if (!serialized || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
                        continue;
                    object v = f.GetValue(src);
                    Object o = v as Object;
                    Object mapped;
                    if ((object)o != null && map.TryGetValue(o, out mapped))
                        v = mapped;
                    else if (v is Array)
                        v = ((Array)v).Clone();
                    else if (v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                        v = Activator.CreateInstance(v.GetType(), v);
                    // A field holding an instance of a plain class ends up shared by the original
                    // and the copy. Unity serializes [Serializable] classes by value, so each copy
                    // gets its own instance.
                    f.SetValue(dst, v);
                }
            }
        }

        internal static void Awake(MonoBehaviour b)
        {
            b._awoken = true;
            Send(b, "Awake");
        }

        private static bool Runs(MonoBehaviour b)
        {
            return !b._destroyed && b._awoken && b.enabled && b.gameObject.activeInHierarchy;
        }

        // Calls a message on the most-derived class that declares it, whatever its access.
        private static void Send(MonoBehaviour b, string message)
        {
            Type type = b.GetType();
            string key = type.AssemblyQualifiedName + ":" + message;
            MethodInfo m;
            if (!_messages.TryGetValue(key, out m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                _messages[key] = m;
            }
            if (m == null)
                return;
            try
            {
                IEnumerator routine = m.Invoke(b, null) as IEnumerator;
                if (routine != null)
                    b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        private static void LogException(Exception e)
        {
            _exceptions.Add(e);
            Debug.LogException(e);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c._owner = owner;
            c._routine = routine;
            _coroutines.Add(c);
            Step(c);
            return c;
        }

        // Runs a coroutine to its next yield: `yield return null` (or any other value) resumes next frame,
        // `yield return <Coroutine>` when that coroutine has finished.
        private static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c._routine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                more = false;
            }
            if (!more)
            {
                c._done = true;
                Coroutine waiter = c._waiter;
                if (waiter != null && !waiter._done && !waiter._owner._destroyed)
                {
                    waiter._waitingOn = null;
                    Step(waiter);
                }
                return;
            }
            Coroutine nested = c._routine.Current as Coroutine;
            if (nested != null && !nested._done)
            {
                c._waitingOn = nested;
                nested._waiter = c;
            }
            else
                c._resumeFrame = FrameCount + 1;
        }

        private static string InputString()
        {
            string s = "";
            foreach (KeyCode k in _keysDown)
            {
                if (k >= KeyCode.Space && k <= KeyCode.Tilde)
                    s += (char)k;
                else if (k >= KeyCode.Keypad0 && k <= KeyCode.Keypad9)
                    s += (char)('0' + (k - KeyCode.Keypad0));
                else if (k == KeyCode.Backspace)
                    s += "\b";
                else if (k == KeyCode.Return || k == KeyCode.KeypadEnter)
                    s += "\n";
            }
            return s;
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            // Always 1/60 here, so Time.time grows by exactly that much on each RunFrame. Unity's
            // deltaTime is the measured length of the last frame.
            get { return EngineHost.DeltaTime; }
        }

        public static float time
        {
            get { return EngineHost._time; }
        }
    }

    // Keys come from EngineHost.PressKey/HoldKey; there is no mouse or pad.
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return EngineHost._keysDown.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return EngineHost._keysHeld.ContainsKey(key);
        }

        public static bool anyKeyDown
        {
            get { return EngineHost._keysDown.Count > 0; }
        }

        // The characters of this frame's printable keys (letters lower case), "\b" for Backspace, "\n" for Return.
        public static string inputString
        {
            get { return EngineHost._inputString; }
        }

        public static float GetAxis(string axisName)
        {
            // Always 0 here, whatever the name. Unity returns the named axis's current value from
            // the Input Manager and throws an ArgumentException for an axis that is not set up.
            return 0f;
        }

        public static bool GetButtonDown(string buttonName)
        {
            // Always false here, whatever the name. Unity reads the named button from the Input
            // Manager and throws for a button that is not set up.
            return false;
        }

        public static bool GetMouseButton(int button)
        {
            // Always false here for every button, as are GetMouseButtonDown and GetMouseButtonUp.
            // Unity reports the real state of the mouse button.
            return false;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }

        public static Vector3 mousePosition
        {
            // Always the origin here. Unity gives the pointer's position in screen pixels.
            get { return Vector3.zero; }
        }
    }

    public static class Resources
    {
        // The prefab asset registered with EngineHost.RegisterPrefab, built on first use; null if none.
        public static Object Load(string path)
        {
            return EngineHost.LoadResource(path);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly string _name;

        internal Scene(string name)
        {
            _name = name;
        }

        public string name
        {
            get { return _name; }
        }
    }

    public static class SceneManager
    {
        // The scene is swapped at the start of the next EngineHost.RunFrame.
        public static void LoadScene(string sceneName)
        {
            EngineHost.RequestScene(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene(EngineHost.ActiveSceneName);
        }
    }
}
