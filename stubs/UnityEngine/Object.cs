// Stand-in for the Unity engine: objects, components, the hierarchy and the scripts' base class,
// with only what the game's scripts and the example host call. Not the engine's own code.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        public static Object Instantiate(Object original) => Engine.Wake(Engine.Copy((GameObject)original));

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = Engine.Copy(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return Engine.Wake(copy);
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        internal Object Clone() => (Object)MemberwiseClone();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, kept, inScene;
        public string tag = "Untagged";
        public Transform transform { get; }

        /// <summary>Made while a scene is built (or copied) it belongs to the scene; else it is a prefab.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            inScene = Engine.building;
            if (inScene) Engine.objects.Add(this);
        }

        public bool active => activeSelf;
        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Path as Find takes it: names from the root down, a leading '/' anchoring at a root.</summary>
        public bool Matches(string path)
        {
            var names = path.TrimStart('/').Split('/');
            var at = transform;
            for (int i = names.Length - 1; i >= 0; i--, at = at.parent)
                if (at == null || at.name != names[i]) return false;
            return !path.StartsWith("/") || at == null;
        }

        public static GameObject Find(string name) => Engine.All.FirstOrDefault(o => o.Matches(name));

        public static GameObject FindGameObjectWithTag(string tag) => Engine.All.FirstOrDefault(o => o.tag == tag);

        /// <summary>Calls the method on every script of the object; false when none has it.</summary>
        public bool SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
                received |= Engine.Call(script, methodName, value);
            return received;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public virtual Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>Positions are kept in world space for each object alone.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation;
        public override Transform transform => this;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];

        public void Rotate(Vector3 eulers) => rotation.eulerAngles += eulers;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
    }
}
