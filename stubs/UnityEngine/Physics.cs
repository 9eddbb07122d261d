// Stand-in for the Unity engine (which can't run here): the camera, box colliders, ray casts and
// rigid bodies under gravity that the game's scripts use.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>An orthographic camera looking along +z.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 10f;

        /// <summary>The active camera tagged "MainCamera".</summary>
        public static Camera main => Engine.Scene.FirstOrDefault(o => o.tag == "MainCamera")?.GetComponent<Camera>();

        /// <summary>Maps a screen pixel (origin bottom left) onto the camera's view.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            var centre = transform.position;
            float x = (position.x / Screen.width * 2 - 1) * orthographicSize * Screen.width / Screen.height;
            float y = (position.y / Screen.height * 2 - 1) * orthographicSize;
            return new Ray(new Vector3(centre.x + x, centre.y + y, centre.z), new Vector3(0, 0, 1));
        }
    }

    /// <summary>A box of the given size around its object's position.</summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>Finds the nearest active collider that the ray meets within the distance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (var box in Engine.Scene.SelectMany(o => o.GetComponents<Collider>()))
            {
                float near = 0, far = maxDistance;
                for (int axis = 0; axis < 3; axis++)
                {
                    float low = box.transform.position[axis] - box.size[axis] / 2, high = low + box.size[axis];
                    float origin = ray.origin[axis], direction = ray.direction[axis];
                    if (direction == 0)
                    {
                        if (origin < low || origin > high)
                            far = -1;
                        continue;
                    }
                    float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && (hitInfo.collider == null || near < nearest))
                {
                    nearest = near;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, collider = box };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic;
        public float mass = 1f;

        /// <summary>Changes the velocity as one physics step of 0.02 s does.</summary>
        public void AddForce(Vector3 force) => velocity += force * (0.02f / mass);

        public void AddTorque(float x, float y, float z) => angularVelocity += new Vector3(x, y, z) * (0.02f / mass);

        internal void Step(float seconds)
        {
            velocity.y -= 9.81f * seconds;
            transform.position += velocity * seconds;
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles + angularVelocity * (57.29578f * seconds));
        }
    }
}
