// Stand-in for Unity UI (uGUI) InputField: keeps the text the player typed (the host's `type` command sets it).
using UnityEngine;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [SerializeField] protected string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }
}
