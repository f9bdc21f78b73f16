// Stand-in for the Unity engine (not the engine itself): vectors, transforms, cameras and box physics.
// There is no renderer: a camera's ray starts at the screen point shifted along the camera's axes.
using System;
using System.Collections.Generic;
using System.Linq;
using Num = System.Numerics;

namespace UnityEngine
{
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
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => ((Num.Vector3)this).Length();

        public static Vector3 operator +(Vector3 a, Vector3 b) => Num.Vector3.Add(a, b);
        public static Vector3 operator -(Vector3 a, Vector3 b) => Num.Vector3.Subtract(a, b);
        public static Vector3 operator *(Vector3 a, float f) => Num.Vector3.Multiply(a, f);
        public static implicit operator Num.Vector3(Vector3 v) => new Num.Vector3(v.x, v.y, v.z);
        public static implicit operator Vector3(Num.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        internal Num.Quaternion q;

        public static Quaternion identity => new Quaternion { q = Num.Quaternion.Identity };
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };
        public static Vector3 operator *(Quaternion r, Vector3 v) => Num.Vector3.Transform(v, r.q);
        public static Quaternion Inverse(Quaternion r) => new Quaternion { q = Num.Quaternion.Inverse(r.q) };

        internal static Quaternion LookRotation(Num.Vector3 forward)
        {
            var f = Num.Vector3.Normalize(forward);
            var r = Num.Vector3.Cross(Num.Vector3.UnitY, f);
            r = r.LengthSquared() < 1e-6f ? Num.Vector3.UnitX : Num.Vector3.Normalize(r);
            var u = Num.Vector3.Cross(f, r);
            var m = new Num.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
            return new Quaternion { q = Num.Quaternion.CreateFromRotationMatrix(m) };
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    /// <summary>Children follow their parent's position and rotation; scale is kept but not applied.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        public Transform parent { get; private set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public void SetParent(Transform newParent)
        {
            var (worldPosition, worldRotation) = (position, rotation);
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public Transform GetChild(int index) => children[index];

        public void LookAt(Transform target)
        {
            var toward = (Num.Vector3)(target ? target.position - position : Vector3.zero);
            if (toward.LengthSquared() > 0) rotation = Quaternion.LookRotation(toward);
        }

        public void Translate(Vector3 translation) => position = position + rotation * translation;
    }

    public class Camera : Behaviour
    {
        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(transform.position + transform.right * position.x + transform.up * position.y, transform.forward);
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    /// <summary>
    /// Only the transform is filled here, while Unity's hit also carries the point, normal,
    /// distance and collider.
    /// </summary>
    public struct RaycastHit
    {
        public Transform transform;
    }

    /// <summary>A box of the given size around its object's position; rotation and scale are not applied.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 size = Vector3.one;

        internal Num.Vector3 Min => (Num.Vector3)transform.position - (Num.Vector3)size / 2;
        internal Num.Vector3 Max => (Num.Vector3)transform.position + (Num.Vector3)size / 2;
    }

    public class BoxCollider : Collider { }

    /// <summary>
    /// Unlike Unity's capsule, which is shaped by radius and height, this one is the same
    /// axis-aligned box as BoxCollider, sized by size.
    /// </summary>
    public class CapsuleCollider : Collider { }

    /// <summary>
    /// Only None exists here, while Unity's enum also has freeze flags for each position and
    /// rotation axis.
    /// </summary>
    public enum RigidbodyConstraints { None }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public RigidbodyConstraints constraints;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    /// <summary>Raycasts pass through triggers.
    /// Each frame, enabled colliders of active objects that start to overlap send OnTriggerEnter
    /// (one of them a trigger) or OnCollisionEnter to both objects; triggers that part send OnTriggerExit.</summary>
    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Live() => SceneManagement.SceneManager.objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        internal static void Clear() => touching.Clear();

        /// <summary>
        /// Unlike Unity, neither object needs a Rigidbody to get these messages, and no Stay
        /// messages or OnCollisionExit are sent.
        /// </summary>
        internal static void Step()
        {
            var live = Live();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    if (live[i].gameObject != live[j].gameObject && Overlap(live[i], live[j])) now.Add((live[i], live[j]));
            foreach (var (a, b) in now.Except(touching).ToList())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Tell(a, "OnTriggerEnter", b);
                    Tell(b, "OnTriggerEnter", a);
                }
                else
                {
                    Tell(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                    Tell(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                }
            }
            var stillLive = Live();
            foreach (var (a, b) in touching.Except(now).Where(p => (p.Item1.isTrigger || p.Item2.isTrigger) && stillLive.Contains(p.Item1) && stillLive.Contains(p.Item2)).ToList())
            {
                Tell(a, "OnTriggerExit", b);
                Tell(b, "OnTriggerExit", a);
            }
            touching = now;
        }

        static void Tell(Collider to, string message, object argument)
        {
            foreach (var behaviour in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                PlayerLoop.Send(behaviour, message, argument);
        }

        static bool Overlap(Collider a, Collider b) =>
            a.Min.X <= b.Max.X && b.Min.X <= a.Max.X && a.Min.Y <= b.Max.Y && b.Min.Y <= a.Max.Y && a.Min.Z <= b.Max.Z && b.Min.Z <= a.Max.Z;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            foreach (var c in Live().Where(c => !c.isTrigger))
            {
                // Starting near at 0 makes a box that the ray starts inside count as a hit at
                // distance zero, whereas Unity does not report colliders that contain the ray's
                // origin.
                float near = 0, far = float.MaxValue;
                Num.Vector3 o = ray.origin, d = ray.direction, min = c.Min, max = c.Max;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    if (Math.Abs(d[axis]) < 1e-9f)
                    {
                        if (o[axis] < min[axis] || o[axis] > max[axis]) near = float.MaxValue;
                        continue;
                    }
                    float t1 = (min[axis] - o[axis]) / d[axis], t2 = (max[axis] - o[axis]) / d[axis];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < nearest)
                {
                    nearest = near;
                    hitInfo = new RaycastHit { transform = c.transform };
                }
            }
            return hitInfo.transform != null;
        }
    }
}
