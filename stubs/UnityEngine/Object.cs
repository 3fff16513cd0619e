// Stand-in for the Unity engine (not Unity's code): objects, components, messages, Invoke and
// coroutines, as far as the game's scripts use them. Frames are run by Loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return (a ? a : null) is null ? !b : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object b && this == b; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj, float t = 0f) { if (obj) Loop.Destroys.Add((obj, Time.time + t)); }
        /// <summary>
        /// The whole hierarchy above the object is kept, at any depth, while Unity applies
        /// DontDestroyOnLoad only to a root object or a component on one.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) { ((obj as Component)?.gameObject ?? (GameObject)obj).transform.root.gameObject.kept = true; }

        // A copy of the object's name, tag and place: what the game instantiates are blank effects.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf = true;
        internal bool kept;
        internal List<Component> components = new List<Component>();

        /// <summary>
        /// The default name is GameObject here, where Unity's parameterless constructor names the
        /// object New Game Object.
        /// </summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
            components.Add(transform);
            Loop.Objects.Add(this);
        }

        public bool activeInHierarchy { get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }
        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(System.Type type)
        {
            var c = (Component)System.Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (!Loop.Building && activeInHierarchy) c.Wake();
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            return null;
        }
        public T[] GetComponents<T>() where T : class { return components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => c as T).ToArray(); }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (!Loop.Building) Refresh();
        }

        // Wakes or disables the components of this object and its children after a change of activity.
        internal void Refresh()
        {
            bool active = activeInHierarchy;
            foreach (var c in components.ToArray())
            {
                if (active) c.Wake();
                else c.Sleep();
            }
            foreach (var child in transform.children.ToArray()) if (child.gameObject.activeSelf) child.gameObject.Refresh();
        }

        public void SendMessage(string method, object value = null)
        {
            // The message reaches every MonoBehaviour whether the object is active or not, and a
            // missing method is skipped silently; Unity sends no messages to inactive objects and
            // by default logs an error when no component has the method.
            foreach (var c in components.ToArray()) if (c is MonoBehaviour) Loop.Send(c, method, value == null ? new object[0] : new[] { value });
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that no active object carries gives null, as in Unity, but Unity also throws
            // for a tag not defined in its tag manager, which this stub never checks.
            return Loop.Objects.Find(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, live, started;

        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() where T : class { return gameObject.GetComponents<T>(); }
        public bool CompareTag(string t) { return gameObject.tag == t; }

        internal virtual bool isEnabled { get { return true; } }

        internal void Wake()
        {
            if (destroyed) return;
            if (!awoken) { awoken = true; Loop.Send(this, "Awake"); }
            if (isEnabled && !live && gameObject.activeInHierarchy) { live = true; Loop.Send(this, "OnEnable"); }
        }

        internal void Sleep()
        {
            if (live) { live = false; Loop.Send(this, "OnDisable"); }
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                if (Loop.Building || !gameObject.activeInHierarchy) return;
                if (value) Wake();
                else Sleep();
            }
        }
        internal override bool isEnabled { get { return _enabled; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string method, float delay) { Loop.Invokes.Add((this, method, Time.time + delay)); }
        public Coroutine StartCoroutine(IEnumerator routine) { return Loop.StartRoutine(this, routine); }
        public Coroutine StartCoroutine(string method, object value) { return StartCoroutine((IEnumerator)Loop.Send(this, method, value)); }
        public void SendMessage(string method, object value = null) { gameObject.SendMessage(method, value); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float until;
        internal int frame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // World position is the parent's position plus localPosition, so the parent's rotation
            // and scale, which Unity applies, are ignored.
            get { return _parent is null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent is null ? value : value - _parent.position; }
        }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                var world = position;
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Transform root { get { return _parent is null ? this : _parent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }

        public Vector3 forward
        {
            get
            {
                var e = rotation.eulerAngles * Mathf.Deg2Rad;
                return new Vector3(Mathf.Sin(e.y) * Mathf.Cos(e.x), -Mathf.Sin(e.x), Mathf.Cos(e.y) * Mathf.Cos(e.x));
            }
        }

        /// <summary>
        /// Adds to the stored Euler angles instead of composing rotations as Unity does.
        /// </summary>
        public void Rotate(Vector3 euler) { eulerAngles = rotation.eulerAngles + euler; }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
    }
}
