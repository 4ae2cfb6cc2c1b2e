// A stand-in for the Unity engine, written for this project: positions, rotations and the math
// types that the game's scripts use.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public class Transform : Component
    {
        Vector3 local;
        N.Quaternion rotation = N.Quaternion.Identity;
        Transform parentTransform;
        public Vector3 localScale = Vector3.one;

        N.Quaternion worldRotation => parentTransform == null ? rotation : parentTransform.worldRotation * rotation;

        public Vector3 localPosition { get => local; set => local = value; }

        public Vector3 position
        {
            // Positions here ignore the parent's scale: a child is placed by the parent's position
            // and rotation only. Unity also multiplies the local position by the parent's scale.
            get => parentTransform == null ? local : parentTransform.position + Turn(parentTransform.worldRotation, local);
            set => local = parentTransform == null ? value : Turn(N.Quaternion.Inverse(parentTransform.worldRotation), value - parentTransform.position);
        }

        /// <summary>Set as Unity sets it: the child keeps where it stands in the world.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 at = position;
                N.Quaternion turned = worldRotation;
                parentTransform = value;
                position = at;
                rotation = value == null ? turned : N.Quaternion.Inverse(value.worldRotation) * turned;
            }
        }

        public Vector3 forward => Turn(worldRotation, Vector3.forward);
        public Vector3 right => Turn(worldRotation, Vector3.right);

        /// <summary>Unity's order: z, then x, then y, in degrees from 0 to 360.</summary>
        public Vector3 localEulerAngles
        {
            get
            {
                Vector3 f = Turn(rotation, Vector3.forward), r = Turn(rotation, Vector3.right), u = Turn(rotation, Vector3.up);
                return new Vector3(Degrees(MathF.Asin(Math.Clamp(-f.y, -1, 1))), Degrees(MathF.Atan2(f.x, f.z)), Degrees(MathF.Atan2(r.y, u.y)));
            }
            set => rotation = Euler(value);
        }

        public void Rotate(Vector3 eulers) => rotation *= Euler(eulers);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            var look = N.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(d.x, d.z), -MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)), 0);
            rotation = parentTransform == null ? look : N.Quaternion.Inverse(parentTransform.worldRotation) * look;
        }

        internal void CopyFrom(Transform original)
        {
            local = original.position;
            rotation = original.worldRotation;
            localScale = original.localScale;
        }

        /// <summary>The object's unit cube after its scale and rotation, as an axis-aligned box.</summary>
        internal Bounds Box()
        {
            Vector3 r = Abs(right) * localScale.x, u = Abs(Turn(worldRotation, Vector3.up)) * localScale.y, f = Abs(forward) * localScale.z;
            return new Bounds(position, r + u + f);
        }

        static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
        static float Degrees(float radians) => (radians * 180 / MathF.PI % 360 + 360) % 360;
        static N.Quaternion Euler(Vector3 e) => N.Quaternion.CreateFromYawPitchRoll(e.y * MathF.PI / 180, e.x * MathF.PI / 180, e.z * MathF.PI / 180);

        static Vector3 Turn(N.Quaternion q, Vector3 v)
        {
            N.Vector3 t = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), q);
            return new Vector3(t.X, t.Y, t.Z);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);

        /// <summary>
        /// Any index other than 0 or 1 gives z in this stub, whereas Unity throws for an index
        /// outside 0 to 2.
        /// </summary>
        public float this[int index] => index == 0 ? x : index == 1 ? y : z;
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// Only an exact zero magnitude gives zero here, whereas Unity also returns zero for very
        /// small vectors.
        /// </summary>
        public Vector3 normalized => magnitude > 0 ? this / magnitude : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            return d.magnitude <= maxDistanceDelta ? target : current + d / d.magnitude * maxDistanceDelta;
        }

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 extents => size * 0.5f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;

        /// <summary>The surface counts as inside.</summary>
        public bool Contains(Vector3 point) =>
            point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y && point.z >= min.z && point.z <= max.z;

        public bool Intersects(Bounds other) =>
            min.x <= other.max.x && max.x >= other.min.x && min.y <= other.max.y && max.y >= other.min.y && min.z <= other.max.z && max.z >= other.min.z;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        /// <summary>
        /// Colours compare exactly here, while Unity's == allows a tiny difference.
        /// </summary>
        public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
        public static bool operator !=(Color x, Color y) => !(x == y);
        public override bool Equals(object other) => other is Color c && this == c;
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);
    }

    public static class Mathf
    {
        /// <summary>
        /// Math.Clamp throws when min is greater than max, where Unity's Mathf.Clamp does not.
        /// </summary>
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Min(float a, float b) => Math.Min(a, b);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>The upper bound is left out.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// The upper bound is never returned here, since NextDouble stays below 1, whereas Unity's
        /// float Range can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                while (v.magnitude > 1);
                return v;
            }
        }
    }
}
