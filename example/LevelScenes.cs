// Build scenes 3 to 6: the tutorial (level 0) and levels 1 to 3, loaded on top of the core scene.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every level starts with the bee at (0, 0) on a platform and the camera at x 10, y 0. Held, a bee
/// climbs to just under the top barrier (y about 4.9) and flies forward; released, it sinks onto
/// whatever lies below, or off the screen. Layer 8 is the ground that crawl spiders follow.
/// </summary>
public static class LevelScenes
{
    private const int GroundLayer = 8;

    internal static void BuildTutorial()
    {
        Platform(5f);
        SpikedWall("SpikedWall", 40f, -7f, 20f);
        Water(70f, 20f, false);
    }

    /// <summary>
    /// Level 1 holds one of everything, left to right. Along the held bee's path (y about 4.9): sound
    /// triggers (x 20, 22), bird (25), burr (30), animation trigger (40), spider trigger box (45),
    /// dragonfly (80), breakable stick (110). Below it, where a released bee falls: spikes (35 to 55),
    /// spider 1 on its branch (54 to 70), spiked stick (72 to 82), mantis (95), rock on its ledge
    /// (105), spider 2 by distance (118 to 128), water (130 to 170). Camera blocks: speed (15), music
    /// (120, and back at 160), zoom (140), height (180 to 200).
    /// </summary>
    internal static void BuildForest()
    {
        Platform(5f);
        Decor();

        GameObject speed = GameScenes.CameraBlock("CameraSpeedBlock", 15f, "CameraSpeedBlock");
        CameraSpeedBlock speedBlock = speed.AddComponent<CameraSpeedBlock>();
        speedBlock.targetSpeedOfCameraHigh = 3f;
        speedBlock.smoothnessOfChange = 0.05f;

        GameObject soundTrigger = GameScenes.New("SoundTrigger", null, 20f, 0f);
        GameScenes.Box(soundTrigger, 1f, 20f, true);
        soundTrigger.AddComponent<PlaySoundFromTrigger>().soundToPlayWhenTriggered = GameScenes.Sound(soundTrigger);

        GameObject buzzTrigger = GameScenes.New("BuzzTrigger", null, 22f, 0f);
        GameScenes.Box(buzzTrigger, 1f, 20f, true);
        PlaySoundWhenEnterTriggerTag buzz = buzzTrigger.AddComponent<PlaySoundWhenEnterTriggerTag>();
        buzz.TagToGetTriggeredBy = "Player";
        buzz.audioSource = GameScenes.Sound(buzzTrigger);

        // Its animation's events call PlayAudioFromAnimationEvent 0 and SetSoundStop 0.
        GameObject bird = GameScenes.New("Bird", null, 25f, 0f);
        GameScenes.Box(bird, 2f, 20f, true);
        bird.AddComponent<BirdEnemy>().animator = bird.AddComponent<Animator>();
        AudioSource birdCall = GameScenes.Sound(bird);
        bird.AddComponent<PlaySoundFromAnimationEvent>().audioToPlay = new List<AudioSource> { birdCall };
        bird.AddComponent<StopSoundFromAnimationEvent>().audioSource = birdCall;

        GameObject burr = GameScenes.New("Burr", null, 30f, 4.9f);
        burr.AddComponent<Rigidbody2D>().isKinematic = true;
        CircleCollider2D burrCollider = burr.AddComponent<CircleCollider2D>();
        burrCollider.isTrigger = true;
        burr.AddComponent<SpriteRenderer>();
        FixedJoint2D burrJoint = burr.AddComponent<FixedJoint2D>();
        burrJoint.enabled = false;
        burr.AddComponent<BurrEnemy>().fixedJointBurr2D = burrJoint;

        SpikedWall("SpikedWall", 45f, -7f, 20f);

        GameObject leafTrap = GameScenes.New("LeafTrap", null, 40f, 0f);
        GameScenes.Box(leafTrap, 1f, 20f, true);
        AnimationTriggerHit leafHit = leafTrap.AddComponent<AnimationTriggerHit>();
        leafHit.animator = leafTrap.AddComponent<Animator>();
        leafHit.triggerToActivate = "Hit";

        CrawlSpiderEnemy spider = Spider("CrawlSpider", 62f, 68f, true);
        GameObject spiderTrigger = GameScenes.New("SpiderTriggerBox", null, 45f, 0f);
        GameScenes.Box(spiderTrigger, 1f, 20f, true);
        spiderTrigger.AddComponent<CrawlSpiderEnemyTriggerBox>().spiderToActivate = spider;

        DragonFly(80f, 4.9f);

        GameObject spikedStick = GameScenes.New("SpikedStick", null, 77f, -6f, "SpikedWallStickObject");
        GameScenes.Box(spikedStick, 10f, 1f, false);
        spikedStick.AddComponent<AnalyticsReportEnemy>().analyticsReportName = "SpikedStick";

        GameObject mantis = GameScenes.New("Mantis", null, 95f, -4f);
        GameScenes.Box(mantis, 0.4f, 3f, false);
        mantis.AddComponent<EnemyMantis>().animator = mantis.AddComponent<Animator>();
        ObjectRotate mantisSwing = mantis.AddComponent<ObjectRotate>();
        mantisSwing.rotation = new Vector3(0f, 0f, 1f);
        mantisSwing.speedOfRotation = 3f;

        // Its sprite is the right half of a texture shared with another, as in an atlas; its middle pixel is yellow.
        GameObject crabSpider = GameScenes.New("FlowerCrabSpider", null, 100f, -6f);
        SpriteRenderer flower = crabSpider.AddComponent<SpriteRenderer>();
        Texture2D atlas = GameScenes.Blank("Flowers", Color.white, Color.white, Color.white, Color.white, new Color(1f, 0.92f, 0.016f, 1f), Color.white).texture;
        flower.sprite = Sprite.Create(atlas, new Rect(3f, 0f, 3f, 1f), new Vector2(0.5f, 0.5f));
        flower.sprite.name = "Flower";
        crabSpider.AddComponent<FlowerCrabSpider>().SpriteRenderer = flower;

        GameObject ledge = GameScenes.New("RockLedge", null, 105f, -3f);
        GameScenes.Box(ledge, 4f, 0.5f, false);
        GameObject rock = GameScenes.New("Rock", null, 105f, 0f);
        Rigidbody2D rockBody = rock.AddComponent<Rigidbody2D>();
        rock.AddComponent<CircleCollider2D>();
        PlaySoundOnImpact impact = rock.AddComponent<PlaySoundOnImpact>();
        impact.rigidbody2d = rockBody;
        impact.hitForceThresholdToPlaySound = 5f;
        impact.rollSound = GameScenes.Sound(rock);
        impact.crashSound = GameScenes.Sound(rock);

        BreakableStick(110f);

        GameObject musicBlock = GameScenes.CameraBlock("CameraMusicBlock", 120f, "CameraMusicBlock");
        musicBlock.AddComponent<CameraMusicBlock>().musicToChangeTo = Resources.Load("Music/Song_Swamp") as AudioClip;

        Spider("CrawlSpiderByDistance", 123f, 126f, false).distanceToActiviate = 10f;

        Water(150f, 40f, true);
        GameObject waterfall = GameScenes.New("Waterfall", null, 150f, 0f);
        waterfall.AddComponent<PlaySoundWhenOnScreen>().soundToPlayOnScreen = GameScenes.Sound(waterfall, null, true);

        GameObject zoom = GameScenes.CameraBlock("CameraZoomBlock", 140f, "CameraZoomBlock");
        CameraZoomBlock zoomBlock = zoom.AddComponent<CameraZoomBlock>();
        zoomBlock.targetFOVOfCamera = 5f;
        zoomBlock.smoothnessOfChange = 0.05f;

        // No clip: back to the level's own song.
        GameScenes.CameraBlock("CameraMusicBlockBack", 160f, "CameraMusicBlock").AddComponent<CameraMusicBlock>();

        GameObject height = GameScenes.CameraBlock("CameraHeightBlock", 185f, "CameraHeightBlock");
        CameraHeightBlock heightBlock = height.AddComponent<CameraHeightBlock>();
        heightBlock.startHeightObject = GameScenes.New("HeightStart", null, 180f, 0f);
        heightBlock.endHeightObject = GameScenes.New("HeightEnd", null, 200f, 2f);
        heightBlock.animationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    }

