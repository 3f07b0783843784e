// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, MonoBehaviour): only what the game's scripts call, with the engine's rules for
// instantiating, destroying and null-checking objects. Player.cs plays the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Alive(a) ? ReferenceEquals(a, b) : !Alive(b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }
        public override bool Equals(object o) { return o is Object other && this == other; }
        public override int GetHashCode() { return base.GetHashCode(); }

        internal Object CloneMembers() { return (Object)MemberwiseClone(); }

        /// <summary>Clones the original's GameObject with its children and components, and points the
        /// clone's references to parts of the original at the matching cloned parts.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.CloneTree(source.name + "(Clone)", map);
            foreach (Object o in map.Values)
                if (o is MonoBehaviour)
                    for (Type t = o.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (f.GetValue(o) is Object r && map.TryGetValue(r, out Object mapped))
                                f.SetValue(o, mapped);
            Player.Awaken(copy);
            return (T)map[original];
        }

        /// <summary>Takes effect at the end of the frame; OnDestroy is sent then.</summary>
        public static void Destroy(Object obj) { if (obj) Player.destroyQueue.Add(obj); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, asset;
        public Transform transform;

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            transform = (Transform)Attach(new Transform());
            Player.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// Only stores the flag, unlike Unity, where SetActive also sends OnEnable or OnDisable to
        /// the object's scripts and wakes scripts that have not yet run Awake.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = Attach((Component)Activator.CreateInstance(type, true));
            Player.Awaken(this);
            return c;
        }

        Component Attach(Component c)
        {
            // Copies the name once, unlike Unity, where a component's name always reads and writes
            // its GameObject's name, so a later rename here is not shared.
            c.name = name;
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        internal GameObject CloneTree(string cloneName, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(cloneName) { active = active };
            map[this] = copy;
            map[transform] = copy.transform;
            // Only localPosition is carried over, while Unity's Instantiate copies the whole
            // transform, rotation and scale included.
            copy.transform.localPosition = transform.localPosition;
            foreach (Component c in components)
                if (c != transform)
                {
                    var cc = (Component)c.CloneMembers();
                    if (cc is MonoBehaviour mb) mb.ResetState();
                    map[c] = copy.Attach(cc);
                }
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.CloneTree(child.gameObject.name, map).transform.parent = copy.transform;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public sealed class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        public Transform parent
        {
            get { return parentTransform; }
            // Leaves localPosition as it is, unlike Unity, whose parent setter keeps the world
            // position and recomputes the local one.
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }
    }

    /// <summary>The engine's messages (Awake, Start, Update, OnDestroy, OnApplicationQuit) are
    /// called by name, public or not, as the engine does.</summary>
    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        internal void ResetState() { awoken = started = false; }

        internal void SendMessage(string message)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) { m.Invoke(this, null); return; }
            }
        }

        /// <summary>Runs the routine to its first yield; the player resumes it once a frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Player.coroutines.Add(new Player.Routine { owner = this, routine = routine, frame = Player.frameCount });
        }
    }
}
