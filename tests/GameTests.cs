/*
 * Drives the game through the same Scenes and Engine statics that the player loop uses. Each test
 * starts from scene 1 built by the constructor, then feeds input through Scenes.Enter or runs
 * frames with Engine.Run and checks positions, counts and UI values. Engine.Load clears the
 * objects and timers that a previous test left.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class: the engine is static. No spawner prefab unless a test adds one.
public class GameTests
{
    GameObject enemyPrefab;

    /// <summary>
    /// The spawner holds this same list, so emptying it leaves nothing to spawn; the one Enter
    /// frame then runs Start on every new behaviour before a test begins.
    /// </summary>
    public GameTests()
    {
        Engine.buildScene = Scenes.Build;
        Engine.Load(1);
        enemyPrefab = Scenes.enemies[0];
        Scenes.enemies.Clear();
        Scenes.Enter("0 0 0.02");
    }

    /// <summary>
    /// Enemies come only from here unless a test puts enemyPrefab back in the list.
    /// </summary>
    GameObject Enemy(float x) => Object.Instantiate(enemyPrefab, new Vector3(x, 0, 0), Quaternion.identity);

    [Fact]
    public void StartMenuPlaysAndExits()
    {
        Engine.Load(0);
        // exit comes first because play moves to scene 1, where the exit word no longer matches.
        Scenes.Enter("exit");
        Assert.True(Engine.quit);
        Scenes.Enter("play");
        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void ShipFliesTiltsAndStaysInBounds()
    {
        Transform ship = Scenes.ship.transform;
        // Ten frames at speed 5: -6 + 5 × 0.2 × 0.707 gives the expected -5.293, which matches the
        // x part of a normalized (1, 1) input.
        Scenes.Enter("1 1 0.2");
        Assert.Equal(-5.293f, ship.position.x, 3);
        Assert.Equal(121.82f, ship.rotation.eulerAngles.z, 2);
        Assert.Equal(1.707f, ship.GetComponent<Animator>().floats["Acceleration"], 3);
        Scenes.Enter("-1 0 0.02");
        Assert.Equal(0.5f, ship.GetComponent<Animator>().floats["Acceleration"]);
        Scenes.Enter("-1 -1 10");
        Assert.InRange(ship.position.y, -4.3f, -4.2f);
    }

    [Fact]
    public void ShipFiresBulletsThatLeave()
    {
        Scenes.Enter("0 1 0.1");
        GameObject bullet = Engine.objects.Single(obj => obj.CompareTag("bullet"));
        Assert.Equal(7.071f, bullet.GetComponent<Rigidbody2D>().velocity.y, 3);
        Scenes.Enter("0 0 2");
        Assert.False(bullet);
    }

    [Fact]
    public void EnemiesFlyInFasterAndLeave()
    {
        // Every engine pass skips an inactive ship, so it neither moves nor collides; putting the
        // prefab back lets the spawner spawn again.
        Scenes.ship.SetActive(false);
        Scenes.enemies.Add(enemyPrefab);
        Engine.Run(0.6f);
        // Single(body => body) uses Object's bool conversion to pick the one Rigidbody2D present,
        // since the bullet prefab is not in Engine.objects.
        Rigidbody2D enemy = Engine.objects.Select(obj => obj.GetComponent<Rigidbody2D>()).Single(body => body);
        float velocity = enemy.velocity.x;
        Engine.Run(1);
        Assert.True(enemy.velocity.x < velocity - 1);
        Engine.Run(5);
        Assert.False(enemy.gameObject);
    }

    [Fact]
    public void FifteenHitsShootEnemiesDown()
    {
        Scenes.ship.SetActive(false);
        // Two enemies sit on the same spot, so each bullet copy placed there touches both; 15 hits
        // bring both down and the score reads 2.
        GameObject enemy = Enemy(0);
        Enemy(0);
        for (int hit = 0; hit < 15; hit++)
        {
            Assert.True(enemy);
            Object.Instantiate(Scenes.bullet, enemy.transform.position, Quaternion.identity);
            Engine.Run(0.02f);
        }
        Assert.False(enemy);
        // A destroyed object's components can still be read, because Remove only drops the object
        // from Engine.objects and marks it.
        Assert.True(enemy.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0, Scenes.Count<Bullet>());
        Assert.Equal("2", Scenes.score.text);
    }

    [Fact]
    public void EnemyTouchingTheShipEndsTheGame()
    {
        Engine.Run(1.2f);
        Enemy(-5);
        Engine.Run(1);
        Assert.False(Scenes.ship);
        Assert.InRange(Scenes.fade.color.a, 0.4f, 0.6f);
        Assert.False(Scenes.menu.activeSelf);
        Engine.Run(1.1f);
        Assert.True(Scenes.menu.activeSelf);
    }

    [Fact]
    public void EndGameMenuRestartsOrGoesBack()
    {
        HUD.singleton.AddScore(2);
        HUD.singleton.RestartGame();
        Engine.Run(0.04f);
        Assert.Equal("0", Scenes.score.text);
        HUD.singleton.BackToMenu();
        Engine.Run(0.02f);
        Assert.Equal(0, Engine.scene);
    }

    [Fact]
    public void GameSpeedRisesAndBackgroundsScroll()
    {
        float speed = GameSpeed.singleton.GetSpeed();
        Engine.Run(1);
        Assert.True(GameSpeed.singleton.GetSpeed() > speed);
        // The constructor's frame plus 50 more make 51 frames × 0.02 s = 1.02, so this offset
        // tracks elapsed time.
        Assert.Equal(1.02f, Scenes.background.material.GetTextureOffset("_MainTex").x, 3);
        Assert.InRange(Scenes.speedBackground.material.GetTextureOffset("_MainTex").y, 0.1f, 0.2f);
    }

    [Fact]
    public void ScreenFadesBothWays()
    {
        // This is read after only the constructor's single 0.02 s frame.
        Assert.Equal(0.98f, Scenes.fade.color.a);
        HUD.singleton.FadeIn(2);
        Engine.Run(0.1f);
        Assert.InRange(Scenes.fade.color.a, 1, 1.04f);
        HUD.singleton.FadeOut();
        Engine.Run(0.6f);
        Assert.InRange(Scenes.fade.color.a, -0.04f, 0);
    }
}
