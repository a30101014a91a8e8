// Stand-in for UnityEngine.UI.Selectable: whether a UI control can be pressed, and its sprites per state.
namespace UnityEngine.UI;

public class Selectable : Behaviour
{
    public bool interactable { get; set; } = true;
    public SpriteState spriteState { get; set; }
}
