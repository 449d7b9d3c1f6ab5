// Stand-in for TextMesh Pro's text component (TMPro.TMP_Text): the text the scripts read and set.
namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text = "";
    }
}
