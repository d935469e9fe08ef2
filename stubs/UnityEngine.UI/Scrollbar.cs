// Stand-in for uGUI's UnityEngine.UI.Scrollbar: holds its value.
namespace UnityEngine.UI
{
    /// <summary>A scrollbar; only its position is kept.</summary>
    public class Scrollbar : Selectable
    {
        private float m_Value;

        /// <summary>Position, clamped to 0..1.</summary>
        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }
    }
}
