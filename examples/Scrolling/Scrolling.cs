// The engine's part of the game: builds the scene "Scrolling" from the real scripts (boxes, no art)
// and plays it from lines of typed keys, e.g. "60 up right" or "1 x".
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scrolling
{
    static readonly string[] keys = { "up", "left", "right", "x", "z" };

    static void Main()
    {
        Load();
        int frames = 0;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A blank line, one without a leading whole number, or one naming another key gets the
            // hint and runs no frames.
            if (words.Length == 0 || !int.TryParse(words[0], out int count) || words.Skip(1).Any(w => !keys.Contains(w)))
            {
                Console.WriteLine("expected: a count of frames and the keys held, of up left right x z, e.g. 60 up right");
                continue;
            }
            // Each line sets both axes afresh, so an unnamed key is released, and left with right
            // gives 0.
            Input.axes["Vertical"] = words.Contains("up") ? 1 : 0;
            Input.axes["Horizontal"] = (words.Contains("right") ? 1 : 0) - (words.Contains("left") ? 1 : 0);
            // Pressed keys are cleared after every frame, so x and z act only in the first of the
            // count frames.
            Input.pressed.UnionWith(words.Where(w => w == "x" || w == "z"));
            Run(count);
            frames += count;

            Vector3 p = GameObject.Find("Player").transform.position;
            string tags = string.Join(", ", new[] { "Sphere", "Boss", "Gem", "Laser", "Wall" }.Select(t => t + " " + GameObject.FindGameObjectsWithTag(t).Length));
            string teleporter = GameObject.Find("Teleport_Start") == null ? "hidden" : "showing";
            Console.WriteLine($"frame {frames}: {GameObject.Find("Health").GetComponent<Text>().text}, player at ({p.x:0.00}, {p.y:0.00}), {tags}, teleporter {teleporter}");
        }
    }

    // registers the scene and loads it in a frame of its own
    public static void Load()
    {
        // Registered first, as LoadScene throws for a name not in scenes.
        SceneManager.scenes["Scrolling"] = () => { Build(); Console.WriteLine("scene Scrolling loaded"); };
        SceneManager.LoadScene("Scrolling");
        // A frame of 0 s: the build runs at its end, and the clock does not move.
        SceneManager.RunFrame(0);
    }

    // frames of 1/60 s
    public static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
            SceneManager.RunFrame(1 / 60f);
    }

    // a room x -12..12, y 0..10 with the boss arena on its left (x -25..-13) and the trophy above the ceiling
    public static void Build()
    {
        Box("Ground", "Ground", 0, -0.5f, 120, 1); // wide, as the player goes through walls
        Box("Cieling", "Cieling", 0, 10.5f, 120, 1);
        Box("Wall", "Wall", 12.5f, 5, 1, 10);
        // x 13..60, y -1..11, right behind the wall at x 12..13.
        Box("Earth", "Earth", 36.5f, 5, 47, 12);
        Box("Wall", "Wall", -12.5f, 6, 1, 8); // between room and arena, open below y 2
        Box("Wall", "Wall", -25.5f, 5, 1, 10);
        Box("Earth", "Earth", -43, 5, 34, 12);

        GameObject laser = Box("Laser", "Laser", 0, 0, 0.2f, 0.1f);
        laser.AddComponent<Laser>();
        laser.SetActive(false);
        GameObject gem = Box("Gem", "Gem", 0, 0, 0.3f, 0.3f);
        gem.AddComponent<Rigidbody>();
        gem.AddComponent<Gem>().speed = 1;
        gem.SetActive(false);
        GameObject sphere = Sphere("Sphere", gem);
        GameObject rain = Sphere("Sphere", gem);
        rain.GetComponent<Bounce>().enabled = false; // keeps the velocity that Boss_Entrance gives it
        GameObject boss = Sphere("Boss", gem);

        GameObject player = Box("Player", "Player", 9, 1, 0.5f, 1);
        player.AddComponent<Rigidbody>();
        player.AddComponent<MeshRenderer>();
        player.AddComponent<Player_Movement>();
        player.AddComponent<Shoot>().laser = laser;
        player.AddComponent<AudioSource>();
        new GameObject("Fire").transform.parent = player.transform;
        foreach (string sound in new[] { "jetpack_sound", "pop_sound", "gem_sound" })
            new GameObject(sound).AddComponent<AudioSource>();
        GameObject health = new GameObject("Health");
        health.AddComponent<Text>();
        health.AddComponent<Health_Text>().player = player;
        new GameObject("Spawner").AddComponent<Spawn_Spheres>().sphere = sphere;

        GameObject area = Box("Boss_Area", "Untagged", -18.5f, 5, 15, 10);
        area.AddComponent<Boss_Entered>();
        // Its scale is taken against the area's 15 by 10, so 0.2 gives 3 by 2.
        GameObject entrance = Box("Boss_Entrance", "Untagged", -12.5f, 1, 0.2f, 0.2f, area); // x -14..-11, y 0..2
        entrance.AddComponent<Boss_Entrance>().sphere = rain;
        // 1.5 by 2 against the entrance: x -13.25..-11.75, y 0..2, filling the gap below the wall
        // between room and arena.
        Box("Boss_Wall", "Wall", -12.5f, 1, 0.5f, 1, entrance).SetActive(false);
        // Scaled before copying, so the arena's one boss, at (-19, 5), is 2 by 2.
        boss.transform.localScale = new Vector3(2, 2, 1);
        GameObject.Instantiate(boss, new Vector3(-19, 5, 0), Quaternion.identity);

        GameObject teleporter = new GameObject("Teleporter");
        teleporter.AddComponent<Enable_Teleporter>();
        GameObject start = Box("Teleport_Start", "Untagged", -23, 1, 1, 2, teleporter);
        start.AddComponent<Teleport>();
        start.SetActive(false);
        new GameObject("Teleport_End").transform.position = new Vector3(-6, 13, 0);
        Box("Ground", "Ground", -6, 11.5f, 20, 1);
        Box("Trophy", "Trophy", 2, 12.5f, 0.5f, 1).AddComponent<Rotate_Z>();
    }

    // a box with a Collider at a world position; its scale is relative to the parent's
    static GameObject Box(string name, string tag, float x, float y, float width, float height, GameObject parent = null)
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.AddComponent<Collider>();
        // Parent before position: the setter makes the world position relative to the parent, so
        // the other order would leave it off by the parent's position.
        o.transform.parent = parent?.transform;
        o.transform.position = new Vector3(x, y, 0);
        o.transform.localScale = new Vector3(width, height, 1);
        return o;
    }

    // an inactive sphere (a prefab) of size 1 whose pieces are copies of itself, with a slightly larger child that bounces it
    static GameObject Sphere(string tag, GameObject gem)
    {
        GameObject o = Box(tag, tag, 0, 0, 1, 1);
        o.AddComponent<Rigidbody>();
        Bounce bounce = o.AddComponent<Bounce>();
        bounce.sphere_prefab = o;
        bounce.gem_prefab = gem;
        Box("Top", "Untagged", 0, 0, 1.1f, 1.1f, o).AddComponent<Top_Collider>();
        o.SetActive(false);
        return o;
    }
}
