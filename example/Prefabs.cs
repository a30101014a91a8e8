// The prefabs that the scenes instantiate: the bee (player pool), the level select button and the water splash.
using UnityEngine;
using UnityEngine.UI;

public static class Prefabs
{
    /// <summary>
    /// True only while Make runs; the finally resets it even when building a prefab throws.
    /// </summary>
    internal static bool making;

    /// <summary>
    /// Builds the bee, level button and splash prefabs once and stores them in GameScenes' fields,
    /// where the scenes take them to instantiate.
    /// </summary>
    public static void Make()
    {
        making = true;
        try
        {
            GameScenes.beePrefab = Bee();
            GameScenes.levelButtonPrefab = LevelButton();
            GameScenes.splashPrefab = Splash();
        }
        finally
        {
            making = false;
        }
    }

    /// <summary>
    /// The bee: child 0 holds its sprites (PlayerAnimationFade, the Animator), child 1 the magnet effect.
    /// </summary>
    private static GameObject Bee()
    {
        GameObject bee = Engine.CreatePrefab("Bee");
        bee.tag = "Player";

        // The Rigidbody2D, Animator and magnet effect created here are handed to the scripts added
        // below through those scripts' fields.
        Rigidbody2D body = bee.AddComponent<Rigidbody2D>();
        body.mass = 10f;
        bee.AddComponent<CircleCollider2D>().radius = 0.4f;

        GameObject sprites = GameScenes.New("BeeSprites", bee);
        Animator animator = sprites.AddComponent<Animator>();
        sprites.AddComponent<PlayerAnimationFade>();
        // The higher sorting order draws the wings in front of the body.
        GameScenes.New("Body", sprites).AddComponent<SpriteRenderer>().sortingOrder = 1;
        GameScenes.New("Wings", sprites).AddComponent<SpriteRenderer>().sortingOrder = 2;

        GameObject magnetEffect = GameScenes.New("MagnetEffect", bee);
        magnetEffect.AddComponent<SpriteRenderer>();
        magnetEffect.SetActive(false);

        PlayerAnimationController animation = bee.AddComponent<PlayerAnimationController>();
        animation.animator = animator;
        // deathAnimationTime and bounceForce are set on the prefab itself, so every bee
        // instantiated from it starts with 1 and 500.
        animation.deathAnimationTime = 1f;

        PlayerMovement movement = bee.AddComponent<PlayerMovement>();
        movement.rigidbody2DObject = body;
        movement.playerAnimationController = animation;

        // PlayerMagnetForce gets the magnet effect child, which starts inactive, through its
        // magentEffect field.
        bee.AddComponent<PlayerMagnetForce>().magentEffect = magnetEffect;
        bee.AddComponent<PlayerBounce>().bounceForce = 500f;
        bee.AddComponent<PlayerChangeSize>();
        bee.AddComponent<PlayerHitSpikedObject>();
        bee.AddComponent<PlayerHitSpikedStickObject>();
        bee.AddComponent<PlayerHitWaterObject>();
        bee.AddComponent<PlayerStuckInStick>();
        return bee;
    }

    private static GameObject LevelButton()
    {
        GameObject button = Engine.CreatePrefab("LevelButton");
        // AddComponent swaps the object's plain Transform for this RectTransform, keeping it at
        // the same component position.
        button.AddComponent<RectTransform>();
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        // The number label is created as a child named LevelNumber and assigned to
        // levelNumberText.
        button.AddComponent<UiLevelSelectButton>().levelNumberText = GameScenes.Label("LevelNumber", button);
        return button;
    }

    // A splash hides itself at the end of its animation (DisableAfterAnimation.SetObjectActive).
    private static GameObject Splash()
    {
        GameObject splash = Engine.CreatePrefab("Splash");
        splash.AddComponent<SpriteRenderer>();
        splash.AddComponent<Animator>();
        splash.AddComponent<DisableAfterAnimation>();
        return splash;
    }
}
