// Stand-in for uGUI's UnityEngine.UI.BaseMeshEffect: base of the mesh effects (nothing is drawn).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Base of Shadow and Outline.</summary>
    public abstract class BaseMeshEffect : UIBehaviour
    {
    }
}
