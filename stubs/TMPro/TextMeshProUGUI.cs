// Stand-in for TextMesh Pro's UI text: keeps the text and colour it is given.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text { get; set; } = "";
    }
}
