// Stand-in for the Unity engine (UnityEngine physics): written from this game's calls; renders nothing, plays no sound.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine {
    /// <summary>
    /// Unity also defines Acceleration (value 5), which is absent here; AddForce treats any value
    /// other than Force or Impulse as VelocityChange.
    /// </summary>
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2 }

    public struct RaycastHit {
        internal Collider hitCollider;
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get { return hitCollider; } }
        // Like Unity: the hit rigidbody's transform, else the collider's.
        public Transform transform {
            get {
                if (hitCollider == null) return null;
                Rigidbody rb = hitCollider.attachedRigidbody;
                return rb != null ? rb.transform : hitCollider.transform;
            }
        }
    }

    // A collider's world shape: a core (point, segment or oriented box) grown by a radius.
    internal struct Shape {
        public const int Point = 0, Segment = 1, Box = 2;
        public int kind;
        public Vector3 a, b;        // point: a; segment: a..b; box: a = centre
        public Quaternion rot;      // box orientation
        public Vector3 half;        // box half extents (world units, box frame)
        public float radius;

        public Vector3 CoreCentre { get { return kind == Segment ? (a + b) * 0.5f : a; } }

        public Vector3 ClosestOnCore(Vector3 p) {
            if (kind == Point) return a;
            if (kind == Segment) return Physics.ClosestOnSegment(p, a, b);
            Vector3 l = Quaternion.Inverse(rot) * (p - a);
            l = new Vector3(Mathf.Clamp(l.x, -half.x, half.x), Mathf.Clamp(l.y, -half.y, half.y), Mathf.Clamp(l.z, -half.z, half.z));
            return a + rot * l;
        }

        // True when p lies inside the shape grown by extra (touching counts).
        public bool Contains(Vector3 p, float extra) {
            float r = radius + extra;
            if (kind == Box && r <= 0f) {
                Vector3 l = Quaternion.Inverse(rot) * (p - a);
                return Math.Abs(l.x) <= half.x && Math.Abs(l.y) <= half.y && Math.Abs(l.z) <= half.z;
            }
            return (p - ClosestOnCore(p)).sqrMagnitude <= r * r;
        }

        // First contact of a sphere of radius extra moving from o along unit d (t >= 0), or false.
        public bool Sweep(Vector3 o, Vector3 d, float extra, out float t, out Vector3 n) {
            float r = radius + extra;
            t = 0f; n = Vector3.zero;
            if (kind == Point) {
                if (!Physics.RaySphere(o, d, a, r, out t)) return false;
            } else if (kind == Segment) {
                if (!Physics.RayCapsule(o, d, a, b, r, out t)) return false;
            } else {
                Quaternion inv = Quaternion.Inverse(rot);
                Vector3 lo = inv * (o - a), ld = inv * d;
                Vector3 ln;
                if (r <= 0f) {
                    if (!Physics.RayBox(lo, ld, half, out t, out ln)) return false;
                    n = rot * ln;
                    return Vector3.Dot(n, d) < 0f;
                }
                // Box grown by r: three boxes grown along one axis each, and capsules on the twelve edges.
                bool any = false;
                float best = float.PositiveInfinity, tt;
                for (int i = 0; i < 3; i++) {
                    Vector3 h = half;
                    if (i == 0) h.x += r; else if (i == 1) h.y += r; else h.z += r;
                    if (Physics.RayBox(lo, ld, h, out tt, out ln) && tt < best) { best = tt; any = true; }
                    for (int s = 0; s < 4; s++) {
                        float sj = (s & 1) == 0 ? -1f : 1f, sk = (s & 2) == 0 ? -1f : 1f;
                        Vector3 p0, p1;
                        if (i == 0) { p0 = new Vector3(-half.x, sj * half.y, sk * half.z); p1 = new Vector3(half.x, sj * half.y, sk * half.z); }
                        else if (i == 1) { p0 = new Vector3(sj * half.x, -half.y, sk * half.z); p1 = new Vector3(sj * half.x, half.y, sk * half.z); }
                        else { p0 = new Vector3(sj * half.x, sk * half.y, -half.z); p1 = new Vector3(sj * half.x, sk * half.y, half.z); }
                        if (Physics.RayCapsule(lo, ld, p0, p1, r, out tt) && tt < best) { best = tt; any = true; }
                    }
                }
                if (!any) return false;
                t = best;
            }
            Vector3 p = o + d * t;
            Vector3 away = p - ClosestOnCore(p);
            if (away.sqrMagnitude < 1e-12f) return false;
            n = away.normalized;
            return Vector3.Dot(n, d) < 0f;
        }
    }

    public class Collider : Component {
        bool enabledFlag = true;
        public bool isTrigger;

        public Collider() { Physics.Touch(); }

        public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
        public Rigidbody attachedRigidbody {
            get {
                for (Transform t = transform; t != null; t = t.parent) {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal virtual Shape WorldShape() { return BoxShape(transform, Vector3.zero, Vector3.zero); }

        internal static Shape BoxShape(Transform t, Vector3 center, Vector3 size) {
            Vector3 s = t.lossyScale;
            return new Shape {
                kind = Shape.Box, a = t.TransformPoint(center), rot = t.rotation,
                half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f
            };
        }
        internal bool Live { get { return this && enabledFlag && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider {
        public Vector3 size = Vector3.one;
        /// <summary>
        /// Always centred on the transform's origin, whereas Unity's BoxCollider also has a center
        /// offset that can move the box.
        /// </summary>
        internal override Shape WorldShape() { return BoxShape(transform, Vector3.zero, size); }
    }

    public class SphereCollider : Collider {
        public float radius = 0.5f;
        /// <summary>
        /// Always centred on the transform's position, whereas Unity's SphereCollider has a center
        /// field that can offset the sphere.
        /// </summary>
        internal override Shape WorldShape() {
            Vector3 s = transform.lossyScale;
            float k = Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            return new Shape { kind = Shape.Point, a = transform.position, radius = Math.Abs(radius) * k };
        }
    }

    // Along its local y axis (Unity's default direction).
    public class CapsuleCollider : Collider {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        internal override Shape WorldShape() {
            Vector3 s = transform.lossyScale;
            float r = Math.Abs(radius) * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
            float halfLine = Math.Max(0f, Math.Abs(height) * Math.Abs(s.y) * 0.5f - r);
            Vector3 c = transform.TransformPoint(center);
            Vector3 w = transform.rotation * Vector3.up * halfLine;
            if (halfLine <= 0f) return new Shape { kind = Shape.Point, a = c, radius = r };
            return new Shape { kind = Shape.Segment, a = c - w, b = c + w, radius = r };
        }
    }

    // Hit as the box of its object's mesh (MeshFilter's shared mesh), else as a unit box.
    public class MeshCollider : Collider {
        /// <summary>
        /// Unity tests the mesh's own triangles, but here rays and overlaps against any mesh,
        /// curved or hollow, are judged against its bounding box only.
        /// </summary>
        internal override Shape WorldShape() {
            MeshFilter mf = GetComponent<MeshFilter>();
            if (mf != null && mf.sharedMesh != null) {
                Bounds mb = mf.sharedMesh.bounds;
                if (mb.size.sqrMagnitude > 0f) return BoxShape(transform, mb.center, mb.size);
            }
            return BoxShape(transform, Vector3.zero, Vector3.one);
        }
    }

    public class Rigidbody : Component {
        Vector3 linear, angular;
        Vector3 forceAccel, impulseVel, torqueAccel, torqueImpulse;   // world, applied at the next fixed step
        /// <summary>
        /// Set only by Sleep and cleared by a nonzero velocity or any added force or torque; unlike
        /// Unity, a body here never falls asleep by itself when it slows down.
        /// </summary>
        bool sleeping;

        public float mass = 1f;
        public float drag = 0f;
        public bool isKinematic;
        public bool useGravity = true;
        public float maxAngularVelocity = 7f;

        public Rigidbody() { Physics.Touch(); }

        public Vector3 velocity {
            get { return linear; }
            set { linear = value; if (value.sqrMagnitude > 0f) sleeping = false; }
        }
        public Vector3 angularVelocity {
            get { return angular; }
            set { angular = value; if (value.sqrMagnitude > 0f) sleeping = false; }
        }

        public void Sleep() {
            sleeping = true;
            linear = angular = Vector3.zero;
            forceAccel = impulseVel = torqueAccel = torqueImpulse = Vector3.zero;
        }

        public void AddForce(Vector3 force, ForceMode mode) {
            if (isKinematic) return;
            sleeping = false;
            float m = mass > 0f ? mass : 1f;
            switch (mode) {
                case ForceMode.Force: forceAccel += force / m; break;
                case ForceMode.Impulse: impulseVel += force / m; break;
                default: impulseVel += force; break;
            }
        }
        public void AddRelativeForce(Vector3 force) { AddForce(transform.rotation * force, ForceMode.Force); }
        public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.rotation * force, mode); }

        public void AddTorque(Vector3 torque, ForceMode mode) {
            if (isKinematic) return;
            sleeping = false;
            Vector3 w = torque;
            if (mode == ForceMode.Force || mode == ForceMode.Impulse) {
                // angular change = I^-1 * torque, with I diagonal in the body's own axes
                Quaternion r = transform.rotation;
                Vector3 l = Quaternion.Inverse(r) * torque;
                Vector3 i = InertiaTensor();
                w = r * new Vector3(l.x / i.x, l.y / i.y, l.z / i.z);
            }
            if (mode == ForceMode.Force) torqueAccel += w; else torqueImpulse += w;
        }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode) { AddTorque(transform.rotation * torque, mode); }

        // Pushes away from explosionPosition, falling off linearly to 0 at explosionRadius (0 = no falloff);
        // upwardsModifier lowers the push origin so the push also lifts.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) {
            Vector3 pos = transform.position;
            float dist = (pos - explosionPosition).magnitude;
            if (explosionRadius > 0f && dist > explosionRadius) return;
            float falloff = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
            Vector3 dir = pos - (explosionPosition - Vector3.up * upwardsModifier);
            if (dir.sqrMagnitude < 1e-12f) dir = Vector3.up;
            AddForce(dir.normalized * (explosionForce * falloff), ForceMode.Force);
        }

        // Diagonal inertia from the collider on this object (box, sphere, capsule), else (1,1,1).
        Vector3 InertiaTensor() {
            float m = mass > 0f ? mass : 1f;
            Collider c = GetComponent<Collider>();
            Vector3 s = transform.lossyScale;
            Vector3 i = Vector3.one;
            if (c is SphereCollider sc) {
                float r = sc.radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
                i = Vector3.one * (0.4f * m * r * r);
            } else if (c is CapsuleCollider cc) {
                Shape sh = cc.WorldShape();
                float r = sh.radius, h = (sh.b - sh.a).magnitude + 2f * r;
                float ax = 0.5f * m * r * r, perp = m / 12f * (3f * r * r + h * h);
                i = new Vector3(perp, ax, perp);
            } else if (c is BoxCollider || c is MeshCollider) {
                Vector3 e = c.WorldShape().half * 2f;
                i = new Vector3(e.y * e.y + e.z * e.z, e.x * e.x + e.z * e.z, e.x * e.x + e.y * e.y) * (m / 12f);
            }
            const float min = 1e-6f;
            return new Vector3(Math.Max(i.x, min), Math.Max(i.y, min), Math.Max(i.z, min));
        }

        internal void Integrate(float dt) {
            if (isKinematic || sleeping) {
                forceAccel = impulseVel = torqueAccel = torqueImpulse = Vector3.zero;
                return;
            }
            linear += forceAccel * dt + impulseVel;
            if (useGravity) linear += Physics.gravity * dt;
            linear *= Mathf.Clamp01(1f - dt * drag);
            angular += torqueAccel * dt + torqueImpulse;
            // The factor is fixed: Unity's Rigidbody has a settable angularDrag field with this
            // default, which this stub does not offer.
            angular *= Mathf.Clamp01(1f - dt * 0.05f);   // Unity's default angular drag
            if (angular.magnitude > maxAngularVelocity) angular = angular.normalized * maxAngularVelocity;
            forceAccel = impulseVel = torqueAccel = torqueImpulse = Vector3.zero;

            Transform t = transform;
            // The body moves with no collision response: unlike Unity, other colliders never stop
            // or deflect it, and no OnCollision messages are sent.
            t.position = t.position + linear * dt;
            float w = angular.magnitude;
            if (w > 0f) t.rotation = Quaternion.AngleAxis(w * dt * 57.29578f, angular / w) * t.rotation;
        }
    }

    public static class Physics {
        public const int AllLayers = -1;
        public const int DefaultRaycastLayers = ~(1 << 2);
        /// <summary>
        /// Fixed for the whole process, whereas Unity's Physics.gravity is public and can be
        /// changed at run time.
        /// </summary>
        internal static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        // Trigger pairs that overlapped at the last fixed step (a before b by instance id).
        static readonly HashSet<Pair> inside = new HashSet<Pair>(new PairComparer());

        static Physics() {
            Engine.FixedStep += Step;
            Engine.Resetting += Reset;
        }
        internal static void Touch() { }

        static void Reset() { inside.Clear(); }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
            return Cast(origin, 0f, direction, out hitInfo, maxDistance, layerMask);
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
            return Cast(ray.origin, 0f, ray.direction, out hitInfo, maxDistance, layerMask);
        }
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
            return Cast(origin, Math.Abs(radius), direction, out hitInfo, maxDistance, layerMask);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) {
            var found = new List<Collider>();
            foreach (Collider c in Engine.All<Collider>()) {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.WorldShape().Contains(position, radius)) found.Add(c);
            }
            return found.ToArray();
        }

        // Nearest hit of a ray (radius 0) or swept sphere; like Unity, colliders the ray starts inside
        // (or the sphere starts overlapping) are not hit.
        static bool Cast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
            hitInfo = new RaycastHit();
            if (direction.sqrMagnitude < 1e-12f || maxDistance < 0f) return false;
            Vector3 d = direction.normalized;
            bool found = false;
            float best = float.PositiveInfinity;
            foreach (Collider c in Engine.All<Collider>()) {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Shape s = c.WorldShape();
                if (s.Contains(origin, radius)) continue;
                float t; Vector3 n;
                if (!s.Sweep(origin, d, radius, out t, out n) || t > maxDistance || t >= best) continue;
                best = t;
                found = true;
                hitInfo.hitCollider = c;
                hitInfo.distance = t;
                hitInfo.normal = n;
                hitInfo.point = origin + d * t - n * radius;
            }
            return found;
        }

        static void Step() {
            float dt = Time.fixedDeltaTime;
            foreach (Rigidbody rb in Engine.All<Rigidbody>()) rb.Integrate(dt);
            Triggers();
        }

        /// <summary>
        /// Only OnTriggerEnter and OnTriggerExit are sent; Unity also sends OnTriggerStay on each
        /// physics step while a pair keeps overlapping.
        /// </summary>
        static void Triggers() {
            var live = new List<Collider>();
            foreach (Collider c in Engine.All<Collider>()) if (c.enabled) live.Add(c);
            var shapes = new Shape[live.Count];
            var bodies = new Rigidbody[live.Count];
            for (int i = 0; i < live.Count; i++) { shapes[i] = live[i].WorldShape(); bodies[i] = live[i].attachedRigidbody; }

            var now = new HashSet<Pair>(new PairComparer());
            for (int i = 0; i < live.Count; i++) {
                for (int j = i + 1; j < live.Count; j++) {
                    if (!live[i].isTrigger && !live[j].isTrigger) continue;
                    if (bodies[i] == null && bodies[j] == null) continue;
                    if (bodies[i] != null && ReferenceEquals(bodies[i], bodies[j])) continue;
                    if (Overlap(shapes[i], shapes[j])) now.Add(new Pair(live[i], live[j]));
                }
            }

            var exits = new List<Pair>();
            foreach (Pair p in inside) if (!now.Contains(p)) exits.Add(p);
            var enters = new List<Pair>();
            foreach (Pair p in now) if (!inside.Contains(p)) enters.Add(p);
            inside.Clear();
            foreach (Pair p in now) inside.Add(p);

            foreach (Pair p in exits) Send("OnTriggerExit", p);
            foreach (Pair p in enters) {
                if (!p.a.Live || !p.b.Live) { inside.Remove(p); continue; }
                Send("OnTriggerEnter", p);
            }
        }

        static void Send(string message, Pair p) {
            if (p.a) p.a.gameObject.SendMessage(message, p.b, SendMessageOptions.DontRequireReceiver);
            if (p.b) p.b.gameObject.SendMessage(message, p.a, SendMessageOptions.DontRequireReceiver);
        }

        // Distance between the two cores by alternating closest points (both are convex), against the summed radii.
        static bool Overlap(Shape s1, Shape s2) {
            float rr = s1.radius + s2.radius;
            Vector3 p = s1.CoreCentre;
            for (int i = 0; i < 64; i++) {
                Vector3 q = s2.ClosestOnCore(p);
                Vector3 p2 = s1.ClosestOnCore(q);
                if ((p2 - q).sqrMagnitude <= rr * rr) return true;
                if ((p2 - p).sqrMagnitude < 1e-14f) return false;
                p = p2;
            }
            return false;
        }

        internal static Vector3 ClosestOnSegment(Vector3 p, Vector3 a, Vector3 b) {
            Vector3 ab = b - a;
            float len2 = ab.sqrMagnitude;
            if (len2 < 1e-12f) return a;
            return a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / len2);
        }

        // Entry distance of a ray (unit d) into a sphere; false when it misses or starts inside.
        internal static bool RaySphere(Vector3 o, Vector3 d, Vector3 c, float r, out float t) {
            t = 0f;
            Vector3 m = o - c;
            float b = Vector3.Dot(m, d), cc = Vector3.Dot(m, m) - r * r;
            if (cc <= 0f || b > 0f) return false;
            float disc = b * b - cc;
            if (disc < 0f) return false;
            t = -b - (float)Math.Sqrt(disc);
            return t >= 0f;
        }

        internal static bool RayCapsule(Vector3 o, Vector3 d, Vector3 a, Vector3 b, float r, out float t) {
            bool hit = false;
            t = float.PositiveInfinity;
            float tt;
            if (RaySphere(o, d, a, r, out tt) && tt < t) { t = tt; hit = true; }
            if (RaySphere(o, d, b, r, out tt) && tt < t) { t = tt; hit = true; }
            Vector3 ab = b - a;
            float len = ab.magnitude;
            if (len > 1e-6f) {
                Vector3 u = ab / len;
                Vector3 m = o - a;
                float md = Vector3.Dot(m, u), dd = Vector3.Dot(d, u);
                Vector3 mp = m - u * md, dp = d - u * dd;
                float A = Vector3.Dot(dp, dp), B = Vector3.Dot(mp, dp), C = Vector3.Dot(mp, mp) - r * r;
                if (A > 1e-12f && C > 0f) {
                    float disc = B * B - A * C;
                    if (disc >= 0f) {
                        tt = (-B - (float)Math.Sqrt(disc)) / A;
                        float s = md + tt * dd;
                        if (tt >= 0f && s >= 0f && s <= len && tt < t) { t = tt; hit = true; }
                    }
                }
            }
            return hit;
        }

        // Slab test against an axis-aligned box centred at the origin; n is the entry face's normal.
        internal static bool RayBox(Vector3 o, Vector3 d, Vector3 h, out float t, out Vector3 n) {
            t = 0f; n = Vector3.zero;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1; float sign = 0f;
            for (int i = 0; i < 3; i++) {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z;
                float di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float hi = i == 0 ? h.x : i == 1 ? h.y : h.z;
                if (Math.Abs(di) < 1e-12f) {
                    if (oi < -hi || oi > hi) return false;
                    continue;
                }
                float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
                if (t1 > tmin) { tmin = t1; axis = i; sign = di > 0f ? -1f : 1f; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (axis < 0 || tmin < 0f) return false;
            t = tmin;
            n = axis == 0 ? new Vector3(sign, 0f, 0f) : axis == 1 ? new Vector3(0f, sign, 0f) : new Vector3(0f, 0f, sign);
            return true;
        }

        struct Pair {
            public readonly Collider a, b;
            public Pair(Collider x, Collider y) {
                if (x.GetInstanceID() <= y.GetInstanceID()) { a = x; b = y; } else { a = y; b = x; }
            }
        }
        sealed class PairComparer : IEqualityComparer<Pair> {
            public bool Equals(Pair p, Pair q) { return ReferenceEquals(p.a, q.a) && ReferenceEquals(p.b, q.b); }
            public int GetHashCode(Pair p) { return RuntimeHelpers.GetHashCode(p.a) * 31 + RuntimeHelpers.GetHashCode(p.b); }
        }
    }
}
