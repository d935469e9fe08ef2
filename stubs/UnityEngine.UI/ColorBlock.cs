// Stand-in for uGUI's UnityEngine.UI.ColorBlock: the tints of a Selectable's states.
namespace UnityEngine.UI
{
    /// <summary>Tints a Selectable uses for its states.</summary>
    public struct ColorBlock
    {
        /// <summary>Tint when idle.</summary>
        public Color normalColor { get; set; }

        /// <summary>Tint under the pointer.</summary>
        public Color highlightedColor { get; set; }

        /// <summary>Tint while pressed.</summary>
        public Color pressedColor { get; set; }

        /// <summary>Tint when not interactable.</summary>
        public Color disabledColor { get; set; }

        /// <summary>Multiplier of the tints.</summary>
        public float colorMultiplier { get; set; }
    }
}
