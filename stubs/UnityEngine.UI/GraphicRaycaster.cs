// Stand-in for uGUI's UnityEngine.UI.GraphicRaycaster (no rays are cast; the host picks objects by path).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Raycaster of a canvas; holds nothing in the stand-in.</summary>
    public class GraphicRaycaster : BaseRaycaster
    {
    }
}
