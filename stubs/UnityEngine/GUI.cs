// Stand-in for Unity's immediate-mode GUI (UnityEngine.GUI, GUILayout, GUILayoutOption, GUIStyle, GUIStyleState,
// TextAnchor): nothing is drawn; GUI keeps the texts of the labels drawn in the last frame; styles keep their state.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Immediate-mode GUI drawing: draws nothing, keeps the last frame's label texts.
    /// </summary>
    public class GUI
    {
        private static readonly List<string> drawn = new List<string>();
        private static int drawnFrame = -1;

        static GUI()
        {
            Engine.Resetting += () => drawn.Clear();
        }

        /// <summary>
        /// The texts of the labels drawn in the last frame, in drawing order (the host's `show` prints them).
        /// </summary>
        public static List<string> Drawn => drawnFrame == Time.frameCount ? drawn : new List<string>();

        /// <summary>
        /// Draws a label: keeps its text for this frame.
        /// </summary>
        public static void Label(Rect _position, string _text, GUIStyle _style)
        {
            if (drawnFrame != Time.frameCount)
            {
                drawn.Clear();
                drawnFrame = Time.frameCount;
            }
            drawn.Add(_text);
        }
    }

    /// <summary>
    /// Immediate-mode GUI auto-layout (draws nothing).
    /// </summary>
    public class GUILayout
    {
        /// <summary>Begins an area (no-op).</summary>
        public static void BeginArea(Rect _screenRect)
        {
        }

        /// <summary>Ends an area (no-op).</summary>
        public static void EndArea()
        {
        }

        /// <summary>Begins a vertical group (no-op).</summary>
        public static void BeginVertical(params GUILayoutOption[] _options)
        {
        }

        /// <summary>Ends a vertical group (no-op).</summary>
        public static void EndVertical()
        {
        }

        /// <summary>Begins a horizontal group (no-op).</summary>
        public static void BeginHorizontal(params GUILayoutOption[] _options)
        {
        }

        /// <summary>Ends a horizontal group (no-op).</summary>
        public static void EndHorizontal()
        {
        }

        /// <summary>Flexible space (no-op).</summary>
        public static void FlexibleSpace()
        {
        }

        /// <summary>Fixed space (no-op).</summary>
        public static void Space(float _pixels)
        {
        }

        /// <summary>Draws a label (no-op).</summary>
        public static void Label(string _text, params GUILayoutOption[] _options)
        {
        }

        /// <summary>A fixed width option.</summary>
        public static GUILayoutOption Width(float _width) => new GUILayoutOption();

        /// <summary>A fixed height option.</summary>
        public static GUILayoutOption Height(float _height) => new GUILayoutOption();
    }

    /// <summary>
    /// A layout option for GUILayout.
    /// </summary>
    public sealed class GUILayoutOption
    {
    }

    /// <summary>
    /// A GUI style.
    /// </summary>
    public sealed class GUIStyle
    {
        /// <summary>Text alignment.</summary>
        public TextAnchor alignment { get; set; }

        /// <summary>Font size.</summary>
        public int fontSize { get; set; }

        /// <summary>The normal state.</summary>
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    /// <summary>
    /// One state of a GUI style.
    /// </summary>
    public sealed class GUIStyleState
    {
        /// <summary>Text colour.</summary>
        public Color textColor { get; set; }
    }

    /// <summary>
    /// Where text sits in its box.
    /// </summary>
    public enum TextAnchor
    {
        /// <summary>Upper left.</summary>
        UpperLeft,

        /// <summary>Upper centre.</summary>
        UpperCenter,

        /// <summary>Upper right.</summary>
        UpperRight,

        /// <summary>Middle left.</summary>
        MiddleLeft,

        /// <summary>Middle centre.</summary>
        MiddleCenter,

        /// <summary>Middle right.</summary>
        MiddleRight,

        /// <summary>Lower left.</summary>
        LowerLeft,

        /// <summary>Lower centre.</summary>
        LowerCenter,

        /// <summary>Lower right.</summary>
        LowerRight,
    }
}
