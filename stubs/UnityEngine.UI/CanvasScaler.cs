// Stand-in for uGUI's UnityEngine.UI.CanvasScaler (no scaling is done).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Scales a canvas to the screen; holds nothing in the stand-in.</summary>
    public class CanvasScaler : UIBehaviour
    {
    }
}
