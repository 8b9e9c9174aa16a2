// Stand-in for Unity UI (uGUI) Graphic and MaskableGraphic: the base of every drawn UI element; here it only keeps its color.
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public class MaskableGraphic : Graphic
    {
    }
}
