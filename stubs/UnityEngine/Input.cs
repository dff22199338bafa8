// Stand-in for Unity's Input, KeyCode and TouchScreenKeyboard: the touch screen is driven by StandInPlayer.Tap.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Tab = 9,
        Return = 13,
        Escape = 27,
        KeypadEnter = 271
    }

    /// <summary>
    /// Pointer and key state of the current frame. Presses are queued with the internal setters and
    /// applied one change per button per frame at the frame's start, so a down and its up always fall
    /// on different frames.
    /// </summary>
    public class Input
    {
        private const int BUTTON_COUNT = 3;
        private static readonly bool[] sz_Held = new bool[BUTTON_COUNT];
        private static readonly bool[] sz_Down = new bool[BUTTON_COUNT];
        private static readonly bool[] sz_Up = new bool[BUTTON_COUNT];
        private static readonly List<KeyValuePair<int, bool>> sz_PendingButtons = new List<KeyValuePair<int, bool>>();
        private static readonly List<KeyCode> sz_PendingKeys = new List<KeyCode>();
        private static readonly HashSet<KeyCode> sz_KeysDown = new HashSet<KeyCode>();
        private static Vector3 sz_MousePosition;

        public static bool multiTouchEnabled { get; set; } = true;

        /// <summary>The pointer in screen pixels (origin bottom left).</summary>
        public static Vector3 mousePosition
        {
            get { return sz_MousePosition; }
        }

        /// <summary>One touch while button 0 is held.</summary>
        public static int touchCount
        {
            get { return sz_Held[0] ? 1 : 0; }
        }

        public static bool GetMouseButton(int _button)
        {
            return _button >= 0 && _button < BUTTON_COUNT && sz_Held[_button];
        }

        public static bool GetMouseButtonDown(int _button)
        {
            return _button >= 0 && _button < BUTTON_COUNT && sz_Down[_button];
        }

        public static bool GetMouseButtonUp(int _button)
        {
            return _button >= 0 && _button < BUTTON_COUNT && sz_Up[_button];
        }

        public static bool GetKeyDown(KeyCode _key)
        {
            return sz_KeysDown.Contains(_key);
        }

        internal static void SetMousePosition(Vector3 _position)
        {
            sz_MousePosition = _position;
        }

        /// <summary>Queues a press (true) or release (false) of a mouse button for a coming frame.</summary>
        internal static void SetMouseButton(int _button, bool _pressed)
        {
            sz_PendingButtons.Add(new KeyValuePair<int, bool>(_button, _pressed));
        }

        /// <summary>Queues a key press: GetKeyDown answers true during the next frame.</summary>
        internal static void PressKey(KeyCode _key)
        {
            sz_PendingKeys.Add(_key);
        }

        /// <summary>Whether queued button changes are still waiting for their frame.</summary>
        internal static bool HasPendingChanges
        {
            get { return sz_PendingButtons.Count > 0 || sz_PendingKeys.Count > 0; }
        }

        internal static void BeginFrame()
        {
            bool[] changed = new bool[BUTTON_COUNT];
            for (int i = 0; i < BUTTON_COUNT; i++)
            {
                sz_Down[i] = false;
                sz_Up[i] = false;
            }
            for (int i = 0; i < sz_PendingButtons.Count; i++)
            {
                int button = sz_PendingButtons[i].Key;
                if (changed[button])
                {
                    continue;
                }
                changed[button] = true;
                bool pressed = sz_PendingButtons[i].Value;
                sz_Down[button] = pressed && !sz_Held[button];
                sz_Up[button] = !pressed && sz_Held[button];
                sz_Held[button] = pressed;
                sz_PendingButtons.RemoveAt(i);
                i--;
            }
            sz_KeysDown.Clear();
            sz_KeysDown.UnionWith(sz_PendingKeys);
            sz_PendingKeys.Clear();
        }

        internal static void Clear()
        {
            sz_PendingButtons.Clear();
            sz_PendingKeys.Clear();
            sz_KeysDown.Clear();
            for (int i = 0; i < BUTTON_COUNT; i++)
            {
                sz_Held[i] = false;
                sz_Down[i] = false;
                sz_Up[i] = false;
            }
        }
    }

    public enum TouchScreenKeyboardType
    {
        Default = 0,
        ASCIICapable = 1,
        NumbersAndPunctuation = 2,
        URL = 3,
        NumberPad = 4,
        PhonePad = 5,
        NamePhonePad = 6,
        EmailAddress = 7
    }

    /// <summary>The on-screen keyboard; there is none here, so it opens and waits holding its text.</summary>
    public class TouchScreenKeyboard
    {
        public static bool hideInput { get; set; }

        private TouchScreenKeyboard(string _text)
        {
            text = _text ?? string.Empty;
            active = true;
        }

        public string text { get; set; }

        public bool active { get; set; }

        public bool done { get; private set; }

        public static TouchScreenKeyboard Open(string _text, TouchScreenKeyboardType _keyboardType = TouchScreenKeyboardType.Default, bool _autocorrection = true, bool _multiline = false, bool _secure = false, bool _alert = false, string _textPlaceholder = "")
        {
            return new TouchScreenKeyboard(_text);
        }
    }
}
