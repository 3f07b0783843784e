// Stand-in for the Unity player, the part of the engine that plays a scene: it loads a blank scene
// from a root component, then runs frames with a fixed frame time (Awake, Start, Update,
// coroutines, end-of-frame destroys and the quit) and takes each frame's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Frame does nothing until Load has set Running, and stops for good once a quit has been
    /// handled. Unlike Unity, which times each frame by the clock, every frame here lasts FrameTime
    /// times Time.timeScale, so a run of Wait and Press calls gives the same timing every time.
    /// </summary>
    public static class Player
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator routine; public int frame; }

        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Routine> coroutines = new List<Routine>();
        internal static int frameCount;
        static bool loading;

        /// <summary>False once the game has quit.</summary>
        public static bool Running { get; private set; }

        /// <summary>Builds a blank scene: the root and, for each serialized component field, a
        /// placeholder child named after the field with that component, and so on down. Fields
        /// named p_... get prefabs: blank assets with no frame calls until instantiated.</summary>
        public static T Load<T>() where T : MonoBehaviour
        {
            foreach (GameObject g in objects.ToList()) DestroyNow(g);
            objects.Clear(); destroyQueue.Clear(); coroutines.Clear();
            Input.pressed.Clear(); Input.joysticks.Clear();
            Application.quitRequested = false;
            Application.loadedLevelName = null;
            Application.platform = RuntimePlatform.Android;
            Time.timeScale = 1f;
            PlayerPrefs.Reload();
            loading = true;
            var root = new GameObject(typeof(T).Name);
            T component = root.AddComponent<T>();
            Fill(root, component, 0);
            loading = false;
            Running = true;
            Awaken(root);
            return component;
        }

        static void Fill(GameObject owner, Component component, int depth)
        {
            foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!typeof(Component).IsAssignableFrom(f.FieldType) || depth > 8) continue;
                bool prefab = f.Name.StartsWith("p_");
                var g = new GameObject(prefab ? f.Name.Substring(2) : f.Name, prefab || owner.asset);
                if (!prefab) g.transform.parent = owner.transform;
                Component child = g.AddComponent(f.FieldType);
                f.SetValue(component, child);
                Fill(g, child, depth + 1);
            }
        }

        /// <summary>The active objects of the scene, each parent before its children.</summary>
        public static List<GameObject> Scene()
        {
            return objects.Where(g => !g.asset && g.transform.parent == null).SelectMany(Walk).ToList();
        }

        static IEnumerable<GameObject> Walk(GameObject g)
        {
            if (!g.active) return Enumerable.Empty<GameObject>();
            return new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Walk(c.gameObject)));
        }

        static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> gameObjects)
        {
            return gameObjects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void Awaken(GameObject g)
        {
            if (loading || g.asset || !g.activeInHierarchy) return;
            foreach (MonoBehaviour b in Behaviours(Walk(g)))
                if (b.gameObject.activeInHierarchy) Awaken(b);
        }

        static void Awaken(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; b.SendMessage("Awake"); }
        }

        public static void Frame()
        {
            if (!Running) return;
            frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            List<MonoBehaviour> behaviours = Behaviours(Scene());
            foreach (MonoBehaviour b in behaviours)
                if (b && b.gameObject.activeInHierarchy)
                {
                    Awaken(b);
                    if (!b.started) { b.started = true; b.SendMessage("Start"); }
                }
            foreach (MonoBehaviour b in behaviours)
                if (b && b.gameObject.activeInHierarchy) b.SendMessage("Update");
            foreach (Routine r in coroutines.ToList())
                if (r.frame < frameCount && (!r.owner || !r.owner.gameObject.activeInHierarchy || !r.routine.MoveNext()))
                    coroutines.Remove(r);
            Input.pressed.Clear();

            while (destroyQueue.Count > 0)
            {
                List<Object> queued = destroyQueue.ToList();
                destroyQueue.Clear();
                queued.ForEach(DestroyNow);
            }
            if (Application.quitRequested)
            {
                foreach (MonoBehaviour b in Behaviours(objects.Where(g => !g.asset).ToList()))
                    if (b.awoken) b.SendMessage("OnApplicationQuit");
                foreach (GameObject g in objects.ToList()) DestroyNow(g);
                PlayerPrefs.Save();
                Running = false;
                Debug.Log("Application quit");
            }
        }

        static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                g.transform.parent = null;
                foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in g.components.ToList()) DestroyNow(c);
                objects.Remove(g);
            }
            else if (o is MonoBehaviour b)
            {
                b.gameObject.components.Remove(b);
                if (b.awoken) b.SendMessage("OnDestroy");
            }
            o.destroyed = true;
        }

        /// <summary>Runs frames for that many seconds of frame time.</summary>
        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
        }

        /// <summary>Presses a key for one frame.</summary>
        public static void Press(KeyCode key)
        {
            Input.pressed.Add(key);
            Frame();
        }

        public static void ConnectGamepad(string name) { Input.joysticks.Add(name); }
    }
}
