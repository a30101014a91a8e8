// The rules under the jobs: camera blocks, music, pools, power-ups, and each enemy's trigger and reset.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WorldRuleTests
{
    [Fact]
    public void CameraTakesBlocksOnEntrySnapsToThemAndFollowsTheHeightCurve()
    {
        TestWorld.Fresh();
        CameraHeightBlock height = new GameObject("Height").AddComponent<CameraHeightBlock>();
        height.startHeightObject = At("Start", 10f, 1f);
        height.endHeightObject = At("End", 20f, 3f);
        height.animationCurve = AnimationCurve.Linear(0f, 1f, 1f, 3f);
        Engine.RunFrames(1);
        Assert.Equal(1f, height.GetHeight(At("Probe", 5f, 0f)));
        Assert.Equal(3f, height.GetHeight(At("Probe", 25f, 0f)));
        Assert.Equal(4f, height.GetHeight(At("Probe", 15f, 0f)), 3);

        Forest();
        GameObject bee = Bees.players[0], cameraObject = GameObject.Find("MainCamera");
        CameraBeeMovement camera = cameraObject.GetComponent<CameraBeeMovement>();
        Camera view = cameraObject.GetComponent<Camera>();
        Put(bee, 130f, 0f);
        cameraObject.transform.position = new Vector3(140f, 0f, -15f);
        Engine.RunFrames(2);
        Assert.Equal(5f, camera.FOVOfCameraGoal);
        Assert.InRange(view.fieldOfView - camera.startFOV, 0.01f, 4f);

        // A respawn applies every block near the camera at once: the zoom block and a speed block beside it.
        GameObject fast = At("Fast", 142f, 0f);
        fast.tag = "CameraSpeedBlock";
        BoxCollider box = fast.AddComponent<BoxCollider>();
        box.size = new Vector3(2f, 60f, 100f);
        box.isTrigger = true;
        fast.AddComponent<CameraSpeedBlock>().targetSpeedOfCameraHigh = 4f;
        camera.SnapToBee(130f);
        Assert.Equal(camera.startFOV + 5f, view.fieldOfView);
        float x = cameraObject.transform.position.x;
        Engine.RunFrames(30);
        Assert.Equal(2f, cameraObject.transform.position.x - x, 2);

        Put(bee, 175f, 0f);
        camera.SnapToBee(175f);
        Assert.Equal(0.5f, cameraObject.transform.position.y, 3);
        Put(bee, 0f, 0f);
        camera.SnapToBee(0f);
        Engine.RunFrames(10);
        Assert.Equal(0.5f, cameraObject.transform.position.y, 3);
    }

    [Fact]
    public void MusicFollowsLevelRangesFadesOnRealTimeAndSettings()
    {
        TestWorld.Launch();
        TestWorld.Load(4);
        AudioSource music = Find<AudioSource>("Music"), ambience = Find<AudioSource>("Ambience");
        AudioClip forest = music.clip;
        Engine.RunFrames(60);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Song_Forest", forest.name);
        Assert.InRange(music.volume, 0.9f, 1f);
        Assert.InRange(ambience.volume, 0.9f, 1f);
        ambience.GetComponent<SetFadeOnAudioWhenLoading>().FadeAllMusic(false);
        Assert.Equal(1f, ambience.volume);
        Engine.RunFrames(60);
        Assert.InRange(ambience.volume, 0f, 0.1f);

        AudioSource both = Songs(0, 1, 1, 2), first = Songs(1, 1, 3, 3), none = Songs(2, 3, -1, 0);
        Engine.RunFrames(1);
        Assert.Equal("Song_Swamp", both.clip.name);
        Assert.True(both.isPlaying);
        Assert.Equal("Song_Menu", first.clip.name);
        Assert.False(none.enabled);

        PlayMusicPerLevel player = music.GetComponent<PlayMusicPerLevel>();
        AudioClip swamp = Resources.Load<AudioClip>("Music/Song_Swamp");
        player.ChangeToNewMusic(swamp, false);
        Assert.Same(swamp, music.clip);
        Assert.Equal(1f, music.volume);
        Assert.True(music.isPlaying);
        player.ChangeToNewMusic(swamp, true);
        Engine.RunFrames(10);
        Assert.Equal(1f, music.volume);
        player.ChangeBackToOriginalMusic(true);
        float before = 1f;
        int frames = 0;
        while (music.clip == swamp && frames++ < 300)
        {
            before = music.volume;
            Engine.RunFrames(1);
        }
        Assert.Same(forest, music.clip);
        Assert.InRange(before, 0f, 0.01f);
        Assert.InRange(frames, 100, 120);

        ToggleSoundFromSettings effects = Find<ToggleSoundFromSettings>("CanvasLevelSelect"), tune = music.GetComponent<ToggleSoundFromSettings>();
        SecurePlayerPrefs.SetInt("ToggleSoundEffectsAudio", 0);
        effects.LoadSoundSettings();
        tune.LoadSoundSettings();
        Assert.False(effects.audioSource.enabled);
        Assert.True(music.enabled);
        SecurePlayerPrefs.SetInt("ToggleSoundEffectsAudio", 1);
        SecurePlayerPrefs.SetInt("ToggleMusicAudio", 0);
        effects.LoadSoundSettings();
        tune.LoadSoundSettings();
        Assert.True(effects.audioSource.enabled);
        Assert.False(music.enabled);
    }

    [Fact]
    public void PoolsReuseGrowOrRunDryAndAResetTakesEveryBeeBack()
    {
        GameManager gameManager = Forest();
        ObjectPooler splashes = Find<ObjectPooler>("ObjectSplashPooler"), pool = Find<ObjectPooler>("ObjectPooler");
        List<GameObject> made = new List<GameObject>(splashes.pooledObjects);
        for (int i = 0; i < 3; i++)
            Assert.Same(made[i], splashes.GetPooledObject());
        GameObject grown = splashes.GetPooledObject();
        Assert.Equal(4, splashes.pooledObjects.Count);
        Assert.True(grown.activeSelf);
        Assert.Equal(Vector3.zero, grown.transform.position);
        splashes.canGrowObjectAmount = false;
        Assert.Null(splashes.GetPooledObject());
        made[1].GetComponent<DisableAfterAnimation>().SetObjectActive();
        Assert.Same(made[1], splashes.GetPooledObject());

        Func<GameObject, int> order = b => b.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder;
        Assert.Equal(1, order(pool.pooledObjects[0]));
        Assert.Equal(181, order(pool.pooledObjects[9]));
        PlayerManager bees = Bees;
        for (int i = 1; i <= 10; i++)
            bees.SpawnAnotherPlayer(new Vector3(i, 0f, 0f), Vector3.zero, null);
        Assert.Equal(11, pool.pooledObjects.Count);
        Assert.True(order(pool.pooledObjects[10]) > 182);

        // A bee in its death animation is no longer listed, yet the reset takes it back too.
        GameObject dying = bees.players[1];
        bees.SetAllBeesGrow(5f, 0.5f);
        bees.RemovePlayer(dying, "DeathGeneric", "");
        Assert.Equal("PlayerDead", dying.tag);
        Assert.True(dying.activeSelf);
        gameManager.ResetAllGameObjectsForRespawn();
        Assert.All(pool.pooledObjects, b => Assert.False(b.activeSelf));
        Assert.Equal("Player", dying.tag);
        Assert.Equal(Vector3.one, dying.transform.localScale);
        Assert.Equal(50f, dying.transform.position.y);
    }

    [Fact]
    public void PowerUpsActOnEveryBeeAndEndOnTimeOrReset()
    {
        GameManager gameManager = Forest();
        PlayerManager bees = Bees;
        GameObject bee = bees.players[0];
        Rigidbody2D body = bee.GetComponent<Rigidbody2D>();
        bees.SetAllBeesBounce(5f);
        Assert.InRange(Drop(bee), 0.5f, 1f);
        bees.SetAllBeesBounce(0.1f);
        Assert.True(Drop(bee) <= 0f);

        bees.SetAllBeesShrink(0.2f, 0.5f);
        Assert.Equal(0.5f, bee.transform.localScale.x);
        Engine.RunFrames(15);
        Assert.Equal(1f, bee.transform.localScale.x);
        bees.SetAllBeesGrow(0.2f, 0.5f);
        Assert.Equal(1.5f, bee.transform.localScale.x);
        Engine.RunFrames(15);
        Assert.Equal(1f, bee.transform.localScale.x);

        bees.ButtonDown();
        Put(bee, 5f, 2f);
        bees.SetAllBeesCrazy(0f, 0f, 0.1f);
        Engine.RunFrames(4);
        Assert.True(body.velocity.y < 0f);
        Engine.RunFrames(40);
        Assert.True(body.velocity.y > 0f);
        bees.ButtonUp();

        GameObject effect = bee.GetComponent<PlayerMagnetForce>().magentEffect;
        Put(bee, 5f, 0f);
        bees.SetAllBeesMagnet(0.2f);
        Engine.RunFrames(3);
        Assert.True(effect.activeSelf);
        Assert.False(float.IsNaN(bee.transform.position.x));
        Engine.RunFrames(20);
        Assert.False(effect.activeSelf);
        bees.SpawnAnotherPlayer(new Vector3(9f, 0f, 0f), Vector3.zero, null);
        bees.SetAllBeesMagnet(1f);
        Engine.RunFrames(5);
        Assert.True(bees.players[1].GetComponent<Rigidbody2D>().velocity.x < -1f);

        // Returning the bees to the pool ends every power-up.
        bees.SetAllBeesBounce(5f);
        bees.SetAllBeesCrazy(0f, 0f, 5f);
        bee = Restart(gameManager);
        body = bee.GetComponent<Rigidbody2D>();
        Engine.RunFrames(2);
        Assert.False(bee.GetComponent<PlayerMagnetForce>().magentEffect.activeSelf);
        Assert.True(Drop(bee) <= 0f);
        bees.ButtonDown();
        Put(bee, 0f, 2f);
        Engine.RunFrames(20);
        Assert.True(body.velocity.y > 0f);
        bees.ButtonUp();

        Put(bee, 2f, 0f);
        bees.SetAllBeesBoost(new Vector2(200f, 0f), 0.3f);
        Engine.RunFrames(30);
        float speed = body.velocity.x;
        Assert.InRange(speed, 5.5f, 7f);
        Engine.RunFrames(10);
        Assert.Equal(speed, body.velocity.x, 3);
        bees.SetAllBeesBrake();
        Assert.Equal(10f, body.drag);
        Engine.RunFrames(60);
        Assert.InRange(body.drag, 0.5f, 1f);
        Assert.True(body.velocity.x < speed / 2f);
    }

    [Fact]
    public void FlightPathEnemiesAttackOnlyBeesOnceUntilReset()
    {
        GameManager gameManager = Forest();
        GameObject bee = Bees.players[0], ball = Ball(-40f, 3f);
        AudioSource buzz = Find<AudioSource>("BuzzTrigger");
        BirdEnemy bird = Find<BirdEnemy>("Bird");
        BurrEnemy burr = Find<BurrEnemy>("Burr");
        FixedJoint2D joint = burr.fixedJointBurr2D;
        Vector3 burrAt = burr.transform.position;
        Animator leaf = Find<Animator>("LeafTrap");
        CrawlSpiderEnemyTriggerBox box = Find<CrawlSpiderEnemyTriggerBox>("SpiderTriggerBox");
        CrawlSpiderEnemy spider = box.spiderToActivate, near = Find<CrawlSpiderEnemy>("CrawlSpiderByDistance");
        Vector3 nearAt = near.transform.position;
        DragonFlyEnemy dragonFly = Find<DragonFlyEnemy>("DragonFly");
        Vector3 dragonFlyAt = dragonFly.transform.position;

        foreach (float x in new[] { 22f, 25f, 30f, 40f, 45f })
            Touch(ball, x, 4.5f);
        Assert.False(buzz.isPlaying || bird.birdHasAttacked || joint.enabled || leaf.GetBool("Hit") || box.trapActive);
        // Any collision, whatever its tag, fires an animation trigger hit.
        GameObject trap = At("Trap", -40f, 0f);
        trap.AddComponent<BoxCollider2D>();
        AnimationTriggerHit hit = trap.AddComponent<AnimationTriggerHit>();
        hit.animator = trap.AddComponent<Animator>();
        hit.triggerToActivate = "Hit";
        Touch(ball, -40f, 0.8f);
        Assert.True(hit.animator.GetBool("Hit"));

        Touch(bee, 22f, 3f);
        Assert.True(buzz.isPlaying);
        buzz.Stop();
        Touch(bee, 25f, 3f);
        Assert.True(bird.animator.GetBool("Attack"));
        Touch(bee, 22f, 3f);
        Assert.False(buzz.isPlaying);
        Touch(bee, 30f, 4.5f);
        Assert.True(joint.enabled);
        Assert.Same(bee.GetComponent<Rigidbody2D>(), joint.connectedBody);
        Assert.False(burr.GetComponent<CircleCollider2D>().isTrigger);
        Touch(bee, 40f, 3f);
        Assert.True(leaf.GetBool("Hit"));
        Assert.False(spider.crawlForwardToAttack);
        Touch(bee, 45f, 3f);
        Assert.True(spider.crawlForwardToAttack);
        spider.SendMessage("EnemyReset");
        Touch(bee, 47f, 3f);
        Touch(bee, 45f, 3f);
        Assert.False(spider.crawlForwardToAttack);

        Touch(bee, 70f, 0f);
        Assert.False(dragonFly.animatorDragonFly.GetBool("Attack"));
        Touch(bee, 70f, 4.7f);
        Assert.True(dragonFly.animatorDragonFly.GetBool("Attack") && dragonFly.animatorDragonFlyFrames.GetBool("Attack"));
        Assert.True(dragonFly.dragonFlyAttack.isPlaying);
        Assert.Contains("achievement_bee_drill", TestWorld.Log.ToString());
        gameManager.SetDeltaTimeOfEnemies(0.5f);
        float from = dragonFly.transform.position.x;
        Engine.RunFrames(30);
        Assert.Equal(7.5f, from - dragonFly.transform.position.x, 2);
        Touch(bee, 114f, 4.7f);
        Assert.False(near.crawlForwardToAttack);
        Touch(bee, 124f, 4.7f);
        Assert.True(near.crawlForwardToAttack);
        Engine.RunFrames(10);

        bee = Restart(gameManager);
        Assert.False(bird.birdHasAttacked || bird.animator.GetBool("Attack") || joint.enabled || box.trapActive || near.crawlForwardToAttack);
        Assert.True(burr.GetComponent<CircleCollider2D>().isTrigger);
        Assert.Equal(burrAt, burr.transform.position);
        Assert.Equal(nearAt, near.transform.position);
        Assert.Equal(dragonFlyAt, dragonFly.transform.position);
        Assert.False(dragonFly.animatorDragonFly.GetBool("Attack") || dragonFly.dragonFlyAttack.isPlaying);
        Assert.True(dragonFly.dragonFlyIdel.isPlaying);
        Touch(bee, 22f, 3f);
        Assert.True(buzz.isPlaying);
        Touch(bee, 25f, 3f);
        Assert.True(bird.birdHasAttacked);
    }

    [Fact]
    public void HazardsKillPinSplashAndBreakUntilReset()
    {
        GameManager gameManager = Forest();
        PlayerManager bees = Bees;
        GameObject bee = bees.players[0];
        Water water = Find<Water>("WaterSurface");
        water.Splash(150.5f, 1f);
        water.Splash(0f, 2f);
        water.Splash(500f, 3f);
        Assert.Equal(new[] { 2f, 1f, 3f }, new[] { water.nodeVelocities[0], water.nodeVelocities[10], water.nodeVelocities[19] });
        Engine.RunFrames(2);
        Assert.True(water.nodeHeights[9] > 0f);
        Assert.Equal(water.nodeHeights[9], water.nodeHeights[11], 5);
        Assert.Equal(0f, water.nodeHeights[5]);

        Touch(bee, 77f, -5.3f);
        Assert.True(bee.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Same(GameObject.Find("SpikedStick").transform, bee.transform.parent);
        Assert.Equal("PlayerDead", bee.tag);

        bee = Restart(gameManager);
        PlaySoundOnImpact rock = Find<PlaySoundOnImpact>("Rock");
        for (int i = 0; i < 2; i++)
        {
            rock.crashSound.Stop();
            Put(rock.gameObject, 105f, -1.5f);
            Engine.RunFrames(30);
            Assert.Equal(i == 0, rock.crashSound.isPlaying);
        }

        GameObject[] parts = Find<BreakableStickReset>("BreakableStick").stickParts;
        Touch(bee, 110.6f, 4.8f);
        Assert.Equal(9, parts[0].layer);
        Assert.Equal(0, parts[1].layer);

        GameObject splash = Find<ObjectPooler>("ObjectSplashPooler").pooledObjects[0];
        Touch(bee, 150f, -5.5f);
        Assert.True(splash.activeSelf);
        Assert.Equal(150f, splash.transform.position.x, 1);
        Assert.Contains(bee, bees.players);
        Touch(bee, 150f, -7f);
        Assert.DoesNotContain(bee, bees.players);
        Assert.Equal("PlayerDead", bee.tag);

        bee = Restart(gameManager);
        Assert.False(splash.activeSelf);
        Assert.Equal(0, parts[0].layer);
        Put(rock.gameObject, 105f, 0f);
        Touch(bee, 105f, -0.8f);
        Assert.False(rock.crashSound.isPlaying);
        Touch(bee, 100f, 3f);
        Engine.RunFrames(45);
        Assert.True(rock.crashSound.isPlaying);
    }

    private static PlayerManager Bees => Find<PlayerManager>("PlayerManager");

    private static T Find<T>(string name) where T : Component => TestWorld.Find<T>(name);

    // Level 1 after the tap, at full speed at once.
    private static GameManager Forest()
    {
        GameManager gameManager = TestWorld.Play(4);
        FullSpeed();
        return gameManager;
    }

    private static GameObject Restart(GameManager gameManager)
    {
        gameManager.RestartLevel();
        gameManager.StartGame();
        FullSpeed();
        return Bees.players[0];
    }

    private static void FullSpeed()
    {
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f;
    }

    private static GameObject At(string name, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0f);
        return go;
    }

    // An untagged body that floats where it is put.
    private static GameObject Ball(float x, float y)
    {
        GameObject ball = At("Ball", x, y);
        ball.AddComponent<Rigidbody2D>().gravityScale = 0f;
        ball.AddComponent<CircleCollider2D>().radius = 0.4f;
        return ball;
    }

    private static void Put(GameObject go, float x, float y)
    {
        go.transform.position = new Vector3(x, y, 0f);
        Rigidbody2D body = go.GetComponent<Rigidbody2D>();
        if (body != null)
            body.velocity = Vector2.zero;
    }

    private static void Touch(GameObject go, float x, float y)
    {
        Put(go, x, y);
        Engine.RunFrames(3);
    }

    // The top upward speed of a bee dropped onto the start platform.
    private static float Drop(GameObject bee)
    {
        Put(bee, 0f, 2f);
        float up = -1f;
        for (int i = 0; i < 60; i++)
        {
            Engine.RunFrames(1);
            up = Math.Max(up, bee.GetComponent<Rigidbody2D>().velocity.y);
        }
        return up;
    }

    private static AudioSource Songs(int min0, int max0, int min1, int max1)
    {
        PlayMusicPerLevel songs = new GameObject("Songs").AddComponent<PlayMusicPerLevel>();
        songs.audioSource = songs.gameObject.AddComponent<AudioSource>();
        songs.songsForLevel = new[]
        {
            new PlayMusicPerLevel.SongForLevel { minLevel = min0, maxLevel = max0, audioClipName = "Song_Menu" },
            new PlayMusicPerLevel.SongForLevel { minLevel = min1, maxLevel = max1, audioClipName = "Song_Swamp" },
        };
        return songs.audioSource;
    }
}
