// Stand-in for UnityEngine.Sprite: a part of a texture.
namespace UnityEngine;

public sealed class Sprite : Object
{
    public Texture2D texture { get; private set; }
    public Rect textureRect { get; private set; }

    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
    {
        return new Sprite { texture = texture, textureRect = rect };
    }
}
