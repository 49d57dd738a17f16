// Stand-in for TextMeshPro's UI text component.
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        public string text { get; set; } = "";
        public float fontSize { get; set; } = 36;
        public bool autoSizeTextContainer { get; set; }
    }
}
