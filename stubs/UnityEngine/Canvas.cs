// Stand-in for UnityEngine.Canvas and CanvasGroup (Unity UI module): keep the state that the code reads back.
namespace UnityEngine
{
    /// <summary>
    /// The root of a UI (draws nothing).
    /// </summary>
    public sealed class Canvas : Behaviour
    {
        /// <summary>The camera the canvas is drawn for.</summary>
        public Camera worldCamera { get; set; }
    }

    /// <summary>
    /// Alpha and interaction settings for a UI subtree.
    /// </summary>
    public sealed class CanvasGroup : Behaviour
    {
        /// <summary>Opacity 0..1.</summary>
        public float alpha { get; set; } = 1f;

        /// <summary>Whether the elements below take input.</summary>
        public bool interactable { get; set; } = true;

        /// <summary>Whether the elements below catch pointer rays.</summary>
        public bool blocksRaycasts { get; set; } = true;

        /// <summary>Whether parent groups are ignored.</summary>
        public bool ignoreParentGroups { get; set; }
    }
}
