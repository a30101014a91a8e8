// Stand-in for UnityEngine.RectTransform: a UI transform that records its anchored position.
namespace UnityEngine;

public class RectTransform : Transform
{
    public Vector2 anchoredPosition { get; set; }
}
