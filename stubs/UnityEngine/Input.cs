// Stand-in for UnityEngine.Input (Unity engine core): keyboard and mouse state fed by the host and tests
// (PressKey, ReleaseKey, SetMouseButtonDown/Up, SetMousePosition); Engine.Frame clears the one-frame flags.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Keyboard and mouse input.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        private static readonly bool[] mouseHeld = new bool[3];
        private static readonly bool[] mouseDown = new bool[3];
        private static readonly bool[] mouseUp = new bool[3];

        static Input()
        {
            Engine.Resetting += Clear;
        }

        /// <summary>
        /// The mouse position in pixels.
        /// </summary>
        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Whether several touches are handled (kept only).
        /// </summary>
        public static bool multiTouchEnabled { get; set; } = true;

        /// <summary>
        /// True in the frame the key was pressed.
        /// </summary>
        public static bool GetKeyDown(KeyCode _key) => pressed.Contains(_key);

        /// <summary>
        /// True in the frame the named key ("a", "escape", "left shift" ...) was pressed.
        /// </summary>
        public static bool GetKeyDown(string _name) => pressed.Contains(KeyFromName(_name));

        /// <summary>
        /// True while the key is held.
        /// </summary>
        public static bool GetKey(KeyCode _key) => held.Contains(_key);

        /// <summary>
        /// True while the named key is held.
        /// </summary>
        public static bool GetKey(string _name) => held.Contains(KeyFromName(_name));

        /// <summary>
        /// True in the frame the key was released.
        /// </summary>
        public static bool GetKeyUp(KeyCode _key) => released.Contains(_key);

        /// <summary>
        /// True in the frame the mouse button (0 left, 1 right, 2 middle) went down.
        /// </summary>
        public static bool GetMouseButtonDown(int _button) => mouseDown[_button];

        /// <summary>
        /// True in the frame the mouse button went up.
        /// </summary>
        public static bool GetMouseButtonUp(int _button) => mouseUp[_button];

        /// <summary>
        /// True while the mouse button is held.
        /// </summary>
        public static bool GetMouseButton(int _button) => mouseHeld[_button];

        /// <summary>
        /// Stand-in feed: the key goes down this frame and stays held until ReleaseKey.
        /// </summary>
        public static void PressKey(KeyCode _key)
        {
            pressed.Add(_key);
            held.Add(_key);
        }

        /// <summary>
        /// Stand-in feed: the key goes up this frame.
        /// </summary>
        public static void ReleaseKey(KeyCode _key)
        {
            held.Remove(_key);
            released.Add(_key);
        }

        /// <summary>
        /// Stand-in feed: the mouse button goes down this frame and stays held until SetMouseButtonUp.
        /// </summary>
        public static void SetMouseButtonDown(int _button)
        {
            mouseDown[_button] = true;
            mouseHeld[_button] = true;
        }

        /// <summary>
        /// Stand-in feed: the mouse button goes up this frame.
        /// </summary>
        public static void SetMouseButtonUp(int _button)
        {
            mouseHeld[_button] = false;
            mouseUp[_button] = true;
        }

        /// <summary>
        /// Stand-in feed: moves the mouse.
        /// </summary>
        public static void SetMousePosition(Vector3 _position)
        {
            mousePosition = _position;
        }

        /// <summary>
        /// Clears the one-frame flags (down and up); called by Engine.Frame after the frame's updates.
        /// </summary>
        internal static void EndFrame()
        {
            pressed.Clear();
            released.Clear();
            Array.Clear(mouseDown, 0, mouseDown.Length);
            Array.Clear(mouseUp, 0, mouseUp.Length);
        }

        private static void Clear()
        {
            EndFrame();
            held.Clear();
            Array.Clear(mouseHeld, 0, mouseHeld.Length);
            mousePosition = Vector3.zero;
            multiTouchEnabled = true;
        }

        private static KeyCode KeyFromName(string _name)
        {
            if (_name.Length == 1 && char.IsLetter(_name[0]))
            {
                return (KeyCode)char.ToLowerInvariant(_name[0]);
            }
            if (_name.Length == 1 && char.IsDigit(_name[0]))
            {
                return KeyCode.Alpha0 + (_name[0] - '0');
            }
            switch (_name)
            {
                case "escape": return KeyCode.Escape;
                case "tab": return KeyCode.Tab;
                case "return": return KeyCode.Return;
                case "space": return KeyCode.Space;
                case "backspace": return KeyCode.Backspace;
                case "delete": return KeyCode.Delete;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "left shift": return KeyCode.LeftShift;
                case "right shift": return KeyCode.RightShift;
                case "left ctrl": return KeyCode.LeftControl;
                case "right ctrl": return KeyCode.RightControl;
                case "left alt": return KeyCode.LeftAlt;
                case "right alt": return KeyCode.RightAlt;
                default: throw new ArgumentException("Input Key named: " + _name + " is unknown");
            }
        }
    }
}
