// Stand-in for uGUI's UnityEngine.UI.VerticalLayoutGroup.
namespace UnityEngine.UI
{
    /// <summary>Lays children out in a column (not computed in the stand-in).</summary>
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
