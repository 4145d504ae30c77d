// A stand-in for the Unity engine: time, the devices' input as the host sets it, cursor and application.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup => time;
    }

    /// <summary>P and the joystick buttons, in the engine's order.</summary>
    public enum KeyCode
    {
        P = 112,
        JoystickButton0 = 330,
        JoystickButton1 = 331,
        JoystickButton2 = 332,
        JoystickButton3 = 333,
        JoystickButton10 = 340
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> buttonsDown = new HashSet<string>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static string[] joysticks = new string[0];

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        public static string[] GetJoystickNames() => joysticks;
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Application
    {
        /// <summary>The host is a player, not the editor.</summary>
        public static bool isEditor => false;
    }
}
