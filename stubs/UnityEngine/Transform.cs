// Stand-in for Unity's Transform: parent and ordered children, local and world position, rotation and
// scale, Translate and Rotate.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] private Vector3 localPos = Vector3.zero;
        [NonSerialized] private Quaternion localRot = Quaternion.identity;
        [NonSerialized] private Vector3 localScl = Vector3.one;

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value; }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        public Vector3 position
        {
            get { return ReferenceEquals(parentT, null) ? localPos : parentT.TransformPoint(localPos); }
            set { localPos = ReferenceEquals(parentT, null) ? value : parentT.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return ReferenceEquals(parentT, null) ? localRot : parentT.rotation * localRot; }
            set { localRot = ReferenceEquals(parentT, null) ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            // The parent's lossy scale times the local scale, axis by axis. Unity derives
            // lossyScale from the world rotation and scale matrix, so under an unevenly scaled
            // parent with a rotated child its values differ from this product.
            get { return ReferenceEquals(parentT, null) ? localScl : Vector3.Scale(parentT.lossyScale, localScl); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }

        public Transform parent
        {
            get { return parentT; }
            set { Reparent(value, true); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            // An index outside the children throws ArgumentOutOfRangeException from the list here,
            // whereas Unity throws UnityException for it.
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
        {
            localRot = localRot * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        internal Vector3 TransformPoint(Vector3 local)
        {
            Vector3 inParent = localPos + localRot * Vector3.Scale(localScl, local);
            return ReferenceEquals(parentT, null) ? inParent : parentT.TransformPoint(inParent);
        }

        internal Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 inParent = ReferenceEquals(parentT, null) ? world : parentT.InverseTransformPoint(world);
            Vector3 v = Quaternion.Inverse(localRot) * (inParent - localPos);
            return new Vector3(Divide(v.x, localScl.x), Divide(v.y, localScl.y), Divide(v.z, localScl.z));
        }

        private static float Divide(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        internal void Reparent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == null)
            {
                newParent = null;
            }
            if (ReferenceEquals(newParent, parentT))
            {
                return;
            }
            bool was = gameObject.activeInHierarchy;
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            Vector3 worldScale = lossyScale;
            if (!ReferenceEquals(parentT, null))
            {
                parentT.children.Remove(this);
            }
            parentT = newParent;
            if (!ReferenceEquals(newParent, null))
            {
                newParent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
                Vector3 ps = ReferenceEquals(parentT, null) ? Vector3.one : parentT.lossyScale;
                localScl = new Vector3(Divide(worldScale.x, ps.x), Divide(worldScale.y, ps.y), Divide(worldScale.z, ps.z));
            }
            bool now = gameObject.activeInHierarchy;
            if (!was && now)
            {
                Engine.Activate(gameObject);
            }
            else if (was && !now)
            {
                Engine.Deactivate(gameObject);
            }
        }
    }
}
