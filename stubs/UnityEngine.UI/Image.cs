// Stand-in for uGUI's UnityEngine.UI.Image: holds its sprite and fill amount.
namespace UnityEngine.UI
{
    /// <summary>
    /// A UI image. Every image of this game comes from a scene or prefab, which gives it a sprite: it starts with a blank
    /// placeholder sprite (the scene loader leaves stand-in components alone).
    /// </summary>
    public class Image : MaskableGraphic
    {
        private Sprite m_Sprite = new Sprite();
        private float m_FillAmount = 1f;

        /// <summary>The sprite shown.</summary>
        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        /// <summary>Filled part, clamped to 0..1 (1 by default).</summary>
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }
}
