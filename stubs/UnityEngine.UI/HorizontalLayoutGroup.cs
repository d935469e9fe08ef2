// Stand-in for uGUI's UnityEngine.UI.HorizontalLayoutGroup.
namespace UnityEngine.UI
{
    /// <summary>Lays children out in a row (not computed in the stand-in).</summary>
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
