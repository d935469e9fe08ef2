// Stand-in for uGUI's UnityEngine.UI.Graphic: colour, material and raycast flag of a UI element (nothing is drawn).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Base of the drawable UI elements; keeps the state the code reads back.
    /// </summary>
    public abstract class Graphic : UIBehaviour
    {
        private static Material defaultGraphicMaterial;
        private Color m_Color = Color.white;
        private Material m_Material;

        /// <summary>Tint of the element (white by default).</summary>
        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        /// <summary>Whether the element catches pointer events (true by default).</summary>
        public virtual bool raycastTarget { get; set; } = true;

        /// <summary>The element's material; Unity's shared "Default UI Material" while none is set.</summary>
        public virtual Material material
        {
            get
            {
                if (m_Material != null)
                {
                    return m_Material;
                }
                if (defaultGraphicMaterial == null)
                {
                    defaultGraphicMaterial = new Material();
                    defaultGraphicMaterial.name = "Default UI Material";
                }
                return defaultGraphicMaterial;
            }
            set { m_Material = value; }
        }

        /// <summary>The element's RectTransform.</summary>
        public RectTransform rectTransform
        {
            get { return transform as RectTransform ?? GetComponent<RectTransform>(); }
        }
    }
}
