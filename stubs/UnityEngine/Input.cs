// Stand-in for the Unity engine: Input, KeyCode and Camera (pointer in screen pixels, Screen.height / 10 a unit).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only Escape is defined here, while Unity's KeyCode lists every key.
    /// </summary>
    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static bool pressing, held, releasing;
        static Collider pressed, hovered;

        public static Vector3 mousePosition { get; private set; }
        public static bool GetKey(KeyCode key) => keys.Contains(key);

        /// <summary>The host holds a key down for the next frame.</summary>
        public static void PressKey(KeyCode key) => keys.Add(key);
        /// <summary>The host moves the pointer to a world point (mapped through Camera.main).</summary>
        public static void MovePointer(float x, float y) => mousePosition = Camera.WorldToScreen(new Vector3(x, y, 0));
        public static void PointerDown() { pressing = true; held = true; }
        public static void PointerUp() { releasing = true; held = false; }

        internal static void Reset()
        {
            keys.Clear();
            pressing = held = releasing = false;
            pressed = hovered = null;
            mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        }

        internal static void EndFrame() => keys.Clear();

        internal static void SendPointerMessages()
        {
            Collider under = PhysicsWorld.Under(Camera.ScreenToWorld(mousePosition));
            if (hovered != null && (hovered != under || hovered.destroyed))
                Engine.Send(hovered.gameObject, "OnMouseExit");
            hovered = under;
            if (pressing && under != null)
            {
                pressed = under;
                Engine.Send(under.gameObject, "OnMouseDown");
            }
            else if (held && pressed != null && !pressed.destroyed)
                Engine.Send(pressed.gameObject, "OnMouseDrag");
            if (releasing && pressed != null)
            {
                if (!pressed.destroyed) Engine.Send(pressed.gameObject, "OnMouseUp");
                pressed = null;
            }
            if (under != null && !under.destroyed) Engine.Send(under.gameObject, "OnMouseOver");
            pressing = releasing = false;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.Objects.Where(o => o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        static float Unit => Screen.height / 10f;
        static Vector3 Eye => main != null ? main.transform.position : new Vector3(0, 0, -10);

        internal static Vector3 WorldToScreen(Vector3 w) =>
            new Vector3(Screen.width / 2f + (w.x - Eye.x) * Unit, Screen.height / 2f + (w.y - Eye.y) * Unit, 0);

        internal static Vector3 ScreenToWorld(Vector3 s) =>
            new Vector3(Eye.x + (s.x - Screen.width / 2f) / Unit, Eye.y + (s.y - Screen.height / 2f) / Unit, Eye.z + s.z);

        /// <summary>
        /// Maps through Camera.main's position at a fixed Screen.height / 10 pixels per world unit,
        /// whatever this camera is, and adds the input z to the eye's z; Unity projects through
        /// this camera's own settings.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => ScreenToWorld(position);
    }
}
