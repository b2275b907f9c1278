// Stands in for the Unity engine's maths: left-handed, y up, z forward, angles in degrees.
using System;
using System.Globalization;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        internal Vector3(Numerics.Vector3 v) : this(v.X, v.Y, v.Z) { }
        internal Numerics.Vector3 N => new(x, y, z);

        public static Vector3 up => new(0, 1, 0);
        public static Vector3 down => new(0, -1, 0);
        public static Vector3 left => new(-1, 0, 0);
        public static Vector3 right => new(1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.N + b.N);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.N - b.N);
        public static Vector3 operator *(Vector3 a, float d) => new(a.N * d);

        public static float Distance(Vector3 a, Vector3 b) => Numerics.Vector3.Distance(a.N, b.N);

        /// <summary>Moves current toward target by at most maxDistanceDelta, landing on the target once within it.</summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var gap = target.N - current.N;
            float length = gap.Length();
            return length <= maxDistanceDelta || length == 0 ? target : new(current.N + gap * (maxDistanceDelta / length));
        }

        /// <summary>
        /// Turns current toward target by at most maxRadiansDelta, and moves its length toward the
        /// target's by at most maxMagnitudeDelta.
        /// </summary>
        public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
        {
            float from = current.N.Length(), to = target.N.Length();
            if (from == 0 || to == 0) return MoveTowards(current, target, maxMagnitudeDelta);
            Numerics.Vector3 start = current.N / from, direction = target.N / to;
            float angle = MathF.Acos(Math.Clamp(Numerics.Vector3.Dot(start, direction), -1, 1));
            if (angle > maxRadiansDelta)
            {
                var axis = Numerics.Vector3.Cross(start, direction);
                direction = axis == Numerics.Vector3.Zero ? start
                    : Numerics.Vector3.Transform(start, Numerics.Quaternion.CreateFromAxisAngle(Numerics.Vector3.Normalize(axis), maxRadiansDelta));
            }
            float length = from + Math.Clamp(to - from, -maxMagnitudeDelta, maxMagnitudeDelta);
            return new(direction * length);
        }

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        Numerics.Quaternion q;

        Quaternion(Numerics.Quaternion q) { this.q = q; }

        public static Quaternion identity => new(Numerics.Quaternion.Identity);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.q * b.q);
        public static Vector3 operator *(Quaternion r, Vector3 v) => new(Numerics.Vector3.Transform(v.N, r.q));

        /// <summary>Turns about z, then x, then y, by the given degrees.</summary>
        internal static Quaternion Euler(Vector3 e) =>
            new(Numerics.Quaternion.CreateFromYawPitchRoll(e.y * Mathf.Deg2Rad, e.x * Mathf.Deg2Rad, e.z * Mathf.Deg2Rad));

        /// <summary>Faces forward with world up kept up; identity for a zero vector.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            if (forward.N == Numerics.Vector3.Zero) return identity;
            float flat = MathF.Sqrt(forward.x * forward.x + forward.z * forward.z);
            return Euler(new Vector3(MathF.Atan2(-forward.y, flat), MathF.Atan2(forward.x, forward.z), 0) * (1 / Mathf.Deg2Rad));
        }

        /// <summary>The z, x, y turns in degrees, each in [0, 360).</summary>
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 forward = this * new Vector3(0, 0, 1), right = this * Vector3.right, up = this * Vector3.up;
                var radians = new Vector3(MathF.Asin(Math.Clamp(-forward.y, -1, 1)), MathF.Atan2(forward.x, forward.z), MathF.Atan2(right.y, up.y));
                // Looking straight up or down, y and z turn about the same axis: all of it goes to y.
                if (MathF.Abs(forward.y) > 0.9999f) radians = new Vector3(radians.x, MathF.Atan2(-right.z, right.x), 0);
                return new Vector3(Degrees(radians.x), Degrees(radians.y), Degrees(radians.z));
            }
            set => q = Euler(value).q;
        }

        static float Degrees(float radians) => (radians / Mathf.Deg2Rad % 360 + 360) % 360;
    }

    public static class Mathf
    {
        internal const float Deg2Rad = MathF.PI / 180;

        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new();

        /// <summary>A random point inside the sphere of radius 1.</summary>
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    var p = new Vector3((float)random.NextDouble() * 2 - 1, (float)random.NextDouble() * 2 - 1, (float)random.NextDouble() * 2 - 1);
                    if (p.N.LengthSquared() <= 1) return p;
                }
            }
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color red => new(1, 0, 0, 1);
        public static Color white => new(1, 1, 1, 1);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a);
    }
}
