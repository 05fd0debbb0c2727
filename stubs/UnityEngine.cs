// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement, UnityEngine.AI and
// UnityEngine.Events), which cannot run here: only the members that the game's scripts call, with
// the engine's behaviour that they depend on, plus the host side (Engine) with which the example
// plays Unity's part: the build list, frames, scene loads and the player's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj)
        {
            if ((object)obj != null) Engine.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // The whole hierarchy of the target's root is kept, even when the target is a child.
            // Unity keeps only root objects and warns for any other.
            go.transform.root.gameObject.keep = true;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Engine.Copy(original, null, position - original.transform.position);
            clone.name = original.name + "(Clone)";
            foreach (GameObject o in Engine.Subtree(clone)) Engine.Wake(o);
            return clone;
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.ActiveObjects().SelectMany(o => o.components).FirstOrDefault(c => type.IsInstanceOfType(c));
        }
    }

    public sealed class GameObject : Object
    {
        internal bool keep;
        internal readonly List<Component> components = new List<Component>();

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws for a tag missing from its tag
        /// list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        // Switched on for the first time, a script wakes; switched off, it gets OnDisable and its
        // coroutines stop. While the example builds a scene, nothing is sent.
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            List<GameObject> subtree = Engine.Subtree(this).ToList();
            List<GameObject> before = subtree.Where(o => o.activeInHierarchy).ToList();
            activeSelf = value;
            if (Engine.building) return;
            foreach (GameObject o in subtree)
            {
                if (o.activeInHierarchy && !before.Contains(o)) Engine.Wake(o, true);
                else if (!o.activeInHierarchy && before.Contains(o)) Engine.Sleep(o);
            }
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>()
        {
            return Engine.Subtree(this).Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (!Engine.building && activeInHierarchy && component is MonoBehaviour script) Engine.Wake(script, true);
            return component;
        }

        // Calls the named method on each script of this object that takes the argument.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            object[] args = value == null ? new object[0] : new[] { value };
            bool received = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                received |= Engine.Send(script, methodName, args);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Console.WriteLine("error: SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.ActiveObjects().FirstOrDefault(o => o.tag == tag);
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        // A component's name is its object's.
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        internal virtual Component Clone() { return (Component)MemberwiseClone(); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Each object's position is stored on its own, so moving a parent leaves its children
        /// where they were. In Unity, children move with their parent.
        /// </summary>
        public Vector3 position { get; set; }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                else Engine.roots.Remove(gameObject);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                else Engine.roots.Add(gameObject);
            }
        }

        public Transform root { get { return parent == null ? this : parent.root; } }
        public int childCount { get { return children.Count; } }

        /// <summary>
        /// Only direct children are searched and a "/" path is not followed, unlike Unity's
        /// Transform.Find.
        /// </summary>
        public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }
        public Transform GetChild(int index) { return children[index]; }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour script && script.awoken && gameObject.activeInHierarchy && !Engine.building)
                    Engine.Send(script, value ? "OnEnable" : "OnDisable", new object[0]);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(coroutine);
            Engine.Step(coroutine);
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.FindMethod(GetType(), methodName, new object[0]).Invoke(this, null));
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Invocation { owner = this, method = methodName, wait = time, frame = Engine.frameCount });
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal float wait;
        internal int frame;
        internal bool done;
    }

    sealed class Invocation
    {
        internal MonoBehaviour owner;
        internal string method;
        internal float wait;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation { }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public enum KeyCode { None, Escape }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }

        public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// Engine.Frame sets this to a fixed FrameStep times timeScale, not to the measured frame
        /// time as in Unity.
        /// </summary>
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) { generator = new System.Random(seed); }

        // The maximum is excluded.
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && Engine.keyDown == key; }
    }

    public static class Application
    {
        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
        /// <summary>
        /// Nothing is opened. The address is only printed.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }
        /// <summary>
        /// Only HasQuit is raised, which ends the example's input loop and its wait command. Unity
        /// closes the player.
        /// </summary>
        public static void Quit() { Engine.HasQuit = true; }
    }

    // Kept in a file in the working directory, so they last between runs as on a device.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static SortedDictionary<string, int> values;

        public static IDictionary<string, int> All
        {
            get
            {
                if (values == null)
                {
                    values = new SortedDictionary<string, int>();
                    if (File.Exists(FileName))
                        foreach (string[] pair in File.ReadAllLines(FileName).Select(l => l.Split('=')))
                            values[pair[0]] = int.Parse(pair[1]);
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return All.TryGetValue(key, out int value) ? value : defaultValue; }

        /// <summary>
        /// Every SetInt rewrites the whole file at once, whereas Unity writes PlayerPrefs to disk
        /// on Save or when the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { All[key] = value; Save(); }

        public static void DeleteAll() { All.Clear(); Save(); }

        static void Save() { File.WriteAllLines(FileName, All.Select(p => p.Key + "=" + p.Value)); }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// No sound plays. The clip's name is printed instead.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + (clip == null ? "none" : clip.name)); }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// The flag is only stored, since no physics is simulated here.
        /// </summary>
        public bool isKinematic { get; set; }
    }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }

    // Keeps what SetInteger and SetBool set; no clips play.
    public class Animator : Behaviour
    {
        public SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        public void SetInteger(string name, int value) { values[name] = value; }
        public void SetBool(string name, bool value) { values[name] = value; }
        public int GetInteger(string name) { return values.TryGetValue(name, out object v) ? (int)v : 0; }

        internal override Component Clone()
        {
            Animator copy = (Animator)base.Clone();
            copy.values = new SortedDictionary<string, object>(values);
            return copy;
        }
    }

    // The host side: the example's build list, frames, scene loads and input.
    public static class Engine
    {
        public const float FrameStep = 1f / 30;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static bool building;
        internal static int frameCount;
        internal static KeyCode keyDown, keyPressed;
        internal static int pendingScene = -1;
        internal static string[] sceneNames;
        internal static Action[] builders;

        public static int ActiveScene { get; private set; }
        public static bool HasQuit { get; internal set; }

        // Starts afresh, as pressing Play on a scene of the build list.
        public static void Boot(string[] names, Action[] sceneBuilders, int index)
        {
            foreach (GameObject root in roots.ToList()) Remove(root);
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            sceneNames = names;
            builders = sceneBuilders;
            pendingScene = -1;
            frameCount = 0;
            HasQuit = false;
            keyDown = keyPressed = KeyCode.None;
            Time.timeScale = 1f;
            AudioListener.volume = 1f;
            Load(index);
        }

        public static string SceneName(int index) { return sceneNames[index]; }

        public static int SceneIndex(string name) { return Array.IndexOf(sceneNames, name); }

        // The key is down in the next frame only.
        public static void Press(KeyCode key) { keyPressed = key; }

        public static IEnumerable<GameObject> Subtree(GameObject o)
        {
            yield return o;
            foreach (Transform child in o.transform.children.ToList())
                foreach (GameObject d in Subtree(child.gameObject)) yield return d;
        }

        public static IEnumerable<GameObject> AllObjects() { return roots.ToList().SelectMany(Subtree); }

        public static IEnumerable<GameObject> ActiveObjects() { return AllObjects().Where(o => o.activeInHierarchy); }

        // The first active object so named.
        public static GameObject Find(string name) { return ActiveObjects().FirstOrDefault(o => o.name == name); }

        // One frame: Start before each script's first Update, Update, then coroutines, Invokes and
        // NavMeshAgents, then Destroys and a pending scene load.
        public static void Frame()
        {
            frameCount++;
            keyDown = keyPressed;
            keyPressed = KeyCode.None;
            Time.deltaTime = FrameStep * Time.timeScale;

            List<MonoBehaviour> unstarted;
            while ((unstarted = Running().Where(s => !s.started).ToList()).Count > 0)
                foreach (MonoBehaviour script in unstarted.Where(IsRunning))
                {
                    script.started = true;
                    Send(script, "Start", new object[0]);
                }
            foreach (MonoBehaviour script in Running().ToList())
                if (script.started && IsRunning(script)) Send(script, "Update", new object[0]);

            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutine.done || coroutine.frame == frameCount) continue;
                coroutine.wait -= Time.deltaTime;
                if (coroutine.wait <= 1e-4f) Step(coroutine);
            }
            coroutines.RemoveAll(c => c.done);

            foreach (Invocation invocation in invokes.ToList())
            {
                if (invocation.frame == frameCount) continue;
                invocation.wait -= Time.deltaTime;
                if (invocation.wait > 1e-4f) continue;
                invokes.Remove(invocation);
                if (invocation.owner != null) Send(invocation.owner, invocation.method, new object[0]);
            }

            foreach (AI.NavMeshAgent agent in ActiveObjects().SelectMany(o => o.components.OfType<AI.NavMeshAgent>()).ToList())
                if (agent.enabled) agent.Move(Time.deltaTime);

            keyDown = KeyCode.None;
            foreach (Object o in destroyQueue.ToList()) Remove(o);
            destroyQueue.Clear();
            if (pendingScene >= 0) Load(pendingScene);
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return ActiveObjects().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(IsRunning);
        }

        static bool IsRunning(MonoBehaviour script)
        {
            return script.awoken && script.enabled && !script.destroyed && script.gameObject.activeInHierarchy;
        }

        internal static void Load(int index)
        {
            pendingScene = -1;
            foreach (GameObject root in roots.Where(r => !r.keep).ToList()) Remove(root);
            ActiveScene = index;
            building = true;
            try { builders[index](); }
            finally { building = false; }
            foreach (GameObject o in AllObjects().ToList()) Wake(o);
        }

        // Wakes the scripts of an active object: Awake the first time, then OnEnable; with
        // reenable, a script woken before gets OnEnable again.
        internal static void Wake(GameObject o, bool reenable = false)
        {
            foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToList())
                if (o.activeInHierarchy && (!script.awoken || reenable)) Wake(script, reenable);
        }

        internal static void Wake(MonoBehaviour script, bool reenable)
        {
            if (!script.awoken)
            {
                script.awoken = true;
                Send(script, "Awake", new object[0]);
            }
            else if (!reenable) return;
            if (script.enabled && script.gameObject.activeInHierarchy) Send(script, "OnEnable", new object[0]);
        }

        internal static void Sleep(GameObject o)
        {
            foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToList()) Sleep(script);
        }

        static void Sleep(MonoBehaviour script)
        {
            if (script.awoken && script.enabled) Send(script, "OnDisable", new object[0]);
            StopCoroutines(script);
        }

        internal static void StopCoroutines(MonoBehaviour script)
        {
            foreach (Coroutine coroutine in coroutines.Where(c => c.owner == (object)script)) coroutine.done = true;
        }

        static void Remove(Object target)
        {
            if (target.destroyed) return;
            if (target is GameObject o)
            {
                if (o.activeInHierarchy) foreach (GameObject d in Subtree(o).Where(d => d.activeInHierarchy).ToList()) Sleep(d);
                if (o.transform.parent != null) o.transform.parent.children.Remove(o.transform);
                else roots.Remove(o);
                foreach (GameObject d in Subtree(o).ToList())
                {
                    foreach (Component c in d.components) c.destroyed = true;
                    d.destroyed = true;
                }
            }
            else if (target is Component c)
            {
                if (c is MonoBehaviour script && c.gameObject.activeInHierarchy) Sleep(script);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            invokes.RemoveAll(i => i.owner == null);
        }

        // Copies an object with its children and components.
        internal static GameObject Copy(GameObject original, Transform parent, Vector3 offset)
        {
            bool wasBuilding = building;
            building = true;
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position + offset;
            copy.SetActive(original.activeSelf);
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component clone = c.Clone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour script) script.awoken = script.started = false;
                copy.components.Add(clone);
            }
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform, offset);
            building = wasBuilding;
            return copy;
        }

        internal static void Step(Coroutine coroutine)
        {
            coroutine.frame = frameCount;
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    coroutine.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                coroutine.done = true;
                LogException(e);
                return;
            }
            // Anything yielded other than WaitForSeconds resumes in the next frame. A yielded
            // Coroutine is not waited for, as it would be in Unity.
            coroutine.wait = coroutine.routine.Current is WaitForSeconds w ? w.seconds : 0f;
        }

        // Private methods are found by name, the most derived first.
        internal static MethodInfo FindMethod(Type type, string name, object[] args)
        {
            for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
                foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] p = m.GetParameters();
                    if (m.Name == name && p.Length == args.Length && p.Zip(args, (pi, a) => pi.ParameterType.IsInstanceOfType(a)).All(fits => fits))
                        return m;
                }
            return null;
        }

        // Calls a script's method by name, as the engine sends its messages; an exception is logged
        // and the frame goes on.
        public static bool Send(MonoBehaviour script, string name, object[] args)
        {
            MethodInfo method = FindMethod(script.GetType(), name, args);
            if (method == null) return false;
            try { method.Invoke(script, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return true;
        }

        static void LogException(Exception e)
        {
            Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    // A scene loads at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }

        /// <summary>
        /// A name not in the build list gives -1, so nothing loads and no error is shown. Unity
        /// logs an error for such a scene.
        /// </summary>
        public static void LoadScene(string sceneName) { LoadScene(Engine.SceneIndex(sceneName)); }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.ActiveScene, name = Engine.SceneName(Engine.ActiveScene) };
        }
    }
}

namespace UnityEngine.AI
{
    // Moves straight toward its destination at its speed until within stoppingDistance.
    public class NavMeshAgent : Behaviour
    {
        Vector3? destination;

        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        internal void Move(float deltaTime)
        {
            if (destination == null) return;
            float distance = Vector3.Distance(transform.position, destination.Value);
            if (distance <= stoppingDistance || distance == 0f) return;
            float step = Math.Min(speed * deltaTime, distance);
            transform.position = Vector3.Lerp(transform.position, destination.Value, step / distance);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
