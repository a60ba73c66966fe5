// Stand-in for Unity's UnityEngine.Input: the host's key presses (one frame each) and the pointer
// position of its taps and drags.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27, Space = 32 }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static bool multiTouchEnabled;

        /// <summary>The host's key press: seen by GetKeyUp/GetKeyDown during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            keysUp.Add(key);
        }

        /// <summary>Called by the host after the frame that saw the key.</summary>
        public static void ClearKeys()
        {
            keysUp.Clear();
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keysUp.Contains(key);
        }

    }
}