    internal static void BuildSwamp()
    {
        Platform(5f);
        MenuSpawnPoints();
        Water(50f, 30f, true);
    }

    internal static void BuildHive()
    {
        Platform(5f);
        MenuSpawnPoints();
        SpikedWall("SpikedWall", 40f, -7f, 20f);
    }

    // The start platform under the bee's spawn point (0, 0); its top is at y -0.5.
    private static void Platform(float x)
    {
        GameScenes.Box(GameScenes.New("Platform", null, x, -1f), 20f, 1f, false);
    }

    // Where SpawnRandomPlayers puts bees when the level is behind the menu.
    private static void MenuSpawnPoints()
    {
        for (int i = 0; i < 4; i++)
            GameScenes.New("MenuSpawnPos" + i, null, 2f + 2f * i, 1f, "RandomPlayerMenuSpawnPos");
    }

    private static void SpikedWall(string name, float x, float y, float width)
    {
        GameObject wall = GameScenes.New(name, null, x, y, "SpikedWallObject");
        GameScenes.Box(wall, width, 2f, false);
        wall.AddComponent<AnalyticsReportEnemy>().analyticsReportName = name;
    }

    // The surface (tag WaterVisualObject) splashes; the deep water under it (WaterEnemyObject) kills.
    private static void Water(float x, float width, bool withSurface)
    {
        if (withSurface)
        {
            GameObject surface = GameScenes.New("WaterSurface", null, x, -5.5f, "WaterVisualObject");
            GameScenes.Box(surface, width, 1f, true);
            Water water = surface.AddComponent<Water>();
            water.width = width;
            surface.AddComponent<WaterDetector>();
        }
        GameObject deep = GameScenes.New("WaterDeep", null, x, -7f, "WaterEnemyObject");
        GameScenes.Box(deep, width, 2f, true);
    }

