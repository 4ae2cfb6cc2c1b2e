// A stand-in for the Unity engine, written for this project: colliders and raycasts, renderers,
// audio, animation, navigation and UI text, each doing its work in its plainest form.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>The nearest enabled, non-trigger collider within the distance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            foreach (Collider c in Engine.Components<Collider>().Where(c => c.enabled && !c.isTrigger))
                if (c.Raycast(ray, out RaycastHit hit, maxDistance) && (hitInfo.collider == null || hit.distance < hitInfo.distance))
                    hitInfo = hit;
            return hitInfo.collider != null;
        }
    }

    /// <summary>Every collider is the object's box, as its bounds give it.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Bounds bounds => transform.Box();

        /// <summary>A ray that begins inside the bounds, or on them, does not hit them.</summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Bounds box = bounds;
            if (box.Contains(ray.origin))
                return false;
            float near = 0, far = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i];
                if (d == 0)
                {
                    if (o < box.min[i] || o > box.max[i])
                        return false;
                    continue;
                }
                float t1 = (box.min[i] - o) / d, t2 = (box.max[i] - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far)
                    return false;
            }
            hitInfo = new RaycastHit { collider = this, point = ray.GetPoint(near), distance = near };
            return true;
        }
    }

    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }
    public class CharacterController : Collider { }

    public class Material : Object
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        public Bounds bounds => transform.Box();
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        public float startWidth, endWidth;

        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, value);
        }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }

        public void SetVertexCount(int count) => positionCount = count;
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Light : Behaviour { }

    public class Animator : Behaviour
    {
        public void Play(string stateName) => Engine.Say("animation: " + name + " " + stateName);
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };

        /// <summary>Reads a WAV file's length from its header.</summary>
        internal static AudioClip Load(string name, byte[] wav) =>
            new AudioClip { name = name, length = (float)BitConverter.ToInt32(wav, 40) / BitConverter.ToInt32(wav, 28) };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;

        public void Play()
        {
            if (clip != null)
                Engine.Say("sound: " + clip.name + " (" + name + ")");
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1) => Engine.Say("sound: " + oneShot.name + " (" + name + ")");

        internal override void Enabled()
        {
            if (playOnAwake)
                Play();
        }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/NAME.wav beside the program; null where there is none.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav");
            return File.Exists(file) ? AudioClip.Load(path, File.ReadAllBytes(file)) : null;
        }
    }

    /// <summary>Moves straight toward its destination at its speed.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float baseOffset;
        bool hasDestination;
        public Vector3 destination { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
            return true;
        }

        internal void Move(float seconds)
        {
            if (hasDestination)
                transform.position = Vector3.MoveTowards(transform.position, destination, speed * seconds);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
