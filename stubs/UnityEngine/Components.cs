// Stand-in for Unity: the engine's components as blank placeholders that print what a player would see or hear.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }
    public class Sprite : Object { }

    public sealed class AnimationState
    {
        public float speed = 1f, normalizedTime;
    }

    public sealed class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationState this[string clip]
        {
            // Any name gives a state here, created on first use, whereas Unity returns null for a
            // clip the component lacks.
            get { if (!states.TryGetValue(clip, out var s)) states[clip] = s = new AnimationState(); return s; }
        }
        /// <summary>
        /// Play only prints a line and always returns true, whereas Unity returns false for a
        /// missing clip.
        /// </summary>
        public bool Play(string clip) { Engine.Trace($"Animation {name}: Play {clip} (speed {this[clip].speed})"); return true; }
        public void CrossFade(string clip) => Engine.Trace($"Animation {name}: CrossFade {clip} (speed {this[clip].speed})");
    }

    public sealed class Animator : Behaviour
    {
        public void Play(string stateName) => Engine.Trace($"Animator {name}: Play {stateName}");
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f, volume = 1f;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Engine.Trace($"Sound {name}: Play {clip?.name}"); }
        public void PlayOneShot(AudioClip shot) => Engine.Trace($"Sound {name}: PlayOneShot {shot?.name}");
    }

    public class Renderer : Component
    {
        bool on = true;
        public bool enabled { get => on; set { if (on != value) Engine.Trace($"{GetType().Name} {name}: {(value ? "shown" : "hidden")}"); on = value; } }
    }
    public sealed class MeshRenderer : Renderer { }
    public sealed class SpriteRenderer : Renderer
    {
        Color tint = Color.white;
        Sprite image;
        public Color color { get => tint; set { tint = value; Engine.Trace($"SpriteRenderer {name}: color {value}"); } }
        public Sprite sprite { get => image; set { image = value; Engine.Trace($"SpriteRenderer {name}: sprite {value?.name}"); } }
    }

    public sealed class ParticleSystem : Component
    {
        public void Play() => Engine.Trace($"Particles {name}: Play");
        public void Stop() => Engine.Trace($"Particles {name}: Stop");
        public void Emit(int count) => Engine.Trace($"Particles {name}: Emit {count}");
    }

    public class ParticleEmitter : Component
    {
        bool on;
        public bool emit { get => on; set { if (on != value) Engine.Trace($"Particles {name}: emit {value}"); on = value; } }
    }
    public sealed class EllipsoidParticleEmitter : ParticleEmitter { }

    public sealed class Rigidbody : Component { public bool isKinematic; }
    public enum ForceMode2D { Impulse }
    public sealed class Rigidbody2D : Component
    {
        public float gravityScale = 1f;
        public Vector2 velocity;
        /// <summary>
        /// Adds the force straight to velocity whatever the mode and mass, which matches Unity's
        /// impulse only at a mass of 1.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) { velocity += force; Engine.Trace($"Rigidbody2D {name}: AddForce {force}"); }
    }

    public class Collider : Component { public bool enabled = true; }
    public sealed class BoxCollider : Collider { }
    public sealed class Collision { public GameObject gameObject; }

    public class Collider2D : Component { public bool enabled = true; }
    public sealed class BoxCollider2D : Collider2D { public Vector2 size = new Vector2(1, 1); }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        /// <summary>The enabled 2D collider of an active object whose box (size × scale around its position) holds the point; the lowest z first.</summary>
        public static Collider2D OverlapPoint(Vector2 point) => Engine.Objects
            .Where(g => g.activeInHierarchy).Select(g => Engine.Existing<Collider2D>(g))
            .Where(c => c != null && c.enabled && Holds(c, point)).OrderBy(c => c.transform.position.z).FirstOrDefault();

        static bool Holds(Collider2D c, Vector2 p)
        {
            Vector2 size = c is BoxCollider2D b ? b.size : new Vector2(1, 1);
            for (var t = c.transform; t != null; t = t.parent) size = new Vector2(size.x * t.localScale.x, size.y * t.localScale.y);
            Vector3 at = c.transform.position;
            return Mathf.Abs(p.x - at.x) <= Mathf.Abs(size.x) / 2 && Mathf.Abs(p.y - at.y) <= Mathf.Abs(size.y) / 2;
        }

        /// <summary>One physics step: each active Rigidbody2D falls by its gravityScale and moves by its velocity.</summary>
        internal static void Step(float dt)
        {
            foreach (var g in Engine.Objects.Where(g => g.activeInHierarchy).ToList())
            {
                var rb = Engine.Existing<Rigidbody2D>(g);
                if (rb == null) continue;
                rb.velocity += gravity * rb.gravityScale * dt;
                g.transform.position += (Vector3)(rb.velocity * dt);
            }
        }
    }

    public sealed class Camera : Behaviour
    {
        internal static Camera mainCamera;
        public float orthographicSize = 5f;
        public float aspect { get => Engine.CameraAspect; set => Engine.CameraAspect = value; }
        public static Camera main
        {
            get
            {
                // With no camera, this creates one, whereas Unity's Camera.main is null when no
                // camera is tagged MainCamera.
                if (mainCamera == null) mainCamera = (Camera)new GameObject("Main Camera", false).AddComponent(typeof(Camera));
                return mainCamera;
            }
        }
        // A plain linear map: the screen is 720 pixels high, the view 2 × orthographicSize world units high.
        float Scale => 720f / (2 * orthographicSize);
        float Width => 720f * aspect;
        /// <summary>
        /// Assumes a 720-pixel-high screen and a camera at the world origin, whereas Unity uses the
        /// real screen and the camera's transform.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3((p.x - Width / 2) / Scale, (p.y - 360f) / Scale, p.z);
        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x * Scale + Width / 2, p.y * Scale + 360f, p.z);
    }

    public sealed class TextAsset : Object
    {
        public string text { get; internal set; }
    }
}
