// Stand-in for UnityEngine.Rect: a rectangle, as Sprite.Create takes.
namespace UnityEngine;

public struct Rect
{
    public Rect(float x, float y, float width, float height) { }
}
