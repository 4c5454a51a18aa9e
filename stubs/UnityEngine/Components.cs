// Stand-in for the Unity engine's built-in components and physics: colliders, Rigidbody, Renderer,
// Light, Camera, AudioSource and the Physics queries. No renderer and no physics engine: spheres,
// velocities and a top-down orthographic camera.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        internal virtual float worldRadius => 0;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float worldRadius => radius * transform.localScale.x;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        /// <summary>
        /// Pushes the body away from position as a force over one physics step (mass 1), falling
        /// linearly to nothing at radius.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius,
            float upwardsModifier)
        {
            Vector3 away = transform.position - explosionPosition;
            float falloff = 1 - away.magnitude / explosionRadius;
            if (falloff > 0)
            {
                velocity = velocity + away.normalized * (explosionForce * falloff * Time.deltaTime);
            }
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        [NonSerialized] Material own;

        /// <summary>Each renderer, copies included, gets a material of its own.</summary>
        public Material material => own ?? (own = new Material());

        public bool isVisible => Camera.main is Camera eye && eye && eye.Sees(transform.position);
    }

    public class Light : Behaviour
    {
        public float range = 10;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                GameObject o = Engine.scene.Find(g => g.live && g.tag == "MainCamera" && g.GetComponent<Camera>());
                return o ? o.GetComponent<Camera>() : null;
            }
        }

        float unitsPerPixel => 2 * orthographicSize / Screen.height;

        /// <summary>A ray from the camera's height straight down through the screen point (origin bottom-left).</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 eye = transform.position;
            return new Ray(new Vector3(eye.x + (pos.x - Screen.width / 2f) * unitsPerPixel, eye.y,
                eye.z + (pos.y - Screen.height / 2f) * unitsPerPixel), -Vector3.up);
        }

        /// <summary>Where a world point shows on the screen, in GUI points (origin top-left).</summary>
        internal Vector2 GuiPoint(Vector3 world) => new Vector2(
            Screen.width / 2f + (world.x - transform.position.x) / unitsPerPixel,
            Screen.height / 2f - (world.z - transform.position.z) / unitsPerPixel);

        internal bool Sees(Vector3 world)
        {
            Vector2 p = GuiPoint(world);
            return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
        }
    }

    public static class Physics
    {
        /// <summary>The nearest collider that the ray meets within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            foreach (Collider c in Engine.Live<Collider>())
            {
                Vector3 offset = ray.origin - c.transform.position;
                float b = Vector3.Dot(offset, ray.direction);
                float disc = b * b - (Vector3.Dot(offset, offset) - c.worldRadius * c.worldRadius);
                if (disc < 0)
                {
                    continue;
                }
                float t = -b - (float)Math.Sqrt(disc);
                if (t < 0)
                {
                    t = -b + (float)Math.Sqrt(disc);
                }
                if (t >= 0 && t <= maxDistance && (hitInfo.collider == null || t < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = c, distance = t };
                }
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Engine.Live<Collider>().Where(c => Vector3.Distance(c.transform.position, position) < c.worldRadius + radius).ToArray();
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Engine.Print("sound " + clip.name);
    }
}
