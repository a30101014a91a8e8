// Stand-in for UnityEngine.UI.Graphic: the colour shared by UI images and texts.
namespace UnityEngine.UI;

public class Graphic : Behaviour
{
    public Color color { get; set; } = Color.white;
}
