// Stand-in for the Unity engine, which can't be had here: terrain, bodies, sphere colliders, ray
// and capsule casts, and a navigation agent. There is no physics engine and no navmesh.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Terrain : Behaviour {
        public static Terrain activeTerrain;

        /// <summary>
        /// The host's height grid in world units, rows along z and columns along x, spread evenly
        /// over size.x by size.z from the terrain's position.
        /// </summary>
        public float[,] heights;
        public Vector3 size;

        void Awake() {
            activeTerrain = this;
        }

        public float SampleHeight(Vector3 worldPosition) {
            int rows = heights.GetLength(0) - 1, columns = heights.GetLength(1) - 1;
            float u = Math.Clamp((worldPosition.x - transform.position.x) / size.x, 0, 1) * columns;
            float v = Math.Clamp((worldPosition.z - transform.position.z) / size.z, 0, 1) * rows;
            int i = Math.Min((int)u, columns - 1), j = Math.Min((int)v, rows - 1);
            float near = heights[j, i] + (heights[j, i + 1] - heights[j, i]) * (u - i);
            float far = heights[j + 1, i] + (heights[j + 1, i + 1] - heights[j + 1, i]) * (u - i);
            return near + (far - near) * (v - j);
        }
    }

    public class Rigidbody : Component {
        public Vector3 velocity;
    }

    public class Collider : Component {
    }

    public class SphereCollider : Collider {
        public float radius = 0.5f;
    }

    public struct RaycastHit {
        public Collider collider;
        public float distance;
    }

    /// <summary>
    /// Casts against the sphere colliders of the active objects. A cast does not report a collider
    /// that it starts inside.
    /// </summary>
    public static class Physics {
        static IEnumerable<SphereCollider> Spheres() {
            return Host.objects.Where(obj => obj.activeInHierarchy).SelectMany(obj => obj.components.OfType<SphereCollider>()).ToArray();
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) {
            List<RaycastHit> hits = new List<RaycastHit>();
            direction = direction.normalized;
            foreach (SphereCollider sphere in Spheres()) {
                Vector3 toCenter = sphere.transform.position - origin;
                float along = Vector3.Dot(toCenter, direction);
                float inside = sphere.radius * sphere.radius - Vector3.Dot(toCenter, toCenter);
                float chord = inside + along * along;
                if (inside < 0 && chord >= 0) {
                    float distance = along - (float)Math.Sqrt(chord);
                    if (distance >= 0 && distance <= maxDistance) {
                        hits.Add(new RaycastHit { collider = sphere, distance = distance });
                    }
                }
            }
            return hits.ToArray();
        }

        /// <summary>
        /// Sweeps the capsule from point1 to point2 along direction with no end, and reports the
        /// nearest collider that it touches.
        /// </summary>
        public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo) {
            hitInfo = new RaycastHit();
            direction = direction.normalized;
            foreach (SphereCollider sphere in Spheres()) {
                float reach = radius + sphere.radius;
                Vector3 center = sphere.transform.position;
                // The gap between the collider and the capsule's axis moved by t: convex in t.
                Func<float, float> gap = t => DistanceToSegment(center - direction * t, point1, point2);
                if (gap(0) <= reach) {
                    continue;
                }
                float low = 0, high = 2 * (center - point1).magnitude + (point2 - point1).magnitude;
                for (int i = 0; i < 100; i++) {
                    float a = low + (high - low) / 3, b = high - (high - low) / 3;
                    if (gap(a) < gap(b)) {
                        high = b;
                    } else {
                        low = a;
                    }
                }
                if (gap(low) > reach) {
                    continue;
                }
                float before = 0, touch = low;
                for (int i = 0; i < 60; i++) {
                    float mid = (before + touch) / 2;
                    if (gap(mid) <= reach) {
                        touch = mid;
                    } else {
                        before = mid;
                    }
                }
                if (!hitInfo.collider || touch < hitInfo.distance) {
                    hitInfo = new RaycastHit { collider = sphere, distance = touch };
                }
            }
            return hitInfo.collider;
        }

        static float DistanceToSegment(Vector3 point, Vector3 a, Vector3 b) {
            Vector3 ab = b - a;
            float length = Vector3.Dot(ab, ab);
            float t = length > 0 ? Math.Clamp(Vector3.Dot(point - a, ab) / length, 0, 1) : 0;
            return (point - (a + ab * t)).magnitude;
        }
    }

    /// <summary>
    /// Walks its object straight toward its destination at its speed while enabled.
    /// </summary>
    public class NavMeshAgent : Behaviour {
        public float speed = 3.5f;
        Vector3 target;
        bool hasPath;

        public Vector3 destination {
            get { return target; }
            set { target = value; hasPath = true; }
        }

        public float remainingDistance { get { return hasPath ? (target - transform.position).magnitude : 0; } }

        void Update() {
            if (hasPath) {
                Vector3 toTarget = target - transform.position;
                float step = speed * Time.deltaTime;
                transform.position = toTarget.magnitude <= step ? target : transform.position + toTarget.normalized * step;
            }
        }
    }
}
