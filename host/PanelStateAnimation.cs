using UnityEngine;

namespace Host
{
    /// <summary>
    /// Stands in for an animator controller of a scene: each frame it shows the panel whose number
    /// (1, 2, ...) the animator's integer parameter holds and hides the others, as the controller's
    /// clips do with the panels' canvas groups (alpha, interaction and raycasts).
    /// </summary>
    public class PanelStateAnimation : MonoBehaviour
    {
        /// <summary>
        /// The animator whose parameter picks the panel.
        /// </summary>
        public Animator animator;

        /// <summary>
        /// The integer parameter's name.
        /// </summary>
        public string parameter;

        /// <summary>
        /// The panels, the first for the value 1.
        /// </summary>
        public CanvasGroup[] panels;

        private int shown;

        void Update()
        {
            int state = animator.GetInteger(parameter);
            if (state == shown)
            {
                return;
            }
            shown = state;
            for (int i = 0; i < panels.Length; i++)
            {
                bool on = i + 1 == state;
                panels[i].alpha = on ? 1f : 0f;
                panels[i].interactable = on;
                panels[i].blocksRaycasts = on;
            }
        }
    }
}
