// Stand-in for uGUI's UnityEngine.UI.HorizontalOrVerticalLayoutGroup: holds its child-control flags.
namespace UnityEngine.UI
{
    /// <summary>Base of the horizontal and vertical layout groups; only the flags are kept.</summary>
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        /// <summary>Whether the group sets its children's widths.</summary>
        public bool childControlWidth { get; set; } = true;

        /// <summary>Whether the group sets its children's heights.</summary>
        public bool childControlHeight { get; set; } = true;

        /// <summary>Whether children widen to fill the group.</summary>
        public bool childForceExpandWidth { get; set; } = true;

        /// <summary>Whether children heighten to fill the group.</summary>
        public bool childForceExpandHeight { get; set; } = true;
    }
}
