// Stand-in for Unity's Transform and RectTransform: hierarchy, Find by path, positions, rotation, scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTr;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPos = Vector3.zero;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 localScl = Vector3.one;

        public Transform parent { get => parentTr; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parentTr != null) t = t.parentTr; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() { for (int i = 0; i < children.Count; i++) yield return children[i]; }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentTr) || p != null && p.IsChildOf(this)) return;
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            bool wasActive = go.activeInHierarchy;
            parentTr?.children.Remove(this);
            parentTr = p;
            p?.children.Add(this);
            if (p != null) go.dontDestroy = false;
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                localScl = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            if (wasActive != go.activeInHierarchy) Engine.ActiveChanged(go, !wasActive);
        }
        static float Div(float a, float b) => b == 0 ? a : a / b;

        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentTr) if (t == p) return true; return false; }
        /// <summary>
        /// A root always gives 0 in this stub, unlike Unity, which gives its place among the
        /// scene's root objects.
        /// </summary>
        public int GetSiblingIndex() => parentTr == null ? 0 : parentTr.children.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            // A root is left where it is in this stub, unlike Unity, which reorders it among the
            // scene's root objects.
            if (parentTr == null) return;
            parentTr.children.Remove(this);
            parentTr.children.Insert(Math.Max(0, Math.Min(index, parentTr.children.Count)), this);
        }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void DetachChildren() { foreach (var c in children.ToArray()) c.SetParent(null); }

        /// <summary>Child by path. Stand-in rule: a missing path is created (each missing part a new child).</summary>
        public Transform Find(string path)
        {
            var found = FindExisting(path);
            if (found != null) return found;
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in t.children) if (c.name == part) { next = c; break; }
                t = next ?? Engine.NewChild(t.gameObject, part).transform;
            }
            return t;
        }
        public Transform FindChild(string path) => Find(path);
        internal Transform FindExisting(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in t.children) if (c.name == part && !c.destroyed) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentTr == null ? localScl : Vector3.Scale(parentTr.lossyScale, localScl);
        public Quaternion rotation
        {
            get => parentTr == null ? localRot : parentTr.rotation * localRot;
            set
            {
                if (parentTr == null) { localRot = value; return; }
                var pr = parentTr.rotation;
                localRot = new Quaternion(-pr.x, -pr.y, -pr.z, pr.w) * value;
            }
        }
        public Vector3 position
        {
            get => parentTr == null ? localPos : parentTr.rotation * Vector3.Scale(parentTr.lossyScale, localPos) + parentTr.position;
            set
            {
                if (parentTr == null) { localPos = value; return; }
                var pr = parentTr.rotation;
                Vector3 d = new Quaternion(-pr.x, -pr.y, -pr.z, pr.w) * (value - parentTr.position);
                Vector3 s = parentTr.lossyScale;
                localPos = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
            }
        }
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;
        public void Translate(Vector3 v) => position += rotation * v;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Rotate(Vector3 euler) => localRot = localRot * Quaternion.Euler(euler);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
    }

    /// <summary>Every GameObject here carries a RectTransform (so UI code finds one); anchoredPosition is localPosition's x,y.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPos.x, localPos.y);
            set => localPos = new Vector3(value.x, value.y, localPos.z);
        }
        public Rect rect => new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            // The size is written straight into sizeDelta, ignoring the anchors and the parent's
            // size. In Unity, size and sizeDelta are equal only when both anchors on that axis are
            // the same.
            if (axis == Axis.Horizontal) sizeDelta = new Vector2(size, sizeDelta.y); else sizeDelta = new Vector2(sizeDelta.x, size);
        }
        public enum Axis { Horizontal, Vertical }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Vector2 size => new Vector2(width, height);
        public Vector2 center => new Vector2(x + width / 2, y + height / 2);
        public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
    }
}
