// Stand-in for uGUI's UnityEngine.UI.LayoutGroup: base of the layout groups (no layout is computed).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Base of the layout groups.</summary>
    public abstract class LayoutGroup : UIBehaviour
    {
    }
}
