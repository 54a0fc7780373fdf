// Stand-in for Unity's Transform: parent, children, path lookups and position/rotation (scale is not modelled).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> Children = new List<Transform>();
        Transform _parent;

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public void SetParent(Transform newParent)
        {
            if (_parent != null)
            {
                _parent.Children.Remove(this);
            }
            else
            {
                EngineLoop.Roots.Remove(gameObject);
            }
            // Only the parent changes here: localPosition and localRotation stay as they were, so
            // the world pose moves with the new parent. Unity's SetParent and its parent setter
            // keep the world pose by default.
            _parent = newParent;
            if (newParent != null)
            {
                newParent.Children.Add(this);
            }
            else if (!gameObject.IsAsset && !gameObject.Destroyed)
            {
                EngineLoop.Roots.Add(gameObject);
            }
        }

        public int childCount
        {
            get { return Children.Count; }
        }

        public Transform GetChild(int index)
        {
            return Children[index];
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Transform next = current.Children.Find(child => child.name == part);
                // On a placeholder, a missing child is made on the spot, where Unity's Find
                // returns null for a name it does not find.
                if (next == null && current.gameObject.Placeholder)
                {
                    GameObject created = new GameObject(part);
                    created.IsAsset = current.gameObject.IsAsset;
                    created.Placeholder = true;
                    created.transform.parent = current;
                    next = created.transform;
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public void Translate(float x, float y, float z)
        {
            position = position + rotation * new Vector3(x, y, z);
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * point;
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            return Quaternion.Inverse(rotation) * (point - position);
        }
    }
}
