// Stand-in for uGUI's UnityEngine.EventSystems.BaseRaycaster: base of GraphicRaycaster (holds no state here).
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Base of the raycasters; the stand-in casts no rays (the host picks objects by path).
    /// </summary>
    public abstract class BaseRaycaster : UIBehaviour
    {
    }
}
