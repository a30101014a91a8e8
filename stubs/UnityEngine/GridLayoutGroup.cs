// Stand-in for UnityEngine.UI.GridLayoutGroup: records the cell size.
namespace UnityEngine.UI;

public class GridLayoutGroup : Behaviour
{
    public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
}
