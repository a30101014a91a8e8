// Stand-in for UnityEngine.UI.SpriteState: the sprites a control shows when pressed or disabled.
namespace UnityEngine.UI;

public struct SpriteState
{
    public Sprite pressedSprite { get; set; }
    public Sprite disabledSprite { get; set; }
}
