// Stand-in for Unity's math types, handed on to System.Numerics: Vector3, Quaternion (Unity's
// degrees and Z-X-Y Euler order), Matrix4x4, Mathf, Color, Color32 and Rect.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
    public struct Vector3 : IEquatable<Vector3>
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        internal Vector3(Num.Vector3 v) : this(v.X, v.Y, v.Z)
        {
        }

        internal Num.Vector3 V
        {
            get { return new Num.Vector3(x, y, z); }
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public float magnitude
        {
            get { return V.Length(); }
        }

        public Vector3 normalized
        {
            get
            {
                float m = magnitude;
                return m > 1e-5f ? this / m : zero;
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.V + b.V); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.V - b.V); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.V); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.V * d); }
        public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.V * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.V / d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).V.LengthSquared() < 1e-10f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

        public bool Equals(Vector3 other) { return x == other.x && y == other.y && z == other.z; }
        public override bool Equals(object other) { return other is Vector3 v && Equals(v); }
        public override int GetHashCode() { return HashCode.Combine(x, y, z); }
        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }

        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.V * b.V); }

        public static float Distance(Vector3 a, Vector3 b) { return Num.Vector3.Distance(a.V, b.V); }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 to = target - current;
            float distance = to.magnitude;
            if (distance <= maxDistanceDelta || distance == 0f) return target;
            return current + to / distance * maxDistanceDelta;
        }

        /// <summary>Turns the direction by the angle and blends the length, as Unity does.</summary>
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            float ma = a.magnitude, mb = b.magnitude;
            if (ma < 1e-5f || mb < 1e-5f) return a + (b - a) * t;
            Num.Vector3 da = a.V / ma, db = b.V / mb;
            float dot = Math.Clamp(Num.Vector3.Dot(da, db), -1f, 1f);
            float angle = MathF.Acos(dot) * t;
            Num.Vector3 ortho = db - da * dot;
            if (ortho.LengthSquared() < 1e-10f)
            {
                ortho = MathF.Abs(da.X) < 0.9f ? Num.Vector3.Cross(da, Num.Vector3.UnitX) : Num.Vector3.Cross(da, Num.Vector3.UnitY);
                if (dot > 0) angle = 0;
            }
            ortho = Num.Vector3.Normalize(ortho);
            Num.Vector3 dir = da * MathF.Cos(angle) + ortho * MathF.Sin(angle);
            return new Vector3(dir * (ma + (mb - ma) * t));
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        internal Quaternion(Num.Quaternion q) : this(q.X, q.Y, q.Z, q.W)
        {
        }

        internal Num.Quaternion Q
        {
            get { return new Num.Quaternion(x, y, z, w); }
        }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        const float Rad = MathF.PI / 180f;

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 n = axis.normalized;
            if (n == Vector3.zero) return identity;
            return new Quaternion(System.Numerics.Quaternion.CreateFromAxisAngle(n.V, angle * Rad));
        }

        /// <summary>Z first, then X, then Y, in degrees.</summary>
        public static Quaternion Euler(float ex, float ey, float ez)
        {
            return AngleAxis(ey, Vector3.up) * AngleAxis(ex, Vector3.right) * AngleAxis(ez, Vector3.forward);
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward, u = this * Vector3.up, r = this * Vector3.right;
                float ex = MathF.Asin(Math.Clamp(-f.y, -1f, 1f));
                float ey, ez;
                if (MathF.Abs(f.y) < 0.9999f)
                {
                    ey = MathF.Atan2(f.x, f.z);
                    ez = MathF.Atan2(r.y, u.y);
                }
                else
                {
                    ey = MathF.Atan2(-r.z, r.x);
                    ez = 0f;
                }
                return new Vector3(Wrap(ex / Rad), Wrap(ey / Rad), Wrap(ez / Rad));
            }
        }

        static float Wrap(float degrees)
        {
            degrees %= 360f;
            return degrees < 0 ? degrees + 360f : degrees;
        }

        public static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(System.Numerics.Quaternion.Inverse(q.Q));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(System.Numerics.Quaternion.Concatenate(b.Q, a.Q));
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            return new Vector3(System.Numerics.Vector3.Transform(v.V, q.Q));
        }
    }

    public struct Matrix4x4
    {
        Num.Matrix4x4 m;

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            return new Matrix4x4 { m = System.Numerics.Matrix4x4.CreateScale(s.V) * System.Numerics.Matrix4x4.CreateFromQuaternion(q.Q) * System.Numerics.Matrix4x4.CreateTranslation(pos.V) };
        }

        public Vector3 MultiplyPoint3x4(Vector3 point)
        {
            return new Vector3(System.Numerics.Vector3.Transform(point.V, m));
        }
    }

    public static class Mathf
    {
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static float Clamp01(float value) { return value < 0f ? 0f : value > 1f ? 1f : value; }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color white { get { return new Color(1, 1, 1); } }

        /// <summary>
        /// Compares exactly; Unity's Color equality goes through Vector4 and tolerates a tiny
        /// difference.
        /// </summary>
        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object other) { return other is Color c && this == c; }
        public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
        public override string ToString() { return $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})"; }
    }

    public struct Color32
    {
        public byte r, g, b, a;
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}
