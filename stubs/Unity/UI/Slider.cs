// Stand-in for Unity UI (uGUI) Slider: holds the value the game sets.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public virtual float value { get; set; }
    }
}
