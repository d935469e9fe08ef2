// Stand-in for uGUI's UnityEngine.UI.Text: holds its string and font.
namespace UnityEngine.UI
{
    /// <summary>A UI label.</summary>
    public class Text : MaskableGraphic
    {
        private Font m_Font;
        [SerializeField] private string m_Text = "";

        /// <summary>The text shown (null reads back as "").</summary>
        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        /// <summary>The font used.</summary>
        public Font font
        {
            get { return m_Font; }
            set { m_Font = value; }
        }
    }
}
