// Stand-in for the Unity engine (not Unity's code): Transform and RectTransform, with the parent chain maths.
using System;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public class Transform : Component
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;
        [NonSerialized] internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value.x, value.y, value.z); }

        internal N.Matrix4x4 World
        {
            get
            {
                var local = N.Matrix4x4.CreateScale(localScl.ToNumerics()) * N.Matrix4x4.CreateFromQuaternion(localRot.q)
                    * N.Matrix4x4.CreateTranslation(localPos.ToNumerics());
                return parentTransform == null ? local : local * parentTransform.World;
            }
        }

        internal Vector3 TransformPoint(Vector3 p) => Vector3.From(N.Vector3.Transform(p.ToNumerics(), World));

        public Vector3 position
        {
            get => parentTransform == null ? localPos : parentTransform.TransformPoint(localPos);
            set
            {
                if (parentTransform == null) localPos = value;
                else if (N.Matrix4x4.Invert(parentTransform.World, out var inverse)) localPos = Vector3.From(N.Vector3.Transform(value.ToNumerics(), inverse));
                else localPos = value - parentTransform.position;
            }
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
            set => localRot = parentTransform == null ? value : new Quaternion(N.Quaternion.Inverse(parentTransform.rotation.q) * value.q);
        }

        /// <summary>The lengths of the world axes, so a turned child under a stretched parent reads as Unity's does.</summary>
        public Vector3 lossyScale
        {
            get
            {
                var m = World;
                return new Vector3(new N.Vector3(m.M11, m.M12, m.M13).Length(), new N.Vector3(m.M21, m.M22, m.M23).Length(), new N.Vector3(m.M31, m.M32, m.M33).Length());
            }
        }

        public Transform parent { get => parentTransform; set => SetParent(value); }

        /// <summary>Keeps the world position, rotation and scale.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position, worldScale = lossyScale;
            Quaternion worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
            if (newParent != null)
            {
                Vector3 s = newParent.lossyScale;
                localScl = new Vector3(s.x == 0 ? worldScale.x : worldScale.x / s.x, s.y == 0 ? worldScale.y : worldScale.y / s.y, s.z == 0 ? worldScale.z : worldScale.z / s.z);
            }
            else localScl = worldScale;
        }

        /// <summary>A direct child by name, inactive ones too.</summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);

        /// <summary>
        /// FindChild goes through Find, which in this stub matches only a direct child's name,
        /// unlike Unity, where Find also follows a path of names joined by '/'.
        /// </summary>
        [Obsolete("FindChild has been deprecated. Use Transform.Find instead")]
        public Transform FindChild(string n) => Find(n);

        public void DetachChildren()
        {
            foreach (var child in children.ToList()) child.SetParent(null);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRot = localRot * Quaternion.Euler(xAngle, yAngle, zAngle);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>
        /// In this stub, anchoredPosition is just the x and y of localPosition, unlike Unity, where
        /// it is measured from the anchor reference point and depends on the anchors and pivot.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
