// Stand-in for Unity's UnityEngine.Input: the host's key presses (one frame each) and the pointer
// position of its taps and drags.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27, Space = 32 }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        static bool fingerDown, fingerHeld, fingerUp;
        public static Vector3 mousePosition;
        public static bool multiTouchEnabled;

        /// <summary>The host's key press: seen by GetKeyUp/GetKeyDown during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            keysUp.Add(key);
        }

        /// <summary>The host's finger: put down at (or moved to) a screen point; down is seen for one frame.</summary>
        public static void Touch(Vector3 screenPoint)
        {
            fingerDown = !fingerHeld;
            fingerHeld = true;
            mousePosition = screenPoint;
        }

        /// <summary>The host lifts the finger; up is seen for one frame.</summary>
        public static void Release()
        {
            fingerUp = fingerHeld;
            fingerHeld = false;
        }

        /// <summary>Called by the host after the frame that saw the key or the finger's press or lift.</summary>
        public static void ClearKeys()
        {
            keysUp.Clear();
            fingerDown = fingerUp = false;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && fingerDown;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && fingerHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && fingerUp;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keysUp.Contains(key);
        }

    }
}
