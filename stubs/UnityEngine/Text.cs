// Stand-in for UnityEngine.UI.Text: records the text shown.
namespace UnityEngine.UI;

public class Text : Graphic
{
    public string text { get; set; } = "";
}
