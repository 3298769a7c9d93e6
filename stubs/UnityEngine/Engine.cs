// Stand-in for Unity's player loop: fixed-step frames, Unity messages by reflection, Invoke,
// coroutines, end-of-frame Destroy, scene loading from registered builders, and Instantiate's
// deep copy. The host (and the tests) drive it; nothing reads the wall clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        /// <summary>
        /// Each frame lasts exactly this long at time scale 1, where Unity's frame time varies with
        /// the machine.
        /// </summary>
        internal const float FixedStep = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingScene;
        internal static AsyncOperation pendingOperation;
        internal static bool quitRequested;
        internal static int frameCount;
        static int building;
        static List<GameObject> built = new List<GameObject>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Invocation { public string method; public float due; public float repeat; }

        // Clears every object, registry and clock: a fresh start of the program.
        internal static void Reset(string dataPath, int seed = 0)
        {
            foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            objects.Clear(); destroyQueue.Clear(); scenes.Clear(); built.Clear(); Resources.registry.Clear();
            pendingScene = null; pendingOperation = null; quitRequested = false; frameCount = 0; building = 0;
            Time.time = 0f; Time.timeScale = 1f; Time.deltaTime = FixedStep;
            Input.Reset();
            Random.rng = new System.Random(seed);
            Application.persistentDataPath = dataPath;
            Application.loadedLevelName = "";
        }

        internal static void RegisterScene(string name, Action build) { scenes[name] = build; }

        // Objects made inside Build get their Awake and OnEnable after it returns, as a scene's do once loaded.
        internal static void Build(Action make)
        {
            building++;
            try { make(); }
            finally { building--; }
            if (building > 0) return;
            GameObject[] made = built.ToArray();
            built.Clear();
            foreach (GameObject go in made)
                if (go.IsLive && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) Awaken(c);
        }

        internal static void Created(GameObject go) { if (building > 0) built.Add(go); }

        internal static void Awaken(Component c)
        {
            if (building > 0 || !(c is MonoBehaviour mb) || mb.awoken || c.destroyed) return;
            mb.awoken = true;
            Send(mb, "Awake");
            if (mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        // Awake or OnEnable for what SetActive turned active, OnDisable (and its coroutines stopped) for what it turned off.
        internal static void SetActive(GameObject go, bool value)
        {
            List<Component> all = go.GetComponentsOfHierarchy();
            bool[] was = all.ConvertAll(c => c.gameObject.activeInHierarchy).ToArray();
            go.m_active = value;
            if (!go.IsLive) return;
            for (int i = 0; i < all.Count; i++)
            {
                if (!(all[i] is MonoBehaviour mb) || was[i] == mb.gameObject.activeInHierarchy) continue;
                if (!was[i])
                {
                    if (!mb.awoken) Awaken(mb);
                    else if (mb.enabled) Send(mb, "OnEnable");
                }
                else if (mb.awoken)
                {
                    if (mb.enabled) Send(mb, "OnDisable");
                    mb.coroutines.Clear();
                }
            }
        }

        static List<Component> GetComponentsOfHierarchy(this GameObject go)
        {
            var list = new List<Component>(go.components);
            foreach (Transform child in go.m_transform.m_children) list.AddRange(child.gameObject.GetComponentsOfHierarchy());
            return list;
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
            methods[(type, name)] = m;
            return m;
        }

        // Calls a message; an IEnumerator result is started as a coroutine. Exceptions are logged, as Unity does.
        internal static bool Send(Component c, string name)
        {
            MethodInfo m = c is MonoBehaviour ? Find(c.GetType(), name) : null;
            if (m == null) return false;
            try
            {
                object result = m.Invoke(c, null);
                if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return true;
        }

        internal static void LogException(Exception e) { Console.Error.WriteLine(e); }

        // One frame of FixedStep game time.
        internal static void Step()
        {
            frameCount++;
            Time.deltaTime = FixedStep * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.BeginFrame();
            var live = new List<Component>();
            foreach (GameObject go in objects.ToArray())
                if (go.IsLive && go.activeInHierarchy) live.AddRange(go.components);
            foreach (Component c in live)
                if (c is MonoBehaviour mb && !mb.started && mb.awoken && mb.enabled && Alive(c)) { mb.started = true; Send(mb, "Start"); }
            // FixedUpdate runs once per frame here, where Unity runs it zero or more times a frame
            // to keep pace with its fixed timestep.
            ForEach(live, "FixedUpdate");
            foreach (Component c in live) if (Alive(c)) c.EngineStep(Time.deltaTime);
            ForEach(live, "Update");
            foreach (Component c in live)
                if (c is MonoBehaviour mb && Alive(c)) { RunInvokes(mb); RunCoroutines(mb); }
            ForEach(live, "LateUpdate");
            EndOfFrame();
        }

        static bool Alive(Component c) { return !c.destroyed && c.gameObject.activeInHierarchy; }

        static void ForEach(List<Component> live, string message)
        {
            foreach (Component c in live)
                if (c is MonoBehaviour mb && mb.enabled && mb.started && Alive(c)) Send(mb, message);
        }

        static void RunInvokes(MonoBehaviour mb)
        {
            foreach (Invocation i in mb.invokes.ToArray())
            {
                if (i.due > Time.time || !mb.invokes.Contains(i)) continue;
                if (i.repeat > 0f) i.due += i.repeat; else mb.invokes.Remove(i);
                Send(mb, i.method);
            }
        }

        static void RunCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in mb.coroutines.ToArray())
            {
                if (co.Ready) co.Advance();
                if (co.done) mb.coroutines.Remove(co);
            }
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] queue = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in queue) DestroyNow(o);
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                foreach (GameObject go in objects.ToArray())
                    if (go.m_transform.m_parent == null && !go.dontDestroy && !go.isPrefab && !go.destroyed) DestroyNow(go);
                Application.loadedLevelName = scene;
                if (scenes.TryGetValue(scene, out Action build)) Build(build);
                else Debug.LogError("Scene '" + scene + "' couldn't be loaded");
                if (pendingOperation != null) pendingOperation.isDone = true;
                pendingOperation = null;
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.m_transform.m_children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                go.destroyed = true;
                if (go.m_transform.m_parent != null) go.m_transform.m_parent.m_children.Remove(go.m_transform);
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                if (c is Transform) DestroyNow(c.gameObject);
                else { DestroyComponent(c); c.gameObject.components.Remove(c); }
            }
            else o.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb && mb.awoken && !c.destroyed)
            {
                if (mb.enabled && mb.gameObject.activeInHierarchy && mb.gameObject.IsLive) Send(mb, "OnDisable");
                Send(mb, "OnDestroy");
                mb.coroutines.Clear();
                mb.invokes.Clear();
            }
            c.destroyed = true;
        }

        // ---- Instantiate: a deep copy of the whole hierarchy, references inside it remapped ----

        internal static T Clone<T>(T original, Transform parent, Vector3? position = null, Quaternion? rotation = null) where T : Object
        {
            GameObject source = Object.GameObjectOf(original);
            if (source == null) return (T)original.CloneAsset();
            // No message runs while copying: the copies get Awake once complete (inside a Build, when it ends).
            var map = new Dictionary<Object, Object>();
            GameObject clone = CopyObjects(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map, 0);
            clone.m_transform.m_localPosition = position ?? source.m_transform.position;
            clone.m_transform.m_localRotation = rotation ?? source.m_transform.rotation;
            clone.m_transform.m_localScale = source.m_transform.lossyScale;
            if (parent != null) clone.m_transform.SetParent(parent, position.HasValue);
            if (building == 0 && clone.IsLive && clone.activeInHierarchy)
                foreach (Component c in clone.GetComponentsOfHierarchy()) if (c.gameObject.activeInHierarchy) Awaken(c);
            return original is GameObject ? clone as T : (T)map[original];
        }

        static GameObject CopyObjects(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.m_transform is RectTransform);
            map[source] = copy;
            map[source.m_transform] = copy.m_transform;
            copy.m_active = source.m_active;
            copy.layer = source.layer;
            copy.tag = source.tag;
            copy.m_transform.m_localPosition = source.m_transform.m_localPosition;
            copy.m_transform.m_localRotation = source.m_transform.m_localRotation;
            copy.m_transform.m_localScale = source.m_transform.m_localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.m_go = copy;
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (Transform child in source.m_transform.m_children)
            {
                GameObject childCopy = CopyObjects(child.gameObject, map);
                childCopy.m_transform.m_parent = copy.m_transform;
                copy.m_transform.m_children.Add(childCopy.m_transform);
            }
            return copy;
        }

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        // Fields Unity serializes: public or [SerializeField], not [NonSerialized]; of the engine's own types, all fields.
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
                    if (IsEngineType(t) || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
                }
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                if (!IsEngineType(f.DeclaringType) && !Serializable(f.FieldType)) continue;
                f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
            }
        }

        // Unity's serializer leaves no serialized field null: strings, arrays, lists and [Serializable] classes start empty.
        internal static void InitSerialized(object target, int depth = 0)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                Type t = f.FieldType;
                if (IsEngineType(f.DeclaringType) || f.GetValue(target) != null || depth > 7) continue;
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray && t.GetArrayRank() == 1 && Serializable(t)) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t)) f.SetValue(target, Activator.CreateInstance(t));
                else if (t.IsClass && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                    && !t.IsAbstract && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                {
                    object made = Activator.CreateInstance(t, true);
                    InitSerialized(made, depth + 1);
                    f.SetValue(target, made);
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Delegate d && d.Target is Object target && map.TryGetValue(target, out Object to)) return Delegate.CreateDelegate(d.GetType(), to, d.Method);
            if (depth > 10) return null;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) list.Add(CopyValue(item, map, depth + 1));
                return list;
            }
            if (type.IsSerializable && !(value is Delegate))
            {
                object copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return value;
        }
    }

    public sealed class Coroutine
    {
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        float resumeAt;
        Coroutine waitFor;
        AsyncOperation operation;
        int frame;
        internal bool done;

        internal Coroutine(IEnumerator routine) { stack.Push(routine); }

        internal bool Ready
        {
            get
            {
                return !done && frame != Engine.frameCount && Time.time >= resumeAt
                    && (waitFor == null || waitFor.done) && (operation == null || operation.isDone);
            }
        }

        internal void Advance()
        {
            frame = Engine.frameCount;
            waitFor = null; operation = null;
            try
            {
                while (stack.Count > 0)
                {
                    IEnumerator top = stack.Peek();
                    if (!top.MoveNext()) { stack.Pop(); continue; }
                    object y = top.Current;
                    if (y is IEnumerator nested) { stack.Push(nested); continue; }
                    if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                    else if (y is Coroutine c) waitFor = c;
                    else if (y is AsyncOperation op) operation = op;
                    return;
                }
            }
            catch (Exception e) { Engine.LogException(e); }
            done = true;
        }
    }

    public class AsyncOperation { internal bool isDone; }

    namespace SceneManagement
    {
        public static class SceneManager
        {
            public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }

            public static AsyncOperation LoadSceneAsync(string sceneName)
            {
                LoadScene(sceneName);
                // Completes at the end of the current frame, where Unity's asynchronous load can
                // take several frames and can be held back by allowSceneActivation, which this
                // operation has no member for.
                return Engine.pendingOperation = new AsyncOperation();
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = Engine.FixedStep;
        /// <summary>
        /// Equals deltaTime, with none of the smoothing over past frames that Unity applies.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
        /// <summary>
        /// Draws nothing, where Unity draws the line in the Scene view and, with gizmos on, in the
        /// Game view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Random
    {
        internal static System.Random rng = new System.Random(0);

        /// <summary>
        /// Draws with System.Random.NextDouble, which stays below 1, while Unity's float Range
        /// includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }

        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

        public static Vector3 onUnitSphere
        {
            get
            {
                var v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                // Normalizes a point of the cube, so directions toward the cube's corners come up
                // more often than on Unity's uniform onUnitSphere.
                return v.sqrMagnitude < 1e-6f ? Vector3.up : v.normalized;
            }
        }
    }

    public static class Application
    {
        internal static string persistentDataPath = ".";
        /// <summary>
        /// Fixed to false, as in a player build; Unity gives true when running in the editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>
        /// Built from persistentDataPath, where Unity places streaming assets under the
        /// application's data folder.
        /// </summary>
        public static string streamingAssetsPath { get { return System.IO.Path.Combine(persistentDataPath, "..", "StreamingAssets"); } }
        /// <summary>
        /// Only logs the URL, where Unity opens it with the system's handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        /// <summary>
        /// Only sets a flag for the host, where Unity quits the player (and ignores the call in the
        /// editor).
        /// </summary>
        public static void Quit() { Engine.quitRequested = true; }
    }

    public static class Resources
    {
        internal static List<KeyValuePair<string, Object>> registry = new List<KeyValuePair<string, Object>>();

        // A prefab or asset of the project's Resources folders; prefabs are never part of a scene.
        internal static void Register(string path, Object asset)
        {
            GameObject go = Object.GameObjectOf(asset);
            if (go != null) go.Root.isPrefab = true;
            registry.Add(new KeyValuePair<string, Object>(path, asset));
        }

        static Object As(Object o, Type type)
        {
            if (type.IsInstanceOfType(o)) return o;
            GameObject go = Object.GameObjectOf(o);
            return go != null && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            foreach (var entry in registry)
                if (entry.Key == path && As(entry.Value, typeof(T)) is T found) return found;
            return null;
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var found = new List<Object>();
            foreach (var entry in registry)
                if (entry.Key == path || entry.Key.StartsWith(path + "/"))
                {
                    Object o = As(entry.Value, systemTypeInstance);
                    if (o != null) found.Add(o);
                }
            return found.ToArray();
        }

        public static T[] LoadAll<T>(string path) where T : Object { return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o); }

        /// <summary>
        /// Frees nothing and is already done, where Unity unloads unreferenced assets
        /// asynchronously.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }

    public sealed class AssetBundle : Object
    {
        /// <summary>
        /// Always null, as if every file failed to load, and the other bundle methods do nothing,
        /// where Unity loads the bundle from disk.
        /// </summary>
        public static AssetBundle LoadFromFile(string path) { return null; }
        public static void UnloadAllAssetBundles(bool unloadAllObjects) { }
        public T LoadAsset<T>(string name) where T : Object { return null; }
    }

    public static class Input
    {
        // Keys pressed for the coming frames, and the keys held now with the frames left of each hold.
        static Dictionary<KeyCode, int> pending = new Dictionary<KeyCode, int>(), holding = new Dictionary<KeyCode, int>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        /// <summary>
        /// Always zero, where Unity gives the pointer's position in pixels.
        /// </summary>
        public static Vector3 mousePosition { get { return Vector3.zero; } }

        internal static void Reset() { pending.Clear(); holding.Clear(); down.Clear(); up.Clear(); }
        internal static void Press(KeyCode key, int frames) { pending[key] = Math.Max(1, frames); }

        // Down on the first held frame of a press, Up on the frame after its hold ends.
        internal static void BeginFrame()
        {
            up = new HashSet<KeyCode>(holding.Keys);
            foreach (KeyCode key in up) if (--holding[key] == 0) holding.Remove(key);
            down = new HashSet<KeyCode>(pending.Keys);
            foreach (var press in pending) holding[press.Key] = press.Value;
            pending.Clear();
            up.ExceptWith(holding.Keys);
        }

        public static bool GetKey(KeyCode key) { return holding.ContainsKey(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// An unknown key name gives false here, where Unity throws an ArgumentException.
        /// </summary>
        public static bool GetKeyDown(string name) { return Enum.TryParse(KeyName(name), true, out KeyCode key) && GetKeyDown(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }
        // No stick or mouse moves here: every axis rests at 0.
        public static float GetAxis(string axisName) { return 0f; }
        /// <summary>
        /// Neither axis method checks the name: any string gives 0, where Unity throws an
        /// ArgumentException for an axis not set up in the Input Manager.
        /// </summary>
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

        static string KeyName(string name) { return name.Length == 1 && char.IsDigit(name[0]) ? "Alpha" + name : name.Replace(" ", ""); }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    /// <summary>
    /// Ignored by AddComponent here, where Unity adds the required component to the object when it
    /// is missing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
