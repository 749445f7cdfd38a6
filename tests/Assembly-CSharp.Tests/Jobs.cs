/*
 * Exercises the game's scripts end to end by driving the scene frame by frame. Each test sets
 * Input axes or presses, advances time with Scrolling.Run at 1/60 s a frame, and then checks
 * positions, velocities, tags, health and sound flags. The sphere helper copies the spawner's
 * prefab with its bounce speeds set to zero, so a target can be placed exactly. A pressed key
 * counts for one frame only, because each frame clears Input.pressed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The jobs of the game, each through the scene "Scrolling" that examples/Scrolling builds.
// The engine stand-in is static, so the tests of this one class run one at a time, each on a fresh scene.
public class Jobs
{
    GameObject player, spawner;

    public Jobs()
    {
        // Load queues the scene and runs a frame of 0 s. At the end of that frame every listed
        // object, including those from the previous test, is removed, and the builder runs again.
        Scrolling.Load();
        // Axes are static and, unlike pressed keys, no frame clears them, so values held in the
        // previous test would otherwise carry over.
        Input.axes.Clear();
        player = GameObject.Find("Player");
        spawner = GameObject.Find("Spawner");
        spawner.SetActive(false); // no sphere waves unless a test asks for them
    }

    Player_Movement movement => player.GetComponent<Player_Movement>();
    Vector3 velocity(GameObject o) => o.GetComponent<Rigidbody>().velocity;
    bool playing(string sound) => GameObject.Find(sound).GetComponent<AudioSource>().isPlaying;

    // a copy of the scene's sphere prefab that stays where it is put
    GameObject sphere(float x, float y, float size = 1)
    {
        GameObject s = GameObject.Instantiate(spawner.GetComponent<Spawn_Spheres>().sphere, new Vector3(x, y, 0), Quaternion.identity);
        s.GetComponent<Bounce>().horizontal = 0;
        s.GetComponent<Bounce>().vertical = 0;
        // The scale is set after copying, and the Top child's box follows it through the parent's
        // scale: for size 0.25 the Top box is 1.1 × 0.25 = 0.275.
        s.transform.localScale = new Vector3(size, size, 1);
        return s;
    }

    [Fact]
    public void Jetpack_lifts_with_fire_and_sound_and_the_player_sinks_when_let_go()
    {
        Input.axes["Vertical"] = 1;
        Scrolling.Run(30);
        // A start height of 1 plus 4 per second for 30/60 s gives 3, which means a steady climb at
        // 4.
        Assert.Equal(1 + 4 * 0.5, player.transform.position.y, 0.01);
        Assert.True(player.transform.Find("Fire").gameObject.activeInHierarchy);
        Assert.True(playing("jetpack_sound"));
        // The expected time is 29/60, not 30/60: the sound starts in the first frame, when the
        // clock already reads 1/60, and 30 frames end at 30/60.
        Assert.Equal(29 / 60f, GameObject.Find("jetpack_sound").GetComponent<AudioSource>().time, 0.01);

        Input.axes["Vertical"] = 0;
        Scrolling.Run(1);
        Assert.False(player.transform.Find("Fire").gameObject.activeInHierarchy);
        Assert.False(playing("jetpack_sound"));
        // One frame after letting go, the speed of 4 has lost 9.8 × 1/60.
        Assert.Equal(4 - 9.8 / 60, velocity(player).y, 0.01);
    }

    [Fact]
    public void Ground_stops_the_fall_and_walks_at_downward_and_the_ceiling_stops_the_climb()
    {
        Input.axes["Horizontal"] = -1;
        Scrolling.Run(40);
        Assert.True(movement.OnGround);
        Assert.Equal(new Vector3(-10, 0, 0), velocity(player));

        Input.axes["Vertical"] = 1;
        // At y 9.3 the player's box of height 1 is clear of the ceiling, which spans 10..11. Two
        // boxes overlap once |dy| < (1 + 1)/2, which means above y 9.5, so a stop within 9.5..9.6
        // means the climb ended on first contact.
        player.transform.position = new Vector3(0, 9.3f, 0);
        Scrolling.Run(30);
        Assert.True(movement.OnCieling);
        Assert.InRange(player.transform.position.y, 9.5, 9.6);
    }

    [Fact]
    public void X_fires_a_laser_right_that_grows_until_earth_ends_it()
    {
        Scrolling.Run(30);
        Input.pressed.Add("x");
        Scrolling.Run(2);
        GameObject laser = GameObject.FindGameObjectsWithTag("Laser").Single();
        // One growth step of 0.1 lengthens the laser from 0.2 to 0.3. Its centre moves half of
        // that, 0.05, beyond player x + 0.2, so the rear end stays at player x + 0.1.
        Assert.Equal(player.transform.position.x + 0.2 + 0.05, laser.transform.position.x, 0.001);
        Assert.Equal(0.2 + 0.1, laser.transform.localScale.x, 0.001);
        Assert.True(player.GetComponent<AudioSource>().isPlaying);

        Scrolling.Run(60);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Laser"));
        Assert.False(player.GetComponent<Shoot>().firing);
    }

    [Fact]
    public void Z_fires_left_and_no_second_laser_flies_beside_it()
    {
        Scrolling.Run(30);
        Input.pressed.Add("z");
        Scrolling.Run(2);
        Input.pressed.Add("x");
        Scrolling.Run(2);
        GameObject laser = GameObject.FindGameObjectsWithTag("Laser").Single();
        // This is three growth steps to the left: 0.2 + 3 × 0.05 behind the player's x. Single
        // shows that pressing x during the flight made no second laser.
        Assert.Equal(player.transform.position.x - 0.2 - 3 * 0.05, laser.transform.position.x, 0.001);
    }

    [Fact]
    public void A_laser_pops_a_sphere_into_two_halves_going_up_and_down()
    {
        Scrolling.Run(30);
        // A sphere 0.4 off the player's height is still within 0.55, half the sum of the sphere's
        // height 1 and the laser's 0.1, so their boxes can overlap.
        GameObject popped = sphere(10, player.transform.position.y + 0.4f);
        Input.pressed.Add("x");
        Scrolling.Run(7);
        Assert.True(playing("pop_sound"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Laser"));
        Assert.False(player.GetComponent<Shoot>().firing);
        GameObject[] halves = GameObject.FindGameObjectsWithTag("Sphere");
        Assert.DoesNotContain(popped, halves);
        Assert.All(halves, h => Assert.Equal(0.5f, h.transform.localScale.x));
        Assert.Equal(new[] { -3f, 3f }, halves.Select(h => velocity(h).y).OrderBy(y => y));
    }

    [Fact]
    public void The_smallest_spheres_drop_a_gem_only_some_of_the_time()
    {
        Scrolling.Run(30);
        for (int i = 0; i < 40; i++)
            sphere(10, player.transform.position.y, 0.25f);
        Input.pressed.Add("x");
        Scrolling.Run(7);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Sphere"));
        // Of the 40 popped spheres, at least one and not all of them must have left a gem.
        Assert.InRange(GameObject.FindGameObjectsWithTag("Gem").Length, 1, 39);
    }

    [Fact]
    public void A_sphere_starts_at_its_speeds_and_bounces_off_wall_and_ground()
    {
        // Moving from (10, 1.5) at 4 per second on each axis, the box meets the ground (top at 0)
        // after 1 / (4/60) = 15 frames and the wall (from x 12) after 1.5 / (4/60) ≈ 22. Both
        // speeds have therefore flipped by frame 31.
        GameObject s = GameObject.Instantiate(spawner.GetComponent<Spawn_Spheres>().sphere, new Vector3(10, 1.5f, 0), Quaternion.identity);
        s.GetComponent<Bounce>().horizontal = 4;
        s.GetComponent<Bounce>().vertical = -4;
        Scrolling.Run(1);
        Assert.Equal(new Vector3(4, -4, 0), velocity(s));
        Scrolling.Run(30);
        Assert.Equal(new Vector3(-4, 4, 0), velocity(s));
    }

    [Fact]
    public void Spheres_come_in_waves_from_both_spawn_points()
    {
        spawner.SetActive(true);
        player.SetActive(false);
        Scrolling.Run(1);
        Vector3[] at = GameObject.FindGameObjectsWithTag("Sphere").Select(s => s.transform.position).ToArray();
        Assert.Equal(2, at.Length);
        Assert.Contains(new Vector3(6.5f, 2, 0), at);
        Assert.Contains(at, p => p.x == 11 && p.y >= 2 && p.y < 7);
        // 15 × 60 + 2 frames is just over 15 s on the frame clock, enough for at least one more
        // wave beyond the first two spheres.
        Scrolling.Run(15 * 60 + 2);
        Assert.True(GameObject.FindGameObjectsWithTag("Sphere").Length >= 4);
    }

    [Fact]
    public void A_gem_spins_and_turns_each_second_and_gives_health_when_touched()
    {
        GameObject gem = GameObject.Instantiate(spawner.GetComponent<Spawn_Spheres>().sphere.GetComponent<Bounce>().gem_prefab, new Vector3(5, 3, 0), Quaternion.identity);
        float speed = gem.GetComponent<Gem>().speed;
        Scrolling.Run(1);
        Assert.Equal(speed, velocity(gem).y);
        Assert.NotEqual(1f, gem.transform.up.y);
        Scrolling.Run(65);
        Assert.Equal(-speed, velocity(gem).y);

        gem.transform.position = player.transform.position;
        Scrolling.Run(1);
        Assert.True(playing("gem_sound"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Gem"));
        Assert.Equal(4, movement.health);
    }

    [Fact]
    public void A_sphere_costs_one_health_and_the_player_blinks_unhittable_for_a_while()
    {
        Scrolling.Run(30);
        MeshRenderer look = player.GetComponent<MeshRenderer>();
        sphere(player.transform.position.x, player.transform.position.y);
        Scrolling.Run(2);
        Assert.Equal(2, movement.health);
        Assert.True(movement.invincible);

        sphere(player.transform.position.x, player.transform.position.y);
        // Six frames after the first hit the renderer is off, which is part of the blink, and the
        // second sphere cost no health.
        Scrolling.Run(4);
        Assert.Equal(2, movement.health);
        Assert.False(look.enabled);
        Scrolling.Run(10);
        Assert.True(look.enabled);
        Assert.False(movement.invincible);
    }

    [Fact]
    public void The_boss_costs_three_and_health_at_zero_restarts_the_scene()
    {
        Scrolling.Run(30);
        movement.health = 4;
        GameObject boss = GameObject.FindGameObjectsWithTag("Boss").Single();
        boss.transform.position = player.transform.position;
        Scrolling.Run(1);
        Assert.Equal(1, movement.health);

        // The boss goes back to where the builder placed it, so it stops touching the player. The
        // 15 frames let invincibility end, which the previous test shows happens within 16 frames
        // of a hit.
        boss.transform.position = new Vector3(-19, 5, 0);
        Scrolling.Run(15);
        sphere(player.transform.position.x, player.transform.position.y);
        Scrolling.Run(2);
        // Losing the last point restarts the scene: Find now gives a new Player with health back
        // at 3, while the field still holds the old, removed one.
        Assert.NotSame(player, GameObject.Find("Player"));
        Assert.Equal(3, GameObject.Find("Player").GetComponent<Player_Movement>().health);
    }

    [Fact]
    public void The_text_follows_the_health()
    {
        Text text = GameObject.Find("Health").GetComponent<Text>();
        Scrolling.Run(1);
        Assert.Equal("Health: 3", text.text);
        movement.health = 7;
        Scrolling.Run(1);
        Assert.Equal("Health: 7", text.text);
    }

    [Fact]
    public void Spheres_rain_on_the_entrance_and_the_wall_closes_only_behind_a_player_in_the_arena()
    {
        Transform entrance = GameObject.Find("Boss_Entrance").transform;
        player.transform.position = entrance.position;
        Scrolling.Run(30);
        GameObject[] rain = GameObject.FindGameObjectsWithTag("Sphere");
        Assert.True(rain.Length >= 2);
        Assert.All(rain, s => Assert.Equal(new Vector3(-3, -1, 0), velocity(s)));
        // Every drop lies on the line through (6, 9) with slope 1/3, the same slope as its
        // velocity (-3, -1), so all the drops travel along one line.
        Assert.All(rain, s => Assert.Equal(9 + (s.transform.position.x - 6) / 3, s.transform.position.y, 0.001));

        player.transform.position = new Vector3(-9, 1, 0); // back to the room
        // The point (-9, 1) is clear of both the entrance box (x -14..-11) and the arena box (x
        // -26..-11): the player's half width of 0.25 plus the arena's 7.5 gives 7.75, less than
        // the 9.5 between their centres.
        Scrolling.Run(2);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Sphere"));
        Assert.True(entrance.GetComponent<Boss_Entrance>().exited);
        Assert.False(entrance.Find("Boss_Wall").gameObject.activeInHierarchy);

        player.transform.position = entrance.position;
        Scrolling.Run(2);
        player.transform.position = new Vector3(-18, 1, 0); // on into the arena
        Scrolling.Run(2);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Sphere"));
        Assert.True(entrance.Find("Boss_Wall").gameObject.activeInHierarchy);
    }

    [Fact]
    public void The_teleporter_shows_a_second_after_the_boss_is_gone_and_moves_the_player_to_its_end()
    {
        Scrolling.Run(70);
        Assert.Null(GameObject.Find("Teleport_Start"));
        Object.Destroy(GameObject.FindGameObjectsWithTag("Boss").Single());
        // Half a second after the boss is gone nothing shows yet; after 70 frames in all, over a
        // second, Teleport_Start is active.
        Scrolling.Run(30);
        Assert.Null(GameObject.Find("Teleport_Start"));
        Scrolling.Run(40);

        player.transform.position = GameObject.Find("Teleport_Start").transform.position;
        Scrolling.Run(1);
        Assert.Equal(GameObject.Find("Teleport_End").transform.position, player.transform.position);
    }

    [Fact]
    public void The_trophy_plays_the_gem_sound_and_starts_the_game_over()
    {
        AudioSource sound = GameObject.Find("gem_sound").GetComponent<AudioSource>();
        player.transform.position = GameObject.Find("Trophy").transform.position;
        Scrolling.Run(1);
        Assert.True(sound.isPlaying);
        Assert.NotSame(player, GameObject.Find("Player"));
    }

    [Fact]
    public void Rotate_Z_turns_a_quarter_a_second_about_forward()
    {
        Transform trophy = GameObject.Find("Trophy").transform;
        // 60 frames are 1 s, which is a quarter turn about z: up, (0, 1), turns counter-clockwise
        // to (-1, 0).
        Scrolling.Run(60);
        Assert.Equal(-1, trophy.up.x, 0.01);
        Assert.Equal(0, trophy.up.y, 0.01);
    }
}
