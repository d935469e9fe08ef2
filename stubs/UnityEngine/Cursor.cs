// Stand-in for UnityEngine.Cursor, CursorMode and Handheld (Unity engine core): the mouse cursor image and the phone's
// vibration do nothing but keep state.
namespace UnityEngine
{
    /// <summary>
    /// The mouse cursor.
    /// </summary>
    public static class Cursor
    {
        /// <summary>The image last set (kept only).</summary>
        internal static Texture2D texture;

        /// <summary>
        /// Sets the cursor image (kept only).
        /// </summary>
        public static void SetCursor(Texture2D _texture, Vector2 _hotspot, CursorMode _cursorMode)
        {
            texture = _texture;
        }
    }

    /// <summary>
    /// How the cursor is drawn.
    /// </summary>
    public enum CursorMode
    {
        /// <summary>By the platform.</summary>
        Auto,

        /// <summary>By the engine.</summary>
        ForceSoftware,
    }

    /// <summary>
    /// Handheld devices.
    /// </summary>
    public static class Handheld
    {
        /// <summary>
        /// Vibrates the device (no-op).
        /// </summary>
        public static void Vibrate()
        {
        }
    }
}
