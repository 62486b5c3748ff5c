// Stand-in for Unity's UI: Text, Toggle and Selectable, printing what the screen would show.
namespace UnityEngine.UI
{
    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public sealed class Toggle : Selectable
    {
        bool on;
        public bool isOn { get => on; set { if (on != value) Engine.Trace($"Toggle {name}: {(value ? "on" : "off")}"); on = value; } }
    }

    public sealed class Text : Behaviour
    {
        string shown = "";
        public string text
        {
            get => shown;
            set { if (shown != value) Engine.Trace($"Text {name}: \"{value}\""); shown = value; }
        }
    }
}
