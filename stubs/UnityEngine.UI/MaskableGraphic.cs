// Stand-in for uGUI's UnityEngine.UI.MaskableGraphic: base of Image and Text (masking is not simulated).
namespace UnityEngine.UI
{
    /// <summary>A graphic that masks could clip; adds nothing in the stand-in.</summary>
    public abstract class MaskableGraphic : Graphic
    {
    }
}
