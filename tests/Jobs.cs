/*
 * xUnit tests that play the game through Scenes, as a player's input would, and check scene names,
 * texts, positions, velocities, gravity and how many times each sound was printed. Engine, Input,
 * Time, Physics2D, Global and Console output are static and shared, so parallel runs are switched
 * off. Each fixture resets what it can: it redirects Console to its own writer, clears held axes
 * and re-enters the stage.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts the game at the Tittle scene and clicks into the stage, as a player does; the
// engine prints each sound it plays.
public class Stage
{
    protected readonly StringWriter output = new StringWriter();

    public Stage()
    {
        // Redirected before the title is loaded, so every sound from the start of this test lands
        // in output.
        Console.SetOut(output);
        // Clears any axis a previous test left held; Press already empties the down set after its
        // frame.
        Input.axes.Clear();
        Scenes.Start();
        // Engine loads a requested scene at the end of the frame that asked for it, so the extra
        // frame is the stage's first, running its scripts' Start and then Update.
        Scenes.Click();
        Scenes.Wait(Scenes.step);
    }

    /// <summary>
    /// Get and At need an active object with that name; otherwise Find gives null and the call
    /// throws.
    /// </summary>
    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static Vector3 At(string name) => GameObject.Find(name).transform.position;
    protected static Controller controller => Get<Controller>("Main");
    /// <summary>
    /// Counts printed lines of the form "sound &lt;clip&gt; &lt;volume&gt;"; the trailing space
    /// keeps a clip name from matching a longer name that starts with it.
    /// </summary>
    protected int Played(string clip) => output.ToString().Split("sound " + clip + " ").Length - 1;

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance)
    {
        Assert.True((expected - actual).magnitude < tolerance, $"expected {expected}, got {actual}");
    }
}

public class Jobs : Stage
{
    [Fact]
    public void Title_starts_the_trial_and_a_click_or_Fire1_loads_stage_a()
    {
        // Loading the title again discards the stage that the fixture entered.
        Scenes.Start();
        Scenes.Wait(0.5f);
        Assert.Equal("Tittle", Engine.sceneName);
        Assert.True(Global.taikenban);
        Assert.Equal((1, 4), (Global.stage, Global.life));
        Assert.Equal("体験版", Get<Text>("Taikenban").text);
        Scenes.Click();
        Scenes.Wait(Scenes.step);
        Assert.Equal("a", Engine.sceneName);
        Assert.Equal("LIFE 5     STAGE 1", Get<Text>("Stage_text").text);
        Scenes.Start();
        // Fire1, held for one frame, leaves the title just as the click does.
        Scenes.Press("Fire1");
        Assert.Equal("a", Engine.sceneName);
    }

    [Fact]
    public void The_stage_lays_the_drifting_sea_and_a_gohan_on_every_tile()
    {
        GameObject[] sea = Engine.scene.Where(o => o.name == "Sea(Clone)").ToArray();
        // Expects 25 sea copies on a 5 by 5 grid, 64 apart: copy 7 sits at (64 * 2, 64 * 1) =
        // (128, 64).
        Assert.Equal(Enumerable.Range(0, 25).Select(n => (64 * (n % 5), 64 * (n / 5))), sea.Select(o => ((int)o.transform.position.x, (int)o.transform.position.y)));
        Assert.Equal(new[] { (17.5f, 3.5f), (10.5f, 7.5f), (3.5f, 17.5f) }, GameObject.FindGameObjectsWithTag("Gohan").Select(o => (o.transform.position.x, o.transform.position.y)));
        Assert.Null(Get<Tilemap>("Gohan_map").GetTile(new Vector3Int(10, 7, 0)));
        Scenes.Wait(0.5f);
        // The second copy, laid at (64, 0), is expected near (64.52, 0.52) after 0.5 s and back
        // near (64, 0) by 1.1 s.
        Near(new Vector3(64.52f, 0.52f, 0f), sea[1].transform.position, 0.01f);
        Scenes.Wait(0.6f);
        Near(new Vector3(64f, 0f, 0f), sea[1].transform.position, 0.2f);
    }

    [Fact]
    public void Ready_blinks_then_GO_turns_gravity_on_and_hides()
    {
        Text text = Get<Text>("Ready_go");
        Assert.Equal(1, Played("ready"));
        Scenes.Wait(0.5f);
        Assert.True(text.enabled);
        Scenes.Wait(0.3f);
        Assert.False(text.enabled);
        Assert.Equal(0f, Physics2D.gravity.y);
        Scenes.Wait(1.3f);
        Assert.Equal("GO !!", text.text);
        Near(new Vector3(0f, -2f, 0f), Physics2D.gravity, 0.001f);
        Scenes.Wait(4.3f);
        Assert.False(text.enabled);
    }

    [Fact]
    public void Arrows_and_the_pad_turn_gravity_and_the_camera()
    {
        Scenes.Hold("Horizontal", 1f, 1.5f);
        Assert.Equal(360f, controller.gra_dir, 0.5f);
        Scenes.Hold("Pad_plus_x", -1f, 0.5f);
        Scenes.Wait(0.2f);
        Assert.Equal(330f, controller.gra_dir, 0.5f);
        Assert.Equal(420f, Camera.main.transform.localEulerAngles.z, 0.5f);
        // This matches a gravity of length 2 at gra_dir 330°, that is -30°: x = 2 cos(-30°) ≈ 1.73
        // and y = 2 sin(-30°) = -1.
        Near(new Vector3(2f * MathF.Cos(MathF.PI / -6f), -1f, 0f), Physics2D.gravity, 0.01f);
    }

    [Fact]
    public void The_cameras_follow_the_player_and_Fire1_toggles_the_minimap()
    {
        Scenes.Hold("Horizontal", 1f, 0.5f);
        Scenes.Wait(2.5f);
        // Both cameras are expected on the player's x and y, 10 units behind it on z.
        Vector3 player = At("Player") + new Vector3(0f, 0f, -10f);
        Near(player, At("Main Camera"), 0.1f);
        Near(player, At("Cameramap(Clone)"), 0.1f);
        Assert.Equal(Camera.main.transform.localEulerAngles, GameObject.Find("Cameramap(Clone)").transform.localEulerAngles);
        Scenes.Press("Fire1");
        // Press runs a single frame, and destroyed objects leave the scene at that frame's end, so
        // the minimap is expected gone right away.
        Assert.Null(GameObject.Find("Cameramap(Clone)"));
        Scenes.Press("Fire1");
        Assert.NotNull(GameObject.Find("Cameramap(Clone)"));
    }

    [Fact]
    public void The_player_eats_the_gohan_it_falls_onto()
    {
        Scenes.Wait(4f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Gohan").Length);
        Assert.Equal(1, Played("eat"));
    }

    [Fact]
    public void The_arrow_points_at_the_nearest_gohan_and_drops_an_eaten_one()
    {
        Scenes.Hold("Horizontal", 1f, 1.5f);
        Arrow arrow = Get<Arrow>("Arrow");
        Assert.Equal(new Vector3(10.5f, 7.5f, 0f), arrow.near_gohan.transform.position);
        Assert.Equal(-180f, arrow.transform.localEulerAngles.z, 0.5f);
        // Putting the gohan on the player makes the two overlap in the next frame.
        arrow.near_gohan.transform.position = At("Player");
        Scenes.Wait(0.2f);
        Assert.Contains(arrow.near_gohan, GameObject.FindGameObjectsWithTag("Gohan"));
    }

    [Fact]
    public void Clearing_the_stage_blinks_STAGE_CLEAR_and_goes_back_to_the_title()
    {
        foreach (GameObject gohan in GameObject.FindGameObjectsWithTag("Gohan"))
        {
            // Every gohan is moved onto the player, so all of them overlap it on the next frame.
            gohan.transform.position = At("Player");
        }
        Scenes.Wait(0.5f);
        Assert.Equal("STAGE CLEAR!!", Get<Text>("Ready_go").text);
        Assert.Equal(1, Played("clear"));
        // Eight seconds after the clear the stage is still loaded; by 8.3 seconds the title is
        // back.
        Scenes.Wait(7.5f);
        Assert.Equal("a", Engine.sceneName);
        Scenes.Wait(0.3f);
        Assert.Equal("Tittle", Engine.sceneName);
    }

    [Fact]
    public void The_HUD_shows_the_lives_left_every_frame()
    {
        Assert.Equal("LIFE 5     STAGE 1", Get<Text>("Stage_text").text);
        Scenes.Wait(8f);
        Assert.Equal("LIFE 4     STAGE 1", Get<Text>("Stage_text").text);
    }

    [Fact]
    public void A_player_that_falls_off_dies_where_it_is_blinks_and_comes_back_for_a_life()
    {
        Scenes.Wait(5.5f);
        Neko neko = Get<Neko>("Player");
        Assert.True(neko.death);
        Assert.Equal(1, Played("death"));
        Assert.True(neko.death_pos.y < -0.5f);
        Near(neko.death_pos, At("Player"), 0.3f);
        SpriteRenderer spr = Get<SpriteRenderer>("Player");
        // Samples the renderer every 0.1 s for one second to catch both the shown and the hidden
        // phases of the blink.
        bool[] shown = Enumerable.Range(0, 10).Select(i => { Scenes.Wait(0.1f); return spr.enabled; }).ToArray();
        Assert.Contains(true, shown);
        Assert.Contains(false, shown);
        Scenes.Wait(1f);
        Assert.False(neko.death);
        Assert.Equal(4, Global.life);
        Near(new Vector3(10.5f, 10.5f, 0f), At("Player"), 0.1f);
    }

    [Fact]
    public void R_joystick_button_7_or_a_click_gives_up_a_life()
    {
        Neko neko = Get<Neko>("Player");
        // Each way of giving up runs one frame, and 2.1 s is enough for the cat to come back;
        // three give-ups leave two lives and three death sounds.
        foreach (Action give_up in new Action[] { () => Scenes.Press("r"), () => Scenes.Press("joystick button 7"), Scenes.Click })
        {
            give_up();
            Assert.True(neko.death);
            Scenes.Wait(2.1f);
            Assert.False(neko.death);
            Near(new Vector3(10.5f, 10.5f, 0f), At("Player"), 0.1f);
        }
        Assert.Equal(2, Global.life);
        Assert.Equal(3, Played("death"));
    }

    [Fact]
    public void Another_cat_that_falls_off_waits_at_its_start_and_comes_back()
    {
        Neko kuro = Get<Neko>("Kuro");
        Scenes.Wait(6.5f);
        Assert.True(kuro.death);
        Assert.True(At("Kuro").y < -0.5f);
        Scenes.Wait(2f);
        // While the cat waits at its start its box is off, so the engine leaves it out of every
        // overlap.
        Assert.False(Get<BoxCollider2D>("Kuro").enabled);
        Near(new Vector3(16.5f, 16.5f, 0f), At("Kuro"), 0.1f);
        Scenes.Wait(3f);
        Assert.False(kuro.death);
        Assert.True(Get<BoxCollider2D>("Kuro").enabled);
    }

    [Fact]
    public void Kuro_pushes_the_player_away_and_heads_for_it_from_a_wall()
    {
        GameObject kuro = GameObject.Find("Kuro");
        // Half a unit apart, the two 1 by 1 solid boxes overlap, so the next frame sends
        // OnCollisionStay2D both ways.
        kuro.transform.position = At("Player") + new Vector3(0.5f, 0f, 0f);
        Scenes.Wait(Scenes.step);
        Near(new Vector3(-2.5f, 0f, 0f), Get<Rigidbody2D>("Player").velocity, 0.01f);
        Near(new Vector3(1f, 0f, 0f), kuro.GetComponent<Rigidbody2D>().velocity, 0.01f);
        Assert.Equal(1, Played("kuro"));
        kuro.transform.position = At("Wall_map");
        kuro.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
        Scenes.Wait(2.1f);
        // From the wall, Kuro is expected to head at the player at speed 3, within 0.3.
        Near((At("Player") - At("Kuro")).normalized * 3f, kuro.GetComponent<Rigidbody2D>().velocity, 0.3f);
    }

    [Fact]
    public void A_flower_throws_the_cat_off()
    {
        Scenes.Hold("Horizontal", 1f, 1.5f);
        Scenes.Wait(2.5f);
        Assert.Equal(1, Played("flower"));
        Assert.True(Get<Rigidbody2D>("Player").velocity.x < -3f);
    }

    [Fact]
    public void A_warp_sends_the_cat_to_its_other_warp_and_not_straight_back()
    {
        // Holding left from (10.5, 10.5) heads toward warp_a at (6.5, 10.5); the player is
        // expected to end on warp_b's row, y = 17.5.
        Scenes.Hold("Horizontal", -1f, 1.5f);
        Scenes.Wait(2.5f);
        Assert.Equal(1, Played("warp"));
        Assert.Equal(17.5f, At("Player").y, 0.1f);
        Sprite warp = Get<SpriteRenderer>("warp1").sprite, line = Get<SpriteRenderer>("Warp_line").sprite;
        Scenes.Wait(Scenes.step);
        // Both sprites are expected to change on the frame after the warp.
        Assert.NotEqual(warp, Get<SpriteRenderer>("warp1").sprite);
        Assert.NotEqual(line, Get<SpriteRenderer>("Warp_line").sprite);
    }

    [Fact]
    public void The_moving_floor_turns_back_past_its_bounds_along_y_or_x()
    {
        Rigidbody2D rb = Get<Rigidbody2D>("Idou_yuka_kabe");
        Scenes.Wait(0.5f);
        Assert.Equal(new Vector2(0f, 2f), rb.velocity);
        Scenes.Wait(0.5f);
        Assert.Equal(new Vector2(0f, -2f), rb.velocity);
        Scenes.Wait(1.5f);
        Assert.Equal(new Vector2(0f, 2f), rb.velocity);
        // Turning up_down off mid-run switches the expected motion to the x axis at the same speed
        // of 2.
        Get<Idou_yuka_kabe>("Idou_yuka_kabe").up_down = false;
        Scenes.Wait(0.1f);
        Assert.Equal(new Vector2(2f, 0f), rb.velocity);
        Scenes.Wait(2.5f);
        Assert.Equal(new Vector2(-2f, 0f), rb.velocity);
    }

    [Fact]
    public void Tora_turns_at_its_power()
    {
        float z = GameObject.Find("Tora").transform.localEulerAngles.z;
        Scenes.Wait(1f);
        // With power 90, the angle is expected to grow by 90 in one second.
        Assert.Equal(z + 90f, GameObject.Find("Tora").transform.localEulerAngles.z, 0.1f);
    }

    [Fact]
    public void Mask_hides_its_sprite_and_Coll_size_fits_its_box_to_it()
    {
        // Both checks hold after the fixture's first stage frame, with no further waiting.
        Assert.False(Get<SpriteRenderer>("Mask").enabled);
        Assert.Equal(new Vector2(3f, 1f), Get<BoxCollider2D>("Coll_size").size);
    }
}
