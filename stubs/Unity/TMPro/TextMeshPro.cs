// Stand-in for TextMeshPro (TMPro): text components that keep the string they show (the host prints it).
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = "";

        public virtual string text
        {
            get { return m_text; }
            set { m_text = value ?? ""; }
        }
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
