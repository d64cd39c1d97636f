// Stand-in for the Unity engine (UnityEngine): GameObject, its components, active state and
// SendMessage. Not Unity's code: written from the scripts' calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        public string tag = "Untagged";

        public GameObject() : this("GameObject")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = components.Contains(typeof(RectTransform));
            Attach(rect ? new RectTransform() : new Transform());
            Host.gameObjects.Add(this);
            foreach (Type type in components)
            {
                if (type != null && type != typeof(RectTransform))
                    AddComponent(type);
            }
        }

        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            if (component is Transform t)
                transform = t;
            components.Add(component);
            if (component is Behaviour b)
                Host.behaviours.Add(b);
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfValue)
                return;
            if (value)
            {
                activeSelfValue = true;
                if (activeInHierarchy)
                    Host.Activate(this);
            }
            else
            {
                List<GameObject> wasActive = activeInHierarchy ? Host.Subtree(this, true) : new List<GameObject>();
                activeSelfValue = false;
                Host.Deactivate(wasActive);
            }
        }

        /// <summary>
        /// The first active object of that name.
        /// </summary>
        public static GameObject Find(string name)
        {
            // The whole name is compared here, so a name containing '/' finds only an object with
            // that exact name. Unity reads such a name as a path down the hierarchy.
            return Host.gameObjects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds the [RequireComponent] types first; an active object runs Awake then OnEnable.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.type) == null)
                    AddComponent(required.type);
            }
            var component = (Component)Activator.CreateInstance(type);
            Attach(component);
            if (component is Behaviour b && activeInHierarchy)
            {
                Host.Awake(b);
                Host.Enable(b);
            }
            return component;
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public T GetComponent<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        /// <summary>
        /// Self first, then the children depth first in sibling order; inactive objects are skipped
        /// unless includeInactive.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Host.Subtree(this, !includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        }

        /// <summary>
        /// Inactive objects on the way up are searched too in this stub. Unity's
        /// GetComponentInParent returns components only from active objects unless it is given
        /// includeInactive.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        /// <summary>
        /// Calls the named method (whatever its access) on every script of an active object, with
        /// the value when the method takes one; the host delivers contacts this way.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy)
                return;
            // An object with no script that has the method gets nothing here, and no message is
            // logged. Unity's default SendMessage logs an error when nothing receives the call.
            foreach (Behaviour b in components.OfType<MonoBehaviour>().ToArray())
                Host.Call(b, methodName, value);
        }
    }
}
