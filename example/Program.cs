/*
 * Runs the game headless as a text loop: Engine.Load(0) calls Scenes.Build through
 * Engine.buildScene, and each input line then goes to Scenes.Enter. Enter either presses a menu
 * button or holds the two input axes for some seconds, advances the engine, and returns the Status
 * line that gets printed. Scenes keeps static handles to the objects it builds so that Enter and
 * Status can reach them, and each build of scene 1 replaces them. The loop ends at end of input or
 * once Engine.quit is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// The Unity player's part: builds the scenes, feeds them keys and clicks from standard input, prints the screen.
Engine.buildScene = Scenes.Build;
Engine.Load(0);
Console.WriteLine(Scenes.Status());
for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
{
    Console.WriteLine(Scenes.Enter(line));
}

// The scenes as the editor saves them; the effects are blank (no art here).
public static class Scenes
{
    public static StartMenu startMenu;
    public static GameObject ship, menu, bullet;
    public static List<GameObject> enemies;
    public static Renderer background, speedBackground;
    public static Image fade;
    public static TextMeshProUGUI score;

    public static void Build(int index)
    {
        if (index == 0)
        {
            startMenu = Place(0).With<StartMenu>().GetComponent<StartMenu>();
            return;
        }
        // The bullet and the enemy are prefabs made without Place, so they are not in
        // Engine.objects and the engine never runs them; only their Instantiate copies take part
        // in frames.
        bullet = new GameObject { tag = "bullet" }.With<Rigidbody2D>().With<Collider2D>().With<Bullet>();
        // This list object itself becomes the spawner's enemyPrefabs field below, so emptying or
        // refilling Scenes.enemies changes what the spawner can pick.
        enemies = new() { new GameObject().With<Rigidbody2D>().With<Collider2D>().With<AudioSource>().With<EnemyMovement>("speed", 2f)
            .With<EnemyDamage>("hitEffect", new GameObject(), "destroyEffect", new GameObject()) };
        background = Place(0).With<Renderer>().With<BackgroundOffset>().GetComponent<Renderer>();
        speedBackground = Place(0).With<Renderer>().With<GameSpeed>("startSpeed", 1f, "speedAcceleration", 1f).GetComponent<Renderer>();
        ship = Place(-6, "Player").With<Collider2D>().With<Animator>()
            .With<PlayerController>("speed", 5f, "shootFrequency", 0.1f, "bulletPrefab", bullet, "bulletSpeed", 10f, "deathEffect", new GameObject());
        Place(10).With<EnemySpawner>("enemyPrefabs", enemies);
        menu = Place(0).With<TextMeshProUGUI>();
        // Stays hidden until the game ends, and Enter accepts restart and menu only while it is
        // shown.
        menu.SetActive(false);
        GameObject hud = Place(0).With<Image>().With<TextMeshProUGUI>();
        fade = hud.GetComponent<Image>();
        score = hud.GetComponent<TextMeshProUGUI>();
        hud.With<HUD>("fadeImage", fade, "scoreText", score, "scoreFinalText", menu.GetComponent<TextMeshProUGUI>(), "endGameMenu", menu);
    }

    public static string Enter(string line)
    {
        // Words that are not numbers become NaN, and every comparison with NaN is false, so any
        // such word fails the axes check below and brings back the usage text.
        float[] values = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(word => float.TryParse(word, out float value) ? value : float.NaN).ToArray();
        // menu?.activeSelf is null until scene 1 has been built once, which matters only for the
        // scene-1 arms.
        Action button = (Engine.scene, line, menu?.activeSelf) switch
        {
            (0, "play", _) => startMenu.Play,
            (0, "exit", _) => startMenu.Exit,
            (1, "restart", true) => HUD.singleton.RestartGame,
            (1, "menu", true) => HUD.singleton.BackToMenu,
            _ => null
        };
        if (button != null)
        {
            button();
            // Runs two 0.02 s frames: a scene load queued by SceneManager.LoadScene runs among the
            // timers at the end of the first frame, and the rebuilt scene's behaviours get Start
            // in the second.
            Engine.Run(0.04f);
        }
        else if (values.Length == 3 && Math.Abs(values[0]) <= 1 && Math.Abs(values[1]) <= 1 && values[2] >= 0)
        {
            Input.axes["Horizontal"] = values[0];
            Input.axes["Vertical"] = values[1];
            Engine.Run(values[2]);
        }
        else
        {
            return "usage: H V S (axes -1..1 held for S seconds) | play | exit | restart | menu\n" + Status();
        }
        return Status();
    }

    /// <summary>
    /// Counts objects in Engine.objects, inactive ones included; prefabs are outside that list and
    /// are never counted.
    /// </summary>
    public static int Count<T>() => Engine.objects.Count(obj => obj.GetComponent<T>() != null);

    /// <summary>
    /// The scene-1 text reads GameSpeed.singleton, score, fade and menu, so scene 1 must be built;
    /// a texture offset that was never set reads as 0.
    /// </summary>
    public static string Status() => Engine.scene == 0 ? $"{Engine.time:F2}s scene 0, start menu"
        : $"{Engine.time:F2}s scene 1, ship {(ship ? $"{ship.transform.position.x:F2} {ship.transform.position.y:F2}" : "none")}, enemies {Count<EnemyDamage>()}"
            + $", bullets {Count<Bullet>()}, score {score.text}, speed {GameSpeed.singleton.GetSpeed():F2}, backgrounds {background.material.GetTextureOffset("_MainTex").x:F2}"
            + $" {speedBackground.material.GetTextureOffset("_MainTex").y:F2}, fade {fade.color.a:F2}{(menu.activeSelf ? $", end-game menu: final score {menu.GetComponent<TextMeshProUGUI>().text}" : "")}";

    static GameObject Place(float x, string tag = "")
    {
        GameObject obj = new() { tag = tag };
        obj.transform.position = new Vector3(x, 0, 0);
        Engine.objects.Add(obj);
        return obj;
    }

    /// <summary>
    /// fieldsAndValues alternates field names and values. GetField looks only for non-public
    /// instance fields, so a public or misspelled name gives null and SetValue then throws
    /// NullReferenceException. It returns the GameObject rather than the component, so calls can
    /// chain.
    /// </summary>
    static GameObject With<T>(this GameObject obj, params object[] fieldsAndValues) where T : Component, new()
    {
        T component = obj.AddComponent<T>();
        for (int i = 0; i < fieldsAndValues.Length; i += 2)
        {
            typeof(T).GetField((string)fieldsAndValues[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, fieldsAndValues[i + 1]);
        }
        return obj;
    }
}
