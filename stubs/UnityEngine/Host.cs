// Stand-in for the Unity engine (UnityEngine): the player loop that a host program drives one
// frame at a time, Time, and SceneManager. Not Unity's code: written from the scripts' calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: Frame(seconds) advances one frame; Contact delivers what the
    /// physics engine would report between two objects; Reset empties the world.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static float fixedTimeLeft;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string methodName;
            public float time;
        }

        /// <summary>
        /// One frame: Start, FixedUpdate with a physics step per fixedDeltaTime of scaled time,
        /// Update, coroutines, Invokes, LateUpdate, tweens, then the destroys.
        /// </summary>
        public static void Frame(float seconds)
        {
            FlushDestroy();
            Time.frameCount++;
            Time.unscaledDeltaTime = seconds;
            // deltaTime has no upper bound here, so one long frame runs every fixed step it
            // covers. Unity clamps deltaTime to Time.maximumDeltaTime, which is a third of a
            // second by default.
            Time.deltaTime = seconds * Time.timeScale;
            Time.unscaledTime += seconds;
            Time.time += Time.deltaTime;

            foreach (Behaviour b in Live())
            {
                if (!b.started && b.enabledState)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            fixedTimeLeft += Time.deltaTime;
            while (fixedTimeLeft >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedTimeLeft -= Time.fixedDeltaTime;
                Message("FixedUpdate");
                foreach (Rigidbody2D body in gameObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()).ToArray())
                    body.Step(Time.fixedDeltaTime);
                foreach (Coroutine c in coroutines.ToArray())
                    c.Resume(true);
            }
            Message("Update");
            foreach (Coroutine c in coroutines.ToArray())
                c.Resume(false);
            coroutines.RemoveAll(c => c.done);
            foreach (Invocation i in invokes.Where(i => i.time <= Time.time).ToArray())
            {
                invokes.Remove(i);
                if (!i.owner.destroyed)
                    Call(i.owner, i.methodName, null);
            }
            Message("LateUpdate");
            DG.Tweening.DOTween.Step();
            FlushDestroy();
        }

        /// <summary>
        /// Advances whole frames of the given length until the time has passed.
        /// </summary>
        public static void Run(float seconds, float frame = 1f / 60f)
        {
            for (float t = 0; t < seconds - 1e-5f; t += frame)
                Frame(frame);
        }

        /// <summary>
        /// Delivers a contact to both objects as the physics engine would: OnCollision* messages
        /// carry a Collision2D, OnTrigger* messages the other's collider.
        /// </summary>
        public static void Contact(string message, GameObject a, GameObject b)
        {
            bool trigger = message.StartsWith("OnTrigger");
            a.SendMessage(message, trigger ? (object)b.GetComponent<Collider2D>() : new Collision2D(b));
            b.SendMessage(message, trigger ? (object)a.GetComponent<Collider2D>() : new Collision2D(a));
        }

        /// <summary>
        /// Destroys every object at once and resets time, Invokes, tweens and PlayerPrefs.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject g in gameObjects)
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                    c.destroyed = true;
            }
            gameObjects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1f;
            Time.time = Time.unscaledTime = 0f;
            fixedTimeLeft = 0f;
        }

        static Behaviour[] Live()
        {
            return behaviours.ToArray();
        }

        static void Message(string name)
        {
            foreach (Behaviour b in Live())
            {
                if (b.enabledState && b.started && !b.destroyed)
                    Call(b, name, null);
            }
        }

        /// <summary>
        /// Finds the method by name on the type or its bases, whatever its access; one taking the
        /// value is preferred, else one taking nothing.
        /// </summary>
        internal static void Call(Behaviour target, string name, object value)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo[] found))
            {
                found = new MethodInfo[2];
                for (Type t = type; t != null && found[0] == null && found[1] == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length < 2)
                            found[m.GetParameters().Length] = m;
                    }
                }
                methods[(type, name)] = found;
            }
            try
            {
                if (found[1] != null && (value == null || found[1].GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                    found[1].Invoke(target, new[] { value });
                else if (found[0] != null)
                    found[0].Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static List<GameObject> Subtree(GameObject root, bool activeOnly)
        {
            var list = new List<GameObject>();
            if (activeOnly && !root.activeSelf)
                return list;
            list.Add(root);
            foreach (Transform child in root.transform.children.ToArray())
                list.AddRange(Subtree(child.gameObject, activeOnly));
            return list;
        }

        /// <summary>
        /// An object that has become active in the hierarchy: every script of it and its active
        /// children gets Awake, then every enabled one OnEnable.
        /// </summary>
        internal static void Activate(GameObject root)
        {
            List<GameObject> objects = Subtree(root, true);
            foreach (GameObject g in objects)
            {
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
                {
                    if (g.activeInHierarchy)
                        Awake(b);
                }
            }
            foreach (GameObject g in objects)
            {
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
                {
                    if (g.activeInHierarchy && b.enabled)
                        Enable(b);
                }
            }
        }

        internal static void Deactivate(List<GameObject> wasActive)
        {
            foreach (GameObject g in wasActive)
            {
                if (g.activeInHierarchy)
                    continue;
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
                {
                    Disable(b);
                    foreach (Coroutine c in coroutines)
                    {
                        if (c.owner == b)
                            c.done = true;
                    }
                }
            }
        }

        internal static void Awake(Behaviour b)
        {
            if (b.awoken || b.destroyed)
                return;
            b.awoken = true;
            Call(b, "Awake", null);
        }

        internal static void Enable(Behaviour b)
        {
            if (b.enabledState || b.destroyed)
                return;
            b.enabledState = true;
            Call(b, "OnEnable", null);
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.enabledState)
                return;
            b.enabledState = false;
            Call(b, "OnDisable", null);
        }

        static void FlushDestroy()
        {
            while (pendingDestroy.Count > 0)
            {
                Object obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                if (obj.destroyed)
                    continue;
                if (obj is GameObject g)
                {
                    List<GameObject> all = Subtree(g, false);
                    foreach (Behaviour b in all.SelectMany(o => o.components).OfType<Behaviour>())
                        Disable(b);
                    foreach (Behaviour b in all.SelectMany(o => o.components).OfType<Behaviour>())
                    {
                        if (b.awoken)
                            Call(b, "OnDestroy", null);
                    }
                    g.transform.RawSetParent(null);
                    foreach (GameObject o in all)
                    {
                        foreach (Component c in o.components)
                            Remove(c);
                        o.destroyed = true;
                        gameObjects.Remove(o);
                    }
                }
                else if (obj is Component c)
                {
                    if (c is Behaviour b)
                    {
                        Disable(b);
                        if (b.awoken)
                            Call(b, "OnDestroy", null);
                    }
                    c.gameObject.components.Remove(c);
                    Remove(c);
                }
                else
                {
                    obj.destroyed = true;
                }
            }
        }

        static void Remove(Component c)
        {
            c.destroyed = true;
            if (c is Behaviour b)
            {
                behaviours.Remove(b);
                invokes.RemoveAll(i => i.owner == b);
                foreach (Coroutine co in coroutines)
                {
                    if (co.owner == b)
                        co.done = true;
                }
            }
        }
    }

    /// <summary>
    /// These are plain fields that the host sets and any script can write. In Unity, time,
    /// deltaTime, unscaledTime and frameCount are read-only.
    /// </summary>
    public static class Time
    {
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static float time;
        public static float unscaledTime;
        public static int frameCount;
    }
}

namespace UnityEngine.SceneManagement
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Scene active;

        /// <summary>
        /// The host registers how a scene is built, as a scene file would describe it.
        /// </summary>
        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        /// <summary>
        /// Destroys the objects of the current scene, remembers the new one and builds it.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            // The old objects are only queued for the end-of-frame destroy, while the new scene is
            // built during this call, so both sets live together until the flush. Unity's
            // LoadScene completes the switch in the next frame.
            foreach (GameObject g in Host.gameObjects.Where(g => g.transform.parent == null).ToArray())
                UnityEngine.Object.Destroy(g);
            active = new Scene { name = sceneName };
            // An unregistered name still becomes the active scene, with nothing built. Unity logs
            // an error and loads nothing when the scene is not in the build.
            if (scenes.TryGetValue(sceneName, out Action build))
                build();
        }
    }
}
