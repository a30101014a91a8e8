// Stand-in for UnityEngine.UI.SpriteState: the sprites a control shows when highlighted, pressed or disabled.
namespace UnityEngine.UI;

public struct SpriteState
{
    public Sprite highlightedSprite { get; set; }
    public Sprite pressedSprite { get; set; }
    public Sprite disabledSprite { get; set; }
}
