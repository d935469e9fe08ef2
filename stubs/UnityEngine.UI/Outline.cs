// Stand-in for uGUI's UnityEngine.UI.Outline: a Shadow drawn on four sides.
namespace UnityEngine.UI
{
    /// <summary>An outline effect; only its settings are kept.</summary>
    public class Outline : Shadow
    {
    }
}
