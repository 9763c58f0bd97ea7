// Stand-in for Unity's Transform (not the engine): position and scale through the parents; rotation is kept, not applied.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Position, rotation and scale of a GameObject, and its place in the hierarchy.
    /// </summary>
    public class Transform : Component
    {
        /// <summary>
        /// rotation below returns this local rotation as is, not combined with the parents'
        /// rotations as Unity's world rotation is.
        /// </summary>
        private Vector3 m_LocalPosition;
        private Quaternion m_LocalRotation = Quaternion.identity;
        private Vector3 m_LocalEulerAngles;
        private Vector3 m_LocalScale = Vector3.one;
        [NonSerialized] private Transform m_Parent;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get => m_LocalPosition;
            set => m_LocalPosition = value;
        }

        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.position + Multiply(m_Parent.lossyScale, m_LocalPosition);
            set => m_LocalPosition = m_Parent == null ? value : Divide(value - m_Parent.position, m_Parent.lossyScale);
        }

        public Vector3 localScale
        {
            get => m_LocalScale;
            set => m_LocalScale = value;
        }

        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Multiply(m_Parent.lossyScale, m_LocalScale);

        public Quaternion rotation
        {
            get => m_LocalRotation;
            set => m_LocalRotation = value;
        }

        /// <summary>
        /// Kept apart from m_LocalRotation, so setting one leaves the other unchanged, unlike
        /// Unity, where both describe the same local rotation.
        /// </summary>
        public Vector3 localEulerAngles
        {
            get => m_LocalEulerAngles;
            set => m_LocalEulerAngles = value;
        }

        public Transform parent
        {
            get => m_Parent;
            set => SetParent(value, true);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetAsLastSibling()
        {
            if (m_Parent != null)
            {
                m_Parent.children.Remove(this);
                m_Parent.children.Add(this);
            }
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == m_Parent)
            {
                return;
            }
            Vector3 world = position;
            SceneData scene = gameObject.Root.sceneData;
            if (m_Parent == null)
            {
                gameObject.MoveToScene(null);
            }
            else
            {
                m_Parent.children.Remove(this);
            }
            m_Parent = parent;
            if (parent == null)
            {
                gameObject.MoveToScene(scene);
            }
            else
            {
                parent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
        }

        private static Vector3 Multiply(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        private static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }
    }
}
