// Stand-in for the Unity engine (UnityEngine): Transform and RectTransform, world values through
// the parent chain. Not Unity's code: written from the scripts' calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentValue; }
        }

        Vector3 lossyScale
        {
            get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
            set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        /// <summary>
        /// This stub has only a setter, unlike Unity, whose up can also be read.
        /// </summary>
        public Vector3 up
        {
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 s = lossyScale;
            Vector3 p = Quaternion.Inverse(rotation) * (point - position);
            return new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
        }

        /// <summary>
        /// Re-parents; with worldPositionStays the world pose is kept. The object's active state
        /// follows its new parent.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            // Only position and rotation are restored below, unlike Unity, which with
            // worldPositionStays also keeps the world scale.
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            List<GameObject> before = wasActive ? Host.Subtree(gameObject, true) : null;
            RawSetParent(newParent);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
            if (wasActive && !gameObject.activeInHierarchy)
                Host.Deactivate(before);
            else if (!wasActive && gameObject.activeInHierarchy)
                Host.Activate(gameObject);
        }

        internal void RawSetParent(Transform newParent)
        {
            if (parentValue != null)
                parentValue.children.Remove(this);
            parentValue = newParent;
            if (newParent != null)
                newParent.children.Add(this);
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        public void Translate(float x, float y, float z, Space relativeTo = Space.Self)
        {
            Translate(new Vector3(x, y, z), relativeTo);
        }

        public Transform FindChild(string name)
        {
            // This stub matches direct children by exact name only, unlike Unity's lookup, which
            // also follows a slash-separated path.
            return children.Find(c => c.name == name);
        }

        public void SetAsFirstSibling()
        {
            // With no parent this stub throws, unlike Unity, which reorders the root objects
            // instead.
            parentValue.children.Remove(this);
            parentValue.children.Insert(0, this);
        }

        public void SetAsLastSibling()
        {
            parentValue.children.Remove(this);
            parentValue.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }
    }
}
