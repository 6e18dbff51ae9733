// Stand-in for TextMesh Pro (TMPro): text components that hold their text like UnityEngine.UI.Text.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
