// Stand-in for TextMesh Pro's TextMeshProUGUI (not the engine): the UI text component.
namespace TMPro
{
    /// <summary>
    /// Text shown on a UI canvas.
    /// </summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
