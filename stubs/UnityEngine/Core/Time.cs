// Stand-in of the Unity engine: Time (real clock scaled by timeScale), Input (fed by the host), KeyCode, Random.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        static Stopwatch s_Clock = Stopwatch.StartNew();
        static double s_LastReal;
        internal static double s_Time, s_FixedTime, s_Delta;
        internal static bool s_InFixed;
        static int s_Frame;

        internal static void Reset()
        {
            s_Clock = Stopwatch.StartNew();
            s_LastReal = s_Time = s_FixedTime = s_Delta = 0;
            s_InFixed = false; s_Frame = 0;
            timeScale = 1f; fixedDeltaTime = 0.02f; maximumDeltaTime = 0.3333333f;
        }
        internal static void BeginFrame()
        {
            double now = s_Clock.Elapsed.TotalSeconds;
            double real = Math.Min(now - s_LastReal, maximumDeltaTime);
            s_LastReal = now;
            s_Delta = real * timeScale;
            s_Time += s_Delta;
            s_Frame++;
        }

        public static float time => (float)timeAsDouble;
        public static double timeAsDouble => s_InFixed ? s_FixedTime : s_Time;
        public static float deltaTime => s_InFixed ? fixedDeltaTime : (float)s_Delta;
        /// <summary>
        /// Unity smooths deltaTime over recent frames, but this stub returns the current frame's
        /// deltaTime unchanged.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount => s_Frame;
        public static float realtimeSinceStartup => (float)s_Clock.Elapsed.TotalSeconds;
        public static double realtimeSinceStartupAsDouble => s_Clock.Elapsed.TotalSeconds;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> s_Pending = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>();
        internal static void Reset() { s_Pending.Clear(); s_Down.Clear(); }
        internal static void BeginFrame() { s_Down = s_Pending; s_Pending = new HashSet<KeyCode>(); }
        internal static void EndFrame() { s_Down.Clear(); }

        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        /// <summary>
        /// Like GetKeyDown, this is true only in a frame the host fed the key, whereas Unity's
        /// GetKey stays true on every frame the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => s_Down.Contains(key);
        /// <summary>
        /// In this stub this is always false, while Unity returns true in the frame the key is
        /// released.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool GetKeyDown(string name) => s_Down.Contains(Parse(name));
        public static bool anyKey => s_Down.Count > 0;
        public static bool GetMouseButtonDown(int button) => s_Down.Contains(KeyCode.Mouse0 + button);
        public static Vector3 mousePosition => Engine.MousePosition;
        /// <summary>
        /// In this stub this is always 0 for any axis name, while Unity returns the value of the
        /// configured axis.
        /// </summary>
        public static float GetAxis(string axisName) => 0f;
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");

        static KeyCode Parse(string name)
        {
            switch (name)
            {
                case "return": return KeyCode.Return;
                case "enter": return KeyCode.KeypadEnter;
                case "escape": return KeyCode.Escape;
                case "space": return KeyCode.Space;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
            }
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            // An unknown name gives KeyCode.None here, where Unity's GetKeyDown(string) throws an
            // ArgumentException.
            return Enum.TryParse(name, true, out KeyCode k) ? k : KeyCode.None;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Percent = 37, Ampersand = 38, Quote = 39,
        LeftParen = 40, RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270,
        KeypadEnter = 271, KeypadEquals = 272,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304,
        RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    public static class Random
    {
        static System.Random s_Rng = new System.Random();
        public static void InitState(int seed) { s_Rng = new System.Random(seed); }
        public static int Range(int min, int max) => max <= min ? min : s_Rng.Next(min, max);
        /// <summary>
        /// NextDouble stays below 1, so this stub never returns max, while Unity's float Range can
        /// return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)s_Rng.NextDouble() * (max - min);
    }
}
