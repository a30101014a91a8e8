// Stand-in for UnityEngine.SpriteRenderer: records the sprite, colour and flip.
namespace UnityEngine;

public class SpriteRenderer : Renderer
{
    public Sprite sprite { get; set; }
    public Color color { get; set; } = Color.white;
    public bool flipY { get; set; }
}
