// Stands in for UnityEngine.Transform and RectTransform: parent/children and a translate-only position model.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [SerializeField] private Vector3 m_LocalPosition;
        [SerializeField] private Vector3 m_LocalScale = Vector3.one;
        [SerializeField] private Vector3 m_LocalEulerAngles;
        [SerializeField] private Vector3 m_Forward = Vector3.forward;
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 position
        {
            // Only the parent's position is added here; Unity also applies the parent's rotation
            // and scale.
            get { return m_Parent is null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
            set { m_LocalPosition = m_Parent is null ? value : value - m_Parent.position; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalEulerAngles; }
            set { m_LocalEulerAngles = value; }
        }

        public Vector3 forward
        {
            // Stored on its own and unaffected by localEulerAngles, whereas Unity derives forward
            // from rotation.
            get { return m_Forward; }
            set { m_Forward = value; }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_Children[index];
        }

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.m_Children.Find(c => c.m_GameObject.m_Name == part);
                if (t is null)
                {
                    return null;
                }
            }
            return t;
        }

        public void SetParent(Transform p)
        {
            var world = position;
            if (m_Parent is null)
            {
                PlayerLoop.RemoveRoot(m_GameObject);
            }
            else
            {
                m_Parent.m_Children.Remove(this);
            }
            m_Parent = p;
            if (p is null)
            {
                PlayerLoop.AddRoot(m_GameObject);
            }
            else
            {
                p.m_Children.Add(this);
            }
            position = world;
            m_GameObject.AwakeTree();
        }

        public void DetachChildren()
        {
            foreach (var child in m_Children.ToArray())
            {
                child.SetParent(null);
            }
        }
    }

    public class RectTransform : Transform
    {
        [SerializeField] private Vector2 m_SizeDelta;

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        public Vector2 anchoredPosition
        {
            // This is simply localPosition's x and y; Unity measures it from the anchors and
            // pivot.
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
