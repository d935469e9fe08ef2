// Stand-in for uGUI's UnityEngine.UI.RectMask2D (no clipping is done).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Clips children to a rectangle; only its enabled state matters in the stand-in.</summary>
    public class RectMask2D : UIBehaviour
    {
    }
}
