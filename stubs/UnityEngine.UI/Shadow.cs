// Stand-in for uGUI's UnityEngine.UI.Shadow: holds its colour and distance.
namespace UnityEngine.UI
{
    /// <summary>A drop shadow effect; only its settings are kept.</summary>
    public class Shadow : BaseMeshEffect
    {
        /// <summary>Colour of the shadow (half-transparent black by default).</summary>
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);

        /// <summary>Offset of the shadow (1, -1 by default).</summary>
        public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);

        /// <summary>Whether the graphic's alpha multiplies the shadow's (true by default).</summary>
        public bool useGraphicAlpha { get; set; } = true;
    }
}
