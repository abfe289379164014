// Stand-in for the Unity engine's built-in components (UnityEngine): GUI elements, audio, renderers,
// colliders, rigidbodies, cameras, animators, navigation agents and WWW. Rendering and the audio
// device are replaced by printed lines; physics is plain boxes. Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Material : Object { }

    public class AudioClip : Object
    {
        // The sound's bytes as they came (the stand-in decodes nothing).
        public byte[] data = new byte[0];
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }
    public enum AudioType { UNKNOWN, MPEG, WAV, OGGVORBIS }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;
        public Color color = Color.white;

        // Position as a fraction of the screen plus the inset, plus the scale times the screen.
        internal Rect ScreenRect()
        {
            Vector3 p = transform.position, s = transform.localScale;
            return new Rect(p.x * Screen.width + pixelInset.x - s.x * Screen.width / 2, p.y * Screen.height + pixelInset.y - s.y * Screen.height / 2,
                pixelInset.width + s.x * Screen.width, pixelInset.height + s.y * Screen.height);
        }
        public bool HitTest(Vector3 screenPosition) => ScreenRect().Contains(screenPosition);
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public int fontSize;
        public Vector2 pixelOffset;
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake;
        public float volume = 1, pitch = 1;
        public AudioRolloffMode rolloffMode;
        public void Play() { Console.WriteLine($"audio: {name} plays {clip?.name}"); }
        public void Stop() { Console.WriteLine($"audio: {name} stops"); }
        public void PlayOneShot(AudioClip oneShot) => Console.WriteLine($"audio: {name} plays {oneShot?.name}");
    }

    public class Renderer : Behaviour
    {
        public Material material;
        public Bounds bounds => new Bounds(transform.position, Abs(transform.lossyScale));
        internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
    }

    public class LineRenderer : Renderer { }

    // A collider is a box of its object's scale at its position.
    public class Collider : Behaviour
    {
        public bool isTrigger;
        /// <summary>
        /// Capsules are boxes too, and the box ignores rotation, unlike Unity's shaped, oriented
        /// colliders.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Renderer.Abs(transform.lossyScale));
    }
    public class BoxCollider : Collider { }
    public class CapsuleCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        /// <summary>
        /// Unlike Unity, where AddForce in the default force mode acts over the next physics step,
        /// this stub changes velocity at once by force times a fixed 0.02 divided by mass, so a
        /// force of 10 on mass 1 adds 0.2.
        /// </summary>
        public void AddForce(Vector3 force) => velocity += force * 0.02f / mass;
        /// <summary>
        /// Only velocity moves the object, with no gravity and no collision response, whereas a
        /// Unity rigidbody falls under gravity by default.
        /// </summary>
        internal override void Step() => transform.position += velocity * Time.deltaTime;
    }

    public static class Physics
    {
        // The nearest enabled collider of an active object along the ray, leaving out those that hold its origin.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity)
        {
            hitInfo = new RaycastHit { distance = Mathf.Infinity };
            Vector3 d = direction.normalized;
            foreach (Collider c in Engine.Live<Collider>())
            {
                Bounds b = c.bounds;
                if (!c.enabled || b.Contains(origin)) continue;
                float near = 0, far = distance;
                if (!Slab(origin.x, d.x, b.min.x, b.max.x, ref near, ref far) || !Slab(origin.y, d.y, b.min.y, b.max.y, ref near, ref far)
                    || !Slab(origin.z, d.z, b.min.z, b.max.z, ref near, ref far) || near >= hitInfo.distance) continue;
                hitInfo = new RaycastHit { collider = c, distance = near, point = origin + d * near };
            }
            return hitInfo.collider != null;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2), h = Screen.height;
            Vector3 local = new Vector3((2 * position.x - Screen.width) / h * tan, (2 * position.y - h) / h * tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        internal override Component Copy() { Animator a = (Animator)base.Copy(); a.bools = new Dictionary<string, bool>(bools); return a; }
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }

    // Moves its object straight to the destination at its speed.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;
        public bool SetDestination(Vector3 target) { destination = target; return true; }
        public float remainingDistance => destination == null ? 0 : Vector3.Distance(transform.position, destination.Value);
        internal override void Step()
        {
            if (!enabled || destination == null) return;
            float left = remainingDistance, step = speed * Time.deltaTime;
            transform.position = left <= step ? destination.Value : transform.position + (destination.Value - transform.position) / left * step;
        }
    }

    // An HTTP GET through the system's proxy settings; done when the answer is in.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<byte[]> request;
        public readonly string url;
        public WWW(string url) { this.url = url; request = client.GetByteArrayAsync(url); }

        // The stand-in's frames run faster than real time, so the first look waits for the answer.
        public bool isDone { get { try { request.Wait(TimeSpan.FromSeconds(10)); } catch (AggregateException) { } return request.IsCompleted; } }
        public string error => isDone && !request.IsCompletedSuccessfully ? request.Exception?.InnerException?.Message ?? "failed" : null;
        public byte[] bytes => error == null && isDone ? request.Result : new byte[0];
        /// <summary>
        /// All three arguments are ignored and nothing is decoded, unlike Unity; the clip is named
        /// by the url and holds the raw bytes.
        /// </summary>
        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType) => new AudioClip { name = url, data = bytes };
    }
}
