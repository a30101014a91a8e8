// Stand-in for UnityEngine.UI.Image: records the sprite shown.
namespace UnityEngine.UI;

public class Image : Graphic
{
    public Sprite sprite { get; set; }
}