    // A spider on a branch of layer 8, with four anchors that feel the branch below.
    private static CrawlSpiderEnemy Spider(string name, float branchX, float x, bool useTriggerBox)
    {
        GameObject branch = GameScenes.New(name + "Branch", null, branchX, -4f);
        branch.layer = GroundLayer;
        GameScenes.Box(branch, useTriggerBox ? 16f : 10f, 0.5f, false);

        GameObject spiderObject = GameScenes.New(name, null, x, -3.5f);
        CrawlSpiderEnemy spider = spiderObject.AddComponent<CrawlSpiderEnemy>();
        spider.spiderSpriteRenderer = spiderObject.AddComponent<SpriteRenderer>();
        spider.crawlSound = GameScenes.Sound(spiderObject);
        spider.useTriggerBox = useTriggerBox;
        spider.layerMask = 1 << GroundLayer;
        spider.anchorRig = GameScenes.New("AnchorRig", spiderObject);
        spider.anchor1 = GameScenes.New("Anchor1", spider.anchorRig, -0.6f, 0f);
        spider.anchor2 = GameScenes.New("Anchor2", spider.anchorRig, -0.2f, 0f);
        spider.anchor3 = GameScenes.New("Anchor3", spider.anchorRig, 0.2f, 0f);
        spider.anchor4 = GameScenes.New("Anchor4", spider.anchorRig, 0.6f, 0f);
        return spider;
    }

    // It looks left from 5 units ahead of its body; nothing may stand in the 20 units before it.
    private static void DragonFly(float x, float y)
    {
        GameObject dragonFlyObject = GameScenes.New("DragonFly", null, x, y);
        DragonFlyEnemy dragonFly = dragonFlyObject.AddComponent<DragonFlyEnemy>();
        dragonFly.animatorDragonFly = GameScenes.New("DragonFlyBody", dragonFlyObject).AddComponent<Animator>();
        dragonFly.animatorDragonFlyFrames = GameScenes.New("DragonFlyFrames", dragonFlyObject).AddComponent<Animator>();
        dragonFly.dragonFlyIdel = GameScenes.Sound(dragonFlyObject, null, true);
        dragonFly.dragonFlyAttack = GameScenes.Sound(dragonFlyObject);
    }

    // Its parts are triggers on the held bee's path; a bee passing close moves them to layer 9.
    private static void BreakableStick(float x)
    {
        GameObject stick = GameScenes.New("BreakableStick", null, x, 0f);
        BreakableStickReset reset = stick.AddComponent<BreakableStickReset>();
        reset.stickParts = new GameObject[2];
        for (int i = 0; i < reset.stickParts.Length; i++)
        {
            reset.stickParts[i] = GameScenes.New("StickPart" + i, stick, 0f, 4.9f - i, "BreakableSticksParts");
            GameScenes.Box(reset.stickParts[i], 0.3f, 1f, true);
        }
    }

    // One of each decor script, near the start.
    private static void Decor()
    {
        GameScenes.New("Sun", null, 0f, 0f).AddComponent<FollowCameraPosition>();

        GameObject windmill = GameScenes.New("Windmill", null, 12f, 3f);
        ObjectRotate rotate = windmill.AddComponent<ObjectRotate>();
        rotate.rotation = new Vector3(0f, 0f, 1f);

        GameObject leaves = GameScenes.New("Leaves", null, 18f, 3f);
        leaves.AddComponent<SpriteRenderer>();
        SpriteFader fader = leaves.AddComponent<SpriteFader>();
        fader.fadeOutSpeed = 0.05f;
        fader.fadeInSpeed = 0.05f;

        GameObject grass = GameScenes.New("Grass", null, 8f, -0.5f);
        grass.AddComponent<Animator>();
        StartAnimationAtDifferentSpeed grassSpeed = grass.AddComponent<StartAnimationAtDifferentSpeed>();
        grassSpeed.animationSpeed = 0.8f;
        grassSpeed.spriteAnimator = GameScenes.New("GrassSprite", grass).AddComponent<Animator>();

        GameObject daisy = GameScenes.New("Daisy", null, 10f, -0.5f);
        daisy.AddComponent<Animator>();
        daisy.AddComponent<StartAnimationAtDifferentTime>().animationStartTime = 0.5f;

        GameObject tree = GameScenes.New("Tree", null, 16f, -0.5f);
        tree.AddComponent<SkinnedMeshRenderer>();
        MeshSortWithSprite sort = tree.AddComponent<MeshSortWithSprite>();
        sort.nameOfLayer = "Foreground";
        sort.numberInLayer = 5;

        // Its animation's end event calls SetObjectActive.
        GameObject petal = GameScenes.New("FallingPetal", null, 14f, 2f);
        petal.AddComponent<Animator>();
        petal.AddComponent<DisableAfterAnimation>();

        // Silent for its clip's length after the start.
        GameObject frogs = GameScenes.New("Frogs", null, 6f, -0.5f);
        frogs.AddComponent<DisableVolumeAtStart>().audioSource = GameScenes.Sound(frogs, "Song_Swamp", true);
    }
}
