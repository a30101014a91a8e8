// Stand-in for UnityEngine.Renderer: the drawing settings the scripts set; nothing is drawn.
namespace UnityEngine;

public class Renderer : Component
{
    public bool enabled { get; set; } = true;
    public string sortingLayerName { get; set; } = "Default";
    public int sortingOrder { get; set; }
}
