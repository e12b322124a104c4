// Stand-in for UnityEngine.Transform and RectTransform: hierarchy, local/world position, rotation and scale
// (plain math, no renderer).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parent_;
        Vector3 lp = new Vector3(0, 0, 0), ls = new Vector3(1, 1, 1);
        Quaternion lr = new Quaternion(0, 0, 0, 1);

        public Transform parent { get { return parent_; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == this) return;
            Vector3 wp = position, wsc = lossyScale; Quaternion wr = rotation;
            SetParentSilently(p);
            if (worldPositionStays) { position = wp; rotation = wr; var s = parent_ == null ? new Vector3(1, 1, 1) : parent_.lossyScale; ls = new Vector3(Div(wsc.x, s.x), Div(wsc.y, s.y), Div(wsc.z, s.z)); }
            EngineLoop.Refresh(gameObject);
        }
        internal void SetParentSilently(Transform p)
        {
            parent_?.children.Remove(this);
            parent_ = p;
            p?.children.Add(this);
        }
        internal void CopyLocal(Transform s) { lp = s.lp; lr = s.lr; ls = s.ls; }
        static float Div(float a, float b) { return b == 0 ? a : a / b; }

        public Transform root { get { var t = this; while (t.parent_ != null) t = t.parent_; return t; } }
        public int childCount { get { return children.Count; } }
        /// <summary>
        /// Enumerates a copy of the child list, so reparenting inside a loop leaves the loop
        /// unchanged; Unity's enumerator reads the live children by index.
        /// </summary>
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/')) { t = t.children.FirstOrDefault(c => c.name == part); if (t == null) return null; }
            return t;
        }
        public Transform FindChild(string n) { return Find(n); }
        /// <summary>
        /// A transform with no parent always gives 0 here, while Unity gives its place among the
        /// scene's root objects.
        /// </summary>
        public int GetSiblingIndex() { return parent_ == null ? 0 : parent_.children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            // Without a parent nothing is reordered here, while Unity reorders the scene's root
            // objects.
            if (parent_ == null) return;
            var l = parent_.children; l.Remove(this); l.Insert(Math.Max(0, Math.Min(index, l.Count)), this);
        }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 localEulerAngles { get { return Q.ToEuler(lr); } set { lr = Q.Euler(value); } }
        public Vector3 position
        {
            get { return parent_ == null ? lp : parent_.TransformPoint(lp); }
            set { lp = parent_ == null ? value : parent_.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parent_ == null ? lr : Q.Mul(parent_.rotation, lr); }
            set { lr = parent_ == null ? value : Q.Mul(Quaternion.Inverse(parent_.rotation), value); }
        }
        public Vector3 eulerAngles { get { return Q.ToEuler(rotation); } set { rotation = Q.Euler(value); } }
        public Vector3 lossyScale { get { var p = parent_ == null ? new Vector3(1, 1, 1) : parent_.lossyScale; return new Vector3(p.x * ls.x, p.y * ls.y, p.z * ls.z); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            var r = Q.Rot(lr, new Vector3(p.x * ls.x, p.y * ls.y, p.z * ls.z));
            var l = new Vector3(lp.x + r.x, lp.y + r.y, lp.z + r.z);
            return parent_ == null ? l : parent_.TransformPoint(l);
        }
        public Vector3 InverseTransformPoint(Vector3 w)
        {
            var p = parent_ == null ? w : parent_.InverseTransformPoint(w);
            var r = Q.Rot(Quaternion.Inverse(lr), new Vector3(p.x - lp.x, p.y - lp.y, p.z - lp.z));
            return new Vector3(Div(r.x, ls.x), Div(r.y, ls.y), Div(r.z, ls.z));
        }
        public Vector3 TransformDirection(Vector3 d) { return Q.Rot(rotation, d); }

        public void Translate(Vector3 t) { var d = TransformDirection(t); var p = position; position = new Vector3(p.x + d.x, p.y + d.y, p.z + d.z); }
        public void Rotate(Vector3 eulers) { lr = Q.Mul(lr, Q.Euler(eulers)); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Q.AngleAxis(angle, axis);
            var p = position;
            var d = Q.Rot(q, new Vector3(p.x - point.x, p.y - point.y, p.z - point.z));
            position = new Vector3(point.x + d.x, point.y + d.y, point.z + d.z);
            rotation = Q.Mul(q, rotation);
        }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, new Vector3(0, 1, 0)); }
        public void LookAt(Vector3 w, Vector3 up)
        {
            var p = position;
            var f = new Vector3(w.x - p.x, w.y - p.y, w.z - p.z);
            if (f.x != 0 || f.y != 0 || f.z != 0) rotation = Q.LookRotation(f, up);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { var p = localPosition; return new Vector2(p.x, p.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        // Every rect is 100 x 100 around a centred pivot (nothing sets a size, pivot or anchors).
        public Rect rect { get { return new Rect(-50, -50, 100, 100); } }
    }

    // Quaternion/Euler math on the plain fields (Unity's ZXY Euler order), kept here so the Transform does not depend
    // on which operators the math stand-ins carry.
    static class Q
    {
        const float D = (float)(Math.PI / 180.0);
        public static Quaternion Mul(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
        public static Vector3 Rot(Quaternion q, Vector3 v) => q * v;
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            var len = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            if (len == 0) return new Quaternion(0, 0, 0, 1);
            float h = angle * D / 2, s = (float)Math.Sin(h) / len;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
        }
        public static Quaternion Euler(Vector3 e)
        {
            return Mul(Mul(AngleAxis(e.y, new Vector3(0, 1, 0)), AngleAxis(e.x, new Vector3(1, 0, 0))), AngleAxis(e.z, new Vector3(0, 0, 1)));
        }
        public static Vector3 ToEuler(Quaternion q)
        {
            double sx = Math.Max(-1, Math.Min(1, 2 * (q.w * q.x - q.y * q.z)));
            double x = Math.Asin(sx), y = Math.Atan2(2 * (q.w * q.y + q.x * q.z), 1 - 2 * (q.x * q.x + q.y * q.y));
            double z = Math.Atan2(2 * (q.w * q.z + q.x * q.y), 1 - 2 * (q.x * q.x + q.z * q.z));
            return new Vector3(N(x), N(y), N(z));
        }
        static float N(double r) { var d = (float)(r / D) % 360f; if (d < 0) d += 360f; return Math.Abs(d - 360f) < 1e-4f ? 0 : d; }
        public static Quaternion LookRotation(Vector3 f, Vector3 up)
        {
            Vector3 F = Norm(f), R = Norm(Vector3.Cross(up, F)), U = Vector3.Cross(F, R);
            float m00 = R.x, m01 = U.x, m02 = F.x, m10 = R.y, m11 = U.y, m12 = F.y, m20 = R.z, m21 = U.z, m22 = F.z, tr = m00 + m11 + m22;
            if (tr > 0) { var s = (float)Math.Sqrt(tr + 1) * 2; return new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, s / 4); }
            if (m00 > m11 && m00 > m22) { var s = (float)Math.Sqrt(1 + m00 - m11 - m22) * 2; return new Quaternion(s / 4, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s); }
            if (m11 > m22) { var s = (float)Math.Sqrt(1 + m11 - m00 - m22) * 2; return new Quaternion((m01 + m10) / s, s / 4, (m12 + m21) / s, (m02 - m20) / s); }
            var t = (float)Math.Sqrt(1 + m22 - m00 - m11) * 2; return new Quaternion((m02 + m20) / t, (m12 + m21) / t, t / 4, (m10 - m01) / t);
        }
        static Vector3 Norm(Vector3 v) { var l = (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z); return l == 0 ? new Vector3(0, 0, 1) : new Vector3(v.x / l, v.y / l, v.z / l); }
    }
}
