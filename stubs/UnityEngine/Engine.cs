// Stand-in for the Unity engine's player loop: scenes, frames, messages, coroutines and the
// physics step, as the example host drives them. Not the engine's own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's handle on the stand-in: register scenes, load the first one, run frames.</summary>
    public static class Engine
    {
        /// <summary>
        /// Each frame here is a fixed 0.02 s, and FixedUpdate and Update each run exactly once per
        /// frame. In Unity, the Update rate follows rendering, and FixedUpdate can run zero or
        /// several times per frame.
        /// </summary>
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Routine> routines = new List<Routine>();
        static List<Action> later = new List<Action>();
        internal static bool building;
        internal static string pending;
        static int pendingFrames;

        public static string scene { get; private set; }

        /// <summary>The active objects of the loaded scene and those kept across loads.</summary>
        public static IEnumerable<GameObject> All => objects.Where(o => !o.destroyed && o.activeInHierarchy);

        public static void Register(string name, Action build) => scenes[name] = build;

        /// <summary>Replaces the scene at once: the host's first scene, and a requested load.</summary>
        public static void Load(string name)
        {
            foreach (var root in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
                Remove(root);
            objects.RemoveAll(o => o.destroyed);
            routines.RemoveAll(r => !r.owner);
            pending = null;
            Time.timeSinceLevelLoad = 0;
            scene = name;
            building = true;
            scenes[name]();
            building = false;
            foreach (var root in objects.Where(o => o.transform.parent == null).ToList())
                Wake(root);
        }

        /// <summary>One frame of 0.02 s: FixedUpdate and the physics step, Update, coroutines.</summary>
        public static void Frame()
        {
            if (pending != null && pendingFrames++ > 0)
                Load(pending);
            var due = later;
            later = new List<Action>();
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.timeSinceLevelLoad += Time.deltaTime;
            StartPending();
            if (Time.timeScale > 0)
            {
                Send("FixedUpdate");
                // This physics step only adds velocity × 0.02 to each body's position. Unlike
                // Unity's physics, it has no gravity, no collisions and no trigger calls.
                foreach (var body in All.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null).ToList())
                    body.transform.position += body.velocity * FrameTime;
            }
            Send("Update");
            foreach (var routine in routines.ToList())
            {
                if (!routine.owner || !routine.owner.gameObject.activeInHierarchy)
                    routines.Remove(routine);
                else if ((routine.wait -= Time.deltaTime) <= 0.0001f)
                    Step(routine);
            }
            due.ForEach(action => action());
            foreach (var obj in destroyed)
            {
                Remove(obj);
                obj.transform.parent = null;
            }
            destroyed.Clear();
            objects.RemoveAll(o => o.destroyed);
        }

        /// <summary>Clears every object, scene, asset, setting and input, as a fresh start of the game.</summary>
        public static void Reset()
        {
            objects.Clear();
            destroyed.Clear();
            scenes.Clear();
            routines.Clear();
            later.Clear();
            pending = scene = null;
            Time.timeScale = 1;
            Time.timeSinceLevelLoad = 0;
            Input.held.Clear();
            Input.acceleration = Vector3.zero;
            Input.scrollWheel = 0;
            Input.touches = new Touch[0];
            Application.platform = RuntimePlatform.WindowsPlayer;
            Application.hasQuit = false;
            PlayerPrefs.DeleteAll();
            AudioListener.volume = 1;
            Resources.assets.Clear();
        }

        internal static void RequestLoad(string name)
        {
            pending = name;
            pendingFrames = 0;
        }

        internal static void Later(Action action) => later.Add(action);

        internal static GameObject Wake(GameObject obj)
        {
            if (!obj.inScene || building || !obj.activeInHierarchy) return obj;
            foreach (var script in obj.components.OfType<MonoBehaviour>().ToList())
                if (!script.awoken)
                {
                    script.awoken = true;
                    Call(script, "Awake");
                }
            foreach (var child in obj.transform.children.ToList())
                Wake(child.gameObject);
            return obj;
        }

        /// <summary>Copies the object and its children; references into the original point into the copy.</summary>
        internal static GameObject Copy(GameObject original)
        {
            var copies = new Dictionary<Object, Object>();
            var wasBuilding = building;
            building = true;
            var root = CopyTree(original, null, copies);
            building = wasBuilding;
            root.name = original.name + "(Clone)";
            foreach (var component in copies.Values.OfType<Component>())
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(component) is Object value && copies.TryGetValue(value, out var copy))
                            field.SetValue(component, copy);
            return root;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var obj = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            obj.transform.parent = parent;
            obj.transform.position = original.transform.position;
            obj.transform.rotation = original.transform.rotation;
            copies[original] = obj;
            copies[original.transform] = obj.transform;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)component.Clone();
                copy.gameObject = obj;
                if (copy is MonoBehaviour script) script.awoken = script.started = false;
                obj.components.Add(copy);
                copies[component] = copy;
            }
            foreach (var child in original.transform.children)
                CopyTree(child.gameObject, obj.transform, copies);
            return obj;
        }

        internal static bool Call(MonoBehaviour script, string message, params object[] args)
        {
            var key = (script.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return false;
            try
            {
                method.Invoke(script, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (routine.steps.MoveNext())
                routine.wait = (routine.steps.Current as WaitForSeconds)?.seconds ?? 0;
            else
                routines.Remove(routine);
        }

        static IEnumerable<MonoBehaviour> Scripts(int index)
        {
            var obj = objects[index];
            if (obj.destroyed || !obj.activeInHierarchy) return Enumerable.Empty<MonoBehaviour>();
            return obj.components.OfType<MonoBehaviour>().Where(s => s.awoken).ToList();
        }

        static void StartPending()
        {
            for (int i = 0; i < objects.Count; i++)
                foreach (var script in Scripts(i))
                    if (!script.started)
                    {
                        script.started = true;
                        Call(script, "Start");
                    }
        }

        static void Send(string message)
        {
            for (int i = 0; i < objects.Count; i++)
                foreach (var script in Scripts(i))
                    if (script.started) Call(script, message);
        }

        static void Remove(GameObject obj)
        {
            obj.destroyed = true;
            obj.components.ForEach(c => c.destroyed = true);
            foreach (var child in obj.transform.children)
                Remove(child.gameObject);
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float wait;
        }
    }
}
