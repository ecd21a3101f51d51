// Stand-in for Unity's Transform and RectTransform: the hierarchy, Find, and positions. World
// positions add the parent's position and scale its local offsets (rotation is kept, not applied).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> Children = new List<Transform>();
        Transform parentT;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public Transform root { get { var t = this; while (t.parent != null) t = t.parent; return t; } }
        public int childCount { get { return Children.Count; } }

        public Vector3 lossyScale
        {
            get { var s = localScale; return parent == null ? s : Vector3.Scale(parent.lossyScale, s); }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
            set { localPosition = parent == null ? value : Vector3.Unscale(value - parent.position, parent.lossyScale); }
        }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            var world = position;
            if (parentT != null) parentT.Children.Remove(this);
            parentT = p;
            if (p != null) p.Children.Add(this);
            if (worldPositionStays) position = world;
        }

        public void SetSiblingIndex(int index)
        {
            // A root transform keeps its place here; Unity reorders it among the scene's root
            // objects.
            if (parent == null) return;
            parent.Children.Remove(this);
            parent.Children.Insert(System.Math.Min(index, parent.Children.Count), this);
        }

        /// <summary>
        /// Adds straight to localPosition, so parent scale applies and rotation does not; Unity
        /// moves along the object's rotated axes, unaffected by scale.
        /// </summary>
        public void Translate(Vector3 v) { localPosition = localPosition + v; }

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.Children.FirstOrDefault(c => c.name == part && !c.IsDestroyed);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }

        public IEnumerator GetEnumerator() { return Children.ToList().GetEnumerator(); }

        public new T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>(false).FirstOrDefault();
        }

        public new T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, List<T> list, bool includeInactive)
        {
            if (t.IsDestroyed || (!includeInactive && !t.gameObject.activeSelf)) return;
            list.AddRange(t.gameObject.components.OfType<T>());
            foreach (var c in t.Children.ToList()) Collect(c, list, includeInactive);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
    }
}
