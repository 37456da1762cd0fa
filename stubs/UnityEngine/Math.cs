// Stand-in for the Unity engine, which can't be had here: vectors, rotations, colours, rects and
// the math helpers that the scripts call.
using System;

namespace UnityEngine {
    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

        public static Vector2 operator -(Vector2 a, Vector2 b) {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static Vector2 operator *(Vector2 a, float d) {
            return new Vector2(a.x * d, a.y * d);
        }

        public static implicit operator Vector3(Vector2 v) {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v) {
            return new Vector2(v.x, v.y);
        }

        public override string ToString() {
            return string.Format("({0:F2}, {1:F2})", x, y);
        }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
        public Vector3 normalized { get { return magnitude > 1e-5f ? this * (1 / magnitude) : zero; } }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d) {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static float Dot(Vector3 a, Vector3 b) {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
            t = Math.Clamp(t, 0, 1);
            return a + (b - a) * t;
        }

        public override string ToString() {
            return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    /// <summary>
    /// Holds its rotation as Euler angles in degrees, each in [0, 360).
    /// </summary>
    public struct Quaternion {
        /// <summary>
        /// Unlike Unity's Quaternion, which keeps x, y, z and w, this stub keeps the Euler angles
        /// themselves, so eulerAngles gives back exactly what Euler was given, wrapped into [0,
        /// 360), where Unity may report a different but equivalent triple.
        /// </summary>
        Vector3 angles;

        public Vector3 eulerAngles { get { return angles; } }

        public static Quaternion Euler(Vector3 euler) {
            return new Quaternion { angles = new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z)) };
        }

        static float Wrap(float degrees) {
            return (degrees % 360 + 360) % 360;
        }

        /// <summary>
        /// Turns the point about z, then x, then y, as Unity applies Euler angles.
        /// </summary>
        public static Vector3 operator *(Quaternion rotation, Vector3 point) {
            double x = rotation.angles.x * Math.PI / 180, y = rotation.angles.y * Math.PI / 180, z = rotation.angles.z * Math.PI / 180;
            double px = point.x * Math.Cos(z) - point.y * Math.Sin(z), py = point.x * Math.Sin(z) + point.y * Math.Cos(z), pz = point.z;
            double qy = py * Math.Cos(x) - pz * Math.Sin(x), qz = py * Math.Sin(x) + pz * Math.Cos(x);
            return new Vector3((float)(px * Math.Cos(y) + qz * Math.Sin(y)), (float)qy, (float)(qz * Math.Cos(y) - px * Math.Sin(y)));
        }
    }

    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector2 point) {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }
    }

    public static class Mathf {
        public static float Floor(float f) {
            return (float)Math.Floor(f);
        }

        public static float Ceil(float f) {
            return (float)Math.Ceiling(f);
        }
    }

    public static class Random {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) {
            generator = new System.Random(seed);
        }

        /// <summary>
        /// The upper bound is left out.
        /// </summary>
        public static int Range(int min, int max) {
            return generator.Next(min, max);
        }
    }
}
