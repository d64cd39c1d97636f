// Stand-in for the Unity engine (UnityEngine): Object, its clone and destroy rules, the assets
// and the attributes the scripts use. Not Unity's code: written from the scripts' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Removes the object at the end of the frame (or at the start of the next one when called
        /// outside a frame).
        /// </summary>
        public static void Destroy(Object obj)
        {
            // A Transform is queued like any other component here. Unity refuses to destroy a
            // Transform and logs an error instead.
            if (obj != null)
                Host.pendingDestroy.Add(obj);
        }

        /// <summary>
        /// The first live component of the type, on active objects unless includeInactive.
        /// </summary>
        public static T FindObjectOfType<T>(bool includeInactive = false) where T : Object
        {
            // Only components are gathered, so T = GameObject finds nothing here. Unity's
            // FindObjectOfType also returns active game objects.
            return Host.gameObjects.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.gameObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Clone(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Clone(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        /// <summary>
        /// Clones the whole hierarchy with every component and its serialized fields; references
        /// inside the hierarchy point at the clones. The clone runs Awake/OnEnable when active.
        /// An asset (ScriptableObject) is copied alone with its serialized fields.
        /// </summary>
        static T Clone<T>(T original, Transform parent, bool placed, Vector3 position, Quaternion rotation) where T : Object
        {
            if (original is ScriptableObject)
            {
                var asset = (T)Activator.CreateInstance(original.GetType());
                asset.name = original.name + "(Clone)";
                CopyFields(original, asset, new Dictionary<Object, Object>());
                return asset;
            }
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, map);
            }
            copy.transform.RawSetParent(parent);
            if (placed)
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            copy.activeSelfValue = source.activeSelf;
            if (copy.activeInHierarchy)
                Host.Activate(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? typeof(RectTransform) : null);
            copy.activeSelfValue = false;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                var clone = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(clone);
                // A component switched off on the original stays off in the clone.
                if (c is Behaviour b)
                    ((Behaviour)clone).enabled = b.enabled;
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.activeSelfValue = child.gameObject.activeSelf;
                childCopy.transform.RawSetParent(copy.transform);
            }
            copy.activeSelfValue = true;
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            if (from is Transform)
            {
                var t = (Transform)to;
                var f = (Transform)from;
                t.localPosition = f.localPosition;
                t.localRotation = f.localRotation;
                t.localScale = f.localScale;
                return;
            }
            for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component) && type != typeof(ScriptableObject); type = type.BaseType)
            {
                bool engine = type.Namespace != null && (type.Namespace.StartsWith("UnityEngine") || type.Namespace.StartsWith("DG"));
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (field.IsPublic && (field.Attributes & FieldAttributes.NotSerialized) == 0) || field.IsDefined(typeof(SerializeField), true);
                    if ((engine || serialized) && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                        field.SetValue(to, MapValue(field.GetValue(from), map));
                }
            }
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
                return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            // The clone gets a new, empty event here. Unity's Instantiate copies the persistent
            // listeners set on the original.
            if (value is Events.UnityEvent)
                return Activator.CreateInstance(value.GetType());
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(MapValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(MapValue(item, map));
                return copy;
            }
            // Other reference values, such as an instance of a plain [Serializable] class or a
            // Dictionary, are shared by the original and the clone here. Unity copies a
            // serializable class by value and does not serialize a Dictionary at all.
            return value;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Mesh : Object
    {
    }

    public class Material : Object
    {
    }

    public class AudioClip : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// min and max are dropped in this stub. Unity's RangeAttribute keeps them in its min and
        /// max fields.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAs : System.Attribute
    {
        public FormerlySerializedAs(string oldName)
        {
        }
    }
}
