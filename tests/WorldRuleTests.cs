// The rules under the jobs beyond their main paths: camera blocks on respawn, enemies that wait for bees, power-ups that end, a pool that can't grow.
using UnityEngine;
using Xunit;

public class WorldRuleTests
{
    private static PlayerManager Bees => Find<PlayerManager>("PlayerManager");

    private static T Find<T>(string name) where T : Component => TestWorld.Find<T>(name);

    // Respawns at x (the camera 10 ahead) without playing.
    private static void RespawnAt(GameManager gameManager, float x)
    {
        Bees.SetCurrentCheckpointPos(new Vector3(x, 0f, 0f), Vector3.zero);
        gameManager.RestartLevel();
    }

    private static void Touch(GameObject go, float x, float y)
    {
        go.transform.position = new Vector3(x, y, 0f);
        go.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Engine.RunFrames(3);
    }

    // A respawn inside a block takes its values at once instead of easing toward them.
    [Fact]
    public void ARespawnInsideCameraBlocksTakesTheirValuesAtOnce()
    {
        GameManager gameManager = TestWorld.Play(4);
        Camera view = Camera.main;
        AudioSource music = Find<AudioSource>("Music");
        RespawnAt(gameManager, 130f);
        Assert.Equal(view.GetComponent<CameraBeeMovement>().startFOV + 5f, view.fieldOfView);
        RespawnAt(gameManager, 110f);
        Assert.Equal("Song_Swamp", music.clip.name);
        RespawnAt(gameManager, 175f);
        Assert.Equal(0.5f, view.transform.position.y, 3);
    }

    // Enemies and trigger sounds ignore what is not a bee, and fire once for a bee until the enemies reset.
    [Fact]
    public void EnemiesWaitForABeeAndFireOnceUntilReset()
    {
        GameManager gameManager = TestWorld.Play(4);
        GameObject ball = new GameObject("Ball");
        ball.AddComponent<Rigidbody2D>().gravityScale = 0f;
        ball.AddComponent<CircleCollider2D>().radius = 0.4f;
        AudioSource buzz = Find<AudioSource>("BuzzTrigger");
        BirdEnemy bird = Find<BirdEnemy>("Bird");
        CrawlSpiderEnemyTriggerBox box = Find<CrawlSpiderEnemyTriggerBox>("SpiderTriggerBox");
        foreach (float x in new[] { 22f, 25f, 45f })
            Touch(ball, x, 3f);
        Assert.False(buzz.isPlaying || bird.birdHasAttacked || box.trapActive);

        GameObject bee = Bees.players[0];
        Touch(bee, 22f, 3f);
        Assert.True(buzz.isPlaying);
        buzz.Stop();
        Touch(bee, 20f, 3f);
        Touch(bee, 22f, 3f);
        Assert.False(buzz.isPlaying);
        gameManager.RestartLevel();
        gameManager.StartGame();
        Engine.RunFrames(10);
        Touch(Bees.players[0], 22f, 3f);
        Assert.True(buzz.isPlaying);
    }

    // The magnet ends on its time; a return to the pool ends magnet and size at once.
    [Fact]
    public void PowerUpsEndOnTimeAndOnReset()
    {
        GameManager gameManager = TestWorld.Play(4);
        Engine.RunFrames(120);
        PlayerManager bees = Bees;
        GameObject effect = bees.players[0].GetComponent<PlayerMagnetForce>().magentEffect;
        bees.SetAllBeesMagnet(0.2f);
        Engine.RunFrames(3);
        Assert.True(effect.activeSelf);
        Engine.RunFrames(20);
        Assert.False(effect.activeSelf);

        bees.SetAllBeesMagnet(5f);
        bees.SetAllBeesGrow(5f, 0.5f);
        gameManager.RestartLevel();
        GameObject bee = bees.players[0];
        Engine.RunFrames(2);
        Assert.False(bee.GetComponent<PlayerMagnetForce>().magentEffect.activeSelf);
        Assert.Equal(Vector3.one, bee.transform.localScale);
    }

    // A pool that may not grow gives nothing once every object is out.
    [Fact]
    public void APoolThatCannotGrowRunsDry()
    {
        TestWorld.Play(4);
        ObjectPooler splashes = Find<ObjectPooler>("ObjectSplashPooler");
        splashes.canGrowObjectAmount = false;
        for (int i = 0; i < 3; i++)
            Assert.NotNull(splashes.GetPooledObject());
        Assert.Null(splashes.GetPooledObject());
    }
}
