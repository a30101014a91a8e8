// Stand-in for UnityEngine.Rect: a rectangle from its lower left corner, as Sprite.Create takes.
namespace UnityEngine;

public struct Rect
{
    float x, y, width, height;

    public Rect(float x, float y, float width, float height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }

    public Vector2 center { get { return new Vector2(x + width / 2f, y + height / 2f); } }
}
