// Stand-in for Unity UI (uGUI) Slider: keeps a value clamped between minValue and maxValue.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public float minValue = 0f;
        public float maxValue = 1f;
        [SerializeField] protected float m_Value;

        public virtual float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp(value, minValue, maxValue); }
        }
    }
}
