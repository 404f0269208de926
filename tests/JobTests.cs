// One test a job of ../shared/JOBS.md, each driving a scene of the example program with the commands
// a user types, then the rules that the jobs rest on. The engine stand-in is static: one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds a fresh scene through Run. The engine's lists are static, so tests must not
/// overlap, which is why the assembly attribute turns parallel runs off.
/// </summary>
public class JobTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test has its own log, and Run routes
    /// Console output into it.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    /// <summary>
    /// The manager is looked up on every use, so after Restart reloads the scene the property
    /// returns the new scene's manager.
    /// </summary>
    GameManager manager => Get<GameManager>("GameManager");

    string Run(string scene, params string[] commands)
    {
        Console.SetOut(log);
        // The enemy count is static and survives scene loads, so a count left over from an earlier
        // test would skew the slingshot tests.
        Enemy.EnemiesAlive = 0;
        Host.Start(scene);
        return Do(commands);
    }

    string Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            Host.Do(command);
        }
        // The whole log since Run is returned, so a Contains check also sees output from earlier
        // commands.
        return log.ToString();
    }

    /// <summary>
    /// The result is null when the object is missing or inactive, as well as when it lacks the
    /// component.
    /// </summary>
    static T Get<T>(string name) where T : Component => GameObject.Find(name)?.GetComponent<T>();

    static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    [Fact]
    public void MainMenuOpensStageAndTogglesAbout()
    {
        Run("Main Menu", "button MainMenu About");
        Assert.NotNull(GameObject.Find("About"));
        Assert.Null(GameObject.Find("Options"));
        Do("button MainMenu AboutExit");
        Assert.Null(GameObject.Find("About"));
        Assert.NotNull(GameObject.Find("Options"));
        Do("button MainMenu PlayGame");
        Assert.Equal("Stage 1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ShopButtonPicksWallWithoutPlacingOne()
    {
        Run("Stage 1", "button GameManager SellWall", "button Iron WallPicked");
        // Iron is at index 4 of wallKinds, so the expected pair is value 5 and price 10 × 5 = 50.
        Assert.Equal((5, 50, true, false), (manager.choosenWall, manager.price, manager.isWallSpawning, manager.canSellWall));
        Assert.Same(manager.wallList[4], manager.spawnWall);
        Assert.Empty(Tagged("Walls"));
    }

    [Fact]
    public void ClickPlacesPickedWallAndPays()
    {
        Run("Stage 1", "button Brick WallPicked", "mouse 500 400", "click");
        var wall = Assert.Single(Tagged("Walls"));
        Assert.Equal("BrickWall(Clone)", wall.name);
        // Mouse (500, 400) is 100 pixels right of and above the centre, and 100 × 10/600 = 1.667.
        // The brick price is 30, so the money goes from 100 to 70.
        Assert.Equal(new Vector3(1.667f, 1.667f, 0).ToString(), wall.transform.position.ToString());
        Assert.Equal("Money: 70", Get<UnityEngine.UI.Text>("Money").text);
    }

    [Fact]
    public void PlacingNeedsAtLeastThePrice()
    {
        Run("Stage 1", "button Iron WallPicked");
        // 49 is one below the Iron price of 50, the boundary case; the second click at exactly 50
        // must succeed and leave 0.
        manager.playerCurrency = 49;
        Assert.Contains("No Money", Do("click"));
        Assert.Empty(Tagged("Walls"));
        manager.playerCurrency = 50;
        Do("click");
        Assert.Single(Tagged("Walls"));
        Assert.Equal(0, manager.playerCurrency);
    }

    [Fact]
    public void SellRefundsWallAndCancleLeavesModes()
    {
        Run("Stage 1", "button Plywood WallPicked", "click", "button GameManager SellWall", "click PlywoodWall(Clone)");
        Assert.Empty(Tagged("Walls"));
        // The plywood wall cost 20 and selling returns 20, so the currency comes back to the
        // starting 100.
        Assert.Equal(100, manager.playerCurrency);
        Do("button Bamboo WallPicked", "button GameManager Cancle");
        Assert.False(manager.canSellWall || manager.isWallSpawning);
    }

    [Fact]
    public void DragMovesWallOnlyWhileBuilding()
    {
        Run("Stage 1", "button Bamboo WallPicked", "mouse 400 300", "click", "wait 0.1", "mouse 430 300", "click BambooWall(Clone)", "drag BambooWall(Clone) 460 360");
        var wall = GameObject.Find("BambooWall(Clone)").transform;
        // The pointer's world point at (460, 360) is (1, 1). The asserted x of 0.5 is that point
        // less the 0.5 by which the click at 430 lay right of the wall placed at 400.
        Assert.Equal(new Vector3(0.5f, 1, 0).ToString(), wall.position.ToString());
        Do("button GameManager StartGame", "drag BambooWall(Clone) 700 500");
        Assert.Equal(new Vector3(0.5f, 1, 0).ToString(), wall.position.ToString());
    }

    [Fact]
    public void StartGameBeginsNextLevel()
    {
        Run("Stage 1", "button Bamboo WallPicked", "click", "button GameManager StartGame");
        // These are the level-1 values: a 5-second round, wind between -10 and -20, and intensity
        // up to 4.
        Assert.Equal((1, 5, -10f, -20f, 4f), (manager.currentLevel, manager.levelLength, manager.xMinWindSpeed, manager.xMaxWindSpeed, manager.maxIntensity));
        Assert.NotNull(GameObject.Find("Wind"));
        Assert.True(Get<Animator>("HUD").GetBool("GameStart") && Get<Animator>("Background").GetBool("GameStart"));
        Assert.True(Get<BoxCollider2D>("Player").enabled);
        Assert.Equal(1, Get<Rigidbody2D>("Player").gravityScale);
        Assert.Equal(RigidbodyConstraints2D.None, Get<Rigidbody2D>("BambooWall(Clone)").constraints);
    }

    [Fact]
    public void DebrisSpawnsAgainAndAgainAtSpawnPoints()
    {
        Run("Stage 1", "button GameManager StartGame", "wait 4.5");
        var debris = Tagged("FlyingObj");
        Assert.True(debris.Length >= 2);
        var points = manager.flyingObjSpawnPoints.Select(p => p.position.ToString()).ToList();
        Assert.All(debris, d => Assert.Contains(d.transform.position.ToString(), points));
        Assert.All(debris, d => Assert.Contains(d.name, new[] { "Branch(Clone)", "Rock(Clone)" }));
        Assert.InRange(manager.intensity, 0, 4);
    }

    [Fact]
    public void RoundEndsAfterLevelLengthAndNextStartPlaysNextLevel()
    {
        // The 5-second round is still running after 4.9 seconds and has ended 0.2 seconds later.
        Run("Stage 1", "button Bamboo WallPicked", "click", "button GameManager StartGame", "wait 4.9");
        Assert.True(manager.gameStart);
        Assert.Contains("Times up", Do("wait 0.2"));
        Assert.False(manager.gameStart || Get<Animator>("HUD").GetBool("GameStart") || Get<Animator>("Background").GetBool("GameStart"));
        Assert.False(Get<BoxCollider2D>("Player").enabled);
        Assert.Equal(0, Get<Rigidbody2D>("Player").gravityScale);
        Assert.Equal(RigidbodyConstraints2D.FreezeRotation, Get<Rigidbody2D>("BambooWall(Clone)").constraints);
        Do("button GameManager StartGame");
        Assert.Equal((2, 10), (manager.currentLevel, manager.levelLength));
    }

    [Fact]
    public void LevelsAboveFourKeepLevelFour()
    {
        Run("Stage 1");
        manager.currentLevel = 3;
        // Starting from level 3, the first start plays level 4 with its 20-second round, and 20.1
        // seconds end it. The second start reaches level 5 but keeps level four's length and
        // intensity.
        Do("button GameManager StartGame", "wait 20.1", "button GameManager StartGame");
        Assert.Equal((5, 20, 0.5f), (manager.currentLevel, manager.levelLength, manager.maxIntensity));
    }

    [Fact]
    public void WindPushesDebrisDuringPlay()
    {
        Run("Stage 1", "button GameManager StartGame");
        var debris = Tagged("FlyingObj")[0].GetComponent<Rigidbody2D>();
        Do("wind " + debris.gameObject.name);
        // One AddForce from rest gives velocity × mass = force × 0.02. The range -0.4 to -0.2
        // therefore means a force between -20 and -10 on each axis, the level-1 wind bounds.
        Assert.InRange(debris.velocity.x * debris.mass, -0.4f, -0.2f);
        Assert.InRange(debris.velocity.y * debris.mass, -0.4f, -0.2f);
    }

    [Fact]
    public void WindSparesOtherObjectsAndTheBuildPhase()
    {
        // The push on Player comes during play and must not move it. The 5.1-second wait ends the
        // round, so the later push on debris falls in the build phase.
        Run("Stage 1", "button GameManager StartGame", "wind Player", "wait 5.1");
        Assert.Equal(new Vector2(), Get<Rigidbody2D>("Player").velocity);
        var debris = Tagged("FlyingObj")[0].GetComponent<Rigidbody2D>();
        Do("wind " + debris.gameObject.name);
        Assert.Equal(new Vector2(), debris.velocity);
    }

    [Fact]
    public void WallsTakeDamageFromDebrisAndBreak()
    {
        Run("Stage 1", "button Bamboo WallPicked", "click", "button GameManager StartGame");
        var debris = Tagged("FlyingObj")[0];
        var walls = Get<Walls>("BambooWall(Clone)");
        Do("hit BambooWall(Clone) Player 9");
        Assert.Equal(10, walls.health);
        Do("hit BambooWall(Clone) " + debris.name + " 2");
        // For example, a Branch (mass 1) leaves 10 - 2 - 2 = 6 and a Rock (mass 2) leaves 4. Which
        // one comes first depends on the random spawn.
        Assert.Equal(10 - 2 - 2 * debris.GetComponent<Rigidbody2D>().mass, walls.health);
        Do("hit BambooWall(Clone) " + debris.name + " 8", "wait 0.1");
        Assert.Null(GameObject.Find("BambooWall(Clone)"));
        Assert.NotNull(GameObject.Find("WallBreak(Clone)"));
        Do("wait 2");
        Assert.Null(GameObject.Find("WallBreak(Clone)"));
    }

    [Fact]
    public void DebrisLosesMassPerHitAndGoesWithinThreeSeconds()
    {
        Run("Stage 1", "button GameManager StartGame", "wait 4.1");
        var (hit, broken) = (Tagged("FlyingObj")[0], Tagged("FlyingObj")[1]);
        var flyingObj = hit.GetComponent<FlyingObj>();
        float health = flyingObj.health;
        // SpawnPoint1 has no Rigidbody2D, so this collision carries no body and the health must
        // stay unchanged.
        Do("hit " + hit.name + " SpawnPoint1 1");
        Assert.Equal(health, flyingObj.health);
        for (int i = 0; i < 5; i++)
        {
            // The five messages are sent directly with a body present. The following wait lets the
            // pending Destroy take effect.
            broken.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find("Player"), new Vector2(1, 0)));
        }
        Do("wait 0.1");
        Assert.DoesNotContain(broken, Tagged("FlyingObj"));
        Do("hit " + hit.name + " Player 1");
        Assert.Equal(health - 1, flyingObj.health);
        // These two waits bracket the moment the hit debris is removed.
        Do("wait 2.7");
        Assert.Contains(hit, Tagged("FlyingObj"));
        Do("wait 0.2");
        Assert.DoesNotContain(hit, Tagged("FlyingObj"));
    }

    [Fact]
    public void FastHitDuringPlayKillsCharacter()
    {
        // A relative speed of 6 during play must kill; the test after this one shows that 5 must
        // not.
        Run("Stage 1", "button GameManager StartGame", "hit Player SpawnPoint1 6", "wait 0.1");
        Assert.Null(GameObject.Find("Character"));
        Assert.NotNull(GameObject.Find("PlayerDeath(Clone)"));
        Assert.Null(GameObject.Find("GameOver"));
        // GameOver stays hidden at first and appears within the next 2 seconds.
        Do("wait 2");
        Assert.NotNull(GameObject.Find("GameOver"));
    }

    [Fact]
    public void SlowHitOrBuildPhaseHitSparesCharacter()
    {
        Run("Stage 1", "hit Player SpawnPoint1 9", "button GameManager StartGame", "hit Player SpawnPoint1 5", "wait 2.1");
        Assert.NotNull(GameObject.Find("Character"));
        Assert.Null(GameObject.Find("GameOver"));
    }

    [Fact]
    public void GameOverRestartsOrGoesBackToMenu()
    {
        Run("Stage 1", "button Bamboo WallPicked", "click", "button GameManager Restart");
        Assert.Equal(100, manager.playerCurrency);
        Assert.Empty(Tagged("Walls"));
        Do("button GameManager BackToMenu");
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BallFollowsPointerWithinReachThenNextBallAndReload()
    {
        // Mouse (400, 300) is world (0, 0) and (460, 300) is world (1, 0). The drag to 700 would
        // be world x 5, but the ball is expected to stop at a reach of 2.
        Run("2", "mouse 400 300", "click Ball", "drag Ball 460 300");
        var ball = GameObject.Find("Ball").transform;
        Assert.Equal(new Vector3(1, 0, 0).ToString(), ball.position.ToString());
        Do("drag Ball 700 300");
        Assert.Equal(new Vector3(2, 0, 0).ToString(), ball.position.ToString());
        Do("release Ball", "wait 0.2");
        Assert.False(ball.GetComponent<SpringJoint2D>().enabled);
        Assert.Null(GameObject.Find("Ball2"));
        Do("wait 2");
        Assert.NotNull(GameObject.Find("Ball2"));
        Do("click Ball2", "release Ball2");
        // Setting 7 shows the count is rebuilt rather than kept: after the reload, the scene's two
        // enemies leave it at 2.
        Enemy.EnemiesAlive = 7;
        Do("wait 2.3");
        Assert.Null(GameObject.Find("Ball2"));
        Assert.Equal(2, Enemy.EnemiesAlive);
    }

    [Fact]
    public void EnemiesDieFromFastHitsAndLastOneWins()
    {
        // A speed of 4 must leave the enemy alive, while 5 kills it.
        Run("2", "hit Enemy1 Ball 4", "wait 0.1");
        Assert.NotNull(GameObject.Find("Enemy1"));
        Do("hit Enemy1 Ball 5", "wait 0.1");
        Assert.Null(GameObject.Find("Enemy1"));
        Assert.NotNull(GameObject.Find("EnemyDeath(Clone)"));
        Assert.Equal(1, Enemy.EnemiesAlive);
        Assert.Contains("LEVEL WON!", Do("hit Enemy2 Ball 5", "wait 0.1"));
        // Enemy1 is back, which shows that the win reloaded the scene.
        Assert.NotNull(GameObject.Find("Enemy1"));
    }

    [Fact]
    public void OverlayShowsScreenPointerAndWorld()
    {
        string shown = Run("Stage 1", "mouse 200 150", "show");
        Assert.Contains("Screen pixels: 800:600", shown);
        Assert.Contains("Mouse position: (200.00, 150.00)", shown);
        // x = (200 - 400)/60 = -3.333 and y = (150 - 300)/60 = -2.5. The z of -9.7 is the camera's
        // -10 plus 0.3, the default nearClipPlane.
        Assert.Contains("World position: (-3.333, -2.500, -9.700)", shown);
    }

    [Fact]
    public void ShopValueOutsideOneToEightKeepsWall()
    {
        Run("Stage 1", "button Brick WallPicked");
        // A value of 9 lies outside the eight wall kinds, so the brick picked earlier (index 2)
        // must stay selected.
        Get<WallPrices>("Iron").choosenValue = 9;
        Assert.Contains("Emplty wall", Do("button Iron WallPicked"));
        Assert.Same(manager.wallList[2], manager.spawnWall);
    }
}
