// Stand-in for Unity: Time, Input and touches, set by the host; the pointer's mouse messages.
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
        public static int frameCount { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; private set; }
        public static Vector3 acceleration { get; set; }
        static GameObject pressed;
        static bool down, up, held, ended;
        static Vector3 lastPosition;
        static TouchPhase phase;

        internal static void Reset() { pressed = null; down = up = held = false; mousePosition = Vector3.zero; acceleration = Vector3.zero; }

        /// <summary>The host puts a finger on an object (at its place on the screen).</summary>
        public static void Press(GameObject go)
        {
            pressed = go; down = true; held = true;
            mousePosition = lastPosition = go != null ? Camera.main.WorldToScreenPoint(go.transform.position) : mousePosition;
        }
        /// <summary>The host moves the finger to a screen point.</summary>
        public static void MoveTo(Vector3 screen) => mousePosition = screen;
        /// <summary>The host lifts the finger.</summary>
        public static void Release() { held = false; up = true; }

        public static bool GetButton(string name) => held && name == "Fire1";
        public static int touchCount => held || ended ? 1 : 0;
        public static Touch GetTouch(int index) => new Touch { position = mousePosition, phase = phase };

        internal static void SendMouseEvents()
        {
            phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : mousePosition != lastPosition ? TouchPhase.Moved : TouchPhase.Stationary;
            lastPosition = mousePosition;
            ended = up;
            var go = pressed;
            bool live = go != null && !go.destroyed;
            if (down && live) Send(go, "OnMouseDown");
            if (held && live) { Send(go, "OnMouseOver"); if (!down) Send(go, "OnMouseDrag"); }
            else if (up) { if (live) Send(go, "OnMouseUp"); pressed = null; }
            down = up = false;
        }

        // An object whose colliders are all disabled is not under the pointer; one with none (scenes are not written) is.
        static void Send(GameObject go, string message)
        {
            var colliders = go.components.OfType<Collider>().ToList();
            if (go.activeInHierarchy && (colliders.Count == 0 || colliders.Any(c => c.enabled))) Engine.Send(go, message, null);
        }

    }
}
