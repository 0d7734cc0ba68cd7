/*
 * xUnit tests that build each stage with stagemaker and advance a shared simulated clock through
 * Engine.Run, Engine.Frame or the stage's own frame and run. Helpers make bare tagged shots, play
 * until a condition holds, and read the sprite name shown. The tests set and read static state
 * such as SceneManager.requested and Engine.errors, and parallel runs are turned off for the
 * assembly. Most tests parent a shot to its target so it keeps overlapping, then check timings as
 * windows around the expected second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/JOBS.md, each on a stage that the example's scene building makes, then
// tests of the branches the jobs rest on.
public class jobs
{
    static stagemaker stage(string scene)
    {
        // Reseeding before every build starts each stage's random picks from the same state, so
        // wave layouts and laserrandom repeat between runs.
        UnityEngine.Random.InitState(7);
        return stagemaker.make(scene);
    }

    static GameObject shot(string tag, float x, float y)
    {
        // Only a tag, a BoxCollider2D and a Rigidbody2D are given, which is enough for the trigger
        // callbacks to see the object; it has no script of its own.
        var o = new GameObject(tag) { tag = tag };
        o.transform.position = new Vector3(x, y);
        o.AddComponent<BoxCollider2D>();
        o.AddComponent<Rigidbody2D>();
        return o;
    }

    // Plays, the player shooting, until done() holds or `seconds` have passed.
    static void until(stagemaker s, Func<bool> done, double seconds)
    {
        // end is fixed once, and done() is checked before each frame, so a condition that already
        // holds runs no frame at all.
        for (var end = s.time + seconds; !done() && s.time < end;) s.frame();
    }

    /// <summary>
    /// Faces are compared by sprite name, e.g. "ikari" or "naki".
    /// </summary>
    static string face(GameObject o) => o.GetComponent<SpriteRenderer>().sprite.name;

    [Fact]
    public void job1_background_rises_and_wraps()
    {
        var s = stage("stage1");
        Engine.Run(3);
        // The window allows for frame steps. Half a second later y is near -15.7 and x is 0, which
        // shows the background wrapped instead of rising on.
        Assert.InRange(s.back.transform.position.y, 8.8f, 9.1f);
        Engine.Run(0.5);
        Assert.Equal(0, s.back.transform.position.x);
        Assert.InRange(s.back.transform.position.y, -15.91f, -15.5f);
    }

    [Fact]
    public void job2_waves_of_seven_then_the_boss_is_called()
    {
        var s = stage("stage1");
        var maker = s.zako.GetComponent<zakonekomaker>();
        Engine.Run(0.22);
        var wave = GameObject.FindGameObjectsWithTag("zako");
        // Each wave is seven minions: five high at y ≥ 11 and one at each side, x = ±6.5. Each
        // wave lowers zakokazu by 7, so 21 → 14 → 7 → 0.
        Assert.Equal(7, wave.Length);
        Assert.Equal(5, Array.FindAll(wave, z => z.transform.position.y >= 11).Length);
        Assert.Single(wave, z => z.transform.position.x == -6.5f);
        Assert.Single(wave, z => z.transform.position.x == 6.5f);
        Assert.Equal(14, maker.zakokazu);
        Engine.Run(3);
        Assert.Equal(7, maker.zakokazu);
        Assert.True(s.zako.GetComponent<AudioSource>().isPlaying);
        Engine.Run(6.1);
        Assert.Equal(0, maker.zakokazu);
        Assert.True(maker.bossfight);
        Assert.False(s.zako.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void job2_gori_calls_the_boss_3s_late_and_no_wave_comes_without_the_player()
    {
        var s = stage("stage3");
        var maker = s.zako.GetComponent<zakogorimaker>();
        // On stage3 the count is 0 by 9.3s, but bossfight turns true only after another 3s.
        Engine.Run(9.3);
        Assert.Equal(0, maker.zakokazu);
        Assert.False(maker.bossfight);
        Engine.Run(3);
        Assert.True(maker.bossfight);

        // A count that is not a multiple of seven still calls the boss.
        s = stage("stage3");
        maker = s.zako.GetComponent<zakogorimaker>();
        // With 10 the count goes 10 → 3 → below zero, and bossfight is still set by 9.3s.
        maker.zakokazu = 10;
        Engine.Run(9.3);
        Assert.True(maker.bossfight);

        s = stage("stage2");
        // With the player inactive, the stage2 count stays at its starting 21 and no minion
        // spawns.
        s.player.SetActive(false);
        Engine.Run(4);
        Assert.Equal(21, s.zako.GetComponent<zakoinumaker>().zakokazu);
        Assert.Empty(GameObject.FindGameObjectsWithTag("zako"));
    }

    [Fact]
    public void job3_minions_shoot_take_hits_and_all_die_at_hpoint_100()
    {
        var s = stage("stage3");
        Engine.Run(2.3);
        foreach (var z in GameObject.FindGameObjectsWithTag("zako"))
            Assert.Equal(-Math.Sign(z.transform.position.x), Math.Sign(z.GetComponent<Rigidbody2D>().velocity.x));
        Engine.Run(2.7);
        var shots = GameObject.FindGameObjectsWithTag("enemytama");
        Assert.NotEmpty(shots);
        Assert.All(shots, t => Assert.NotNull(t.GetComponent<zakotamacontrol>()));

        var target = GameObject.FindGameObjectsWithTag("zako")[0];
        // Parenting the shot and stopping the target keeps the two overlapping for the whole
        // check.
        shot("nazotama", target.transform.position.x, target.transform.position.y).transform.SetParent(target.transform);
        target.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        Engine.Run(0.14);
        // At 0.14s the red flash is showing, and by 0.64s the minion is gone.
        Assert.Equal(Color.red, target.GetComponent<SpriteRenderer>().color);
        Engine.Run(0.5);
        Assert.False(target.activeSelf);

        // Raising hpoint to 100 clears every minion and every enemy shot within 0.5s.
        s.henemy.GetComponent<enemy1hmode>().hpoint = 100;
        Engine.Run(0.5);
        Assert.Empty(GameObject.FindGameObjectsWithTag("zako"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("enemytama"));
    }

    [Fact]
    public void job3_inu_dives_at_the_player_after_3s_and_neko_keeps_its_pick()
    {
        stage("stage2");
        Engine.Run(3.3);
        // Divers are the ones with y velocity -4.5. Those within 0.2 of x = 0 are skipped, because
        // the sign there can be 0.
        var dives = Array.FindAll(GameObject.FindGameObjectsWithTag("zako"), z => z.GetComponent<Rigidbody2D>().velocity.y == -4.5f);
        Assert.Equal(7, dives.Length);
        foreach (var z in dives)
            if (Math.Abs(z.transform.position.x) > 0.2f)
                Assert.Equal(-Math.Sign(z.transform.position.x), Math.Sign(z.GetComponent<Rigidbody2D>().velocity.x));
        var s = stage("stage1");
        Engine.Run(1.3);
        var nekos = GameObject.FindGameObjectsWithTag("zako");
        foreach (var z in nekos)
            Assert.Contains(z.GetComponent<Rigidbody2D>().velocity.x, new[] { 0f, 0.75f, -0.75f });

        // At hpoint 100 each dies once, with one explosion.
        s.henemy.GetComponent<enemy1hmode>().hpoint = 100;
        Engine.Run(0.5);
        Assert.Empty(GameObject.FindGameObjectsWithTag("zako"));
        // Counting objects named bakuhatu checks that each neko leaves exactly one explosion.
        Assert.Equal(nekos.Length, Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "bakuhatu").Length);
    }

    [Fact]
    public void job4_armour_comes_off_in_order()
    {
        var s = stage("stage1");
        // Minions are disabled so that only the shot parented to the boss hits the armour.
        s.zako.SetActive(false);
        shot("tama", 0, 13).transform.SetParent(s.boss.transform);
        Engine.Run(1);
        // After 1s cloth1 is still at 60 while subcloth1 has lost HP, so only the outer layer
        // takes hits at first.
        Assert.Equal(60, s.cloths[1].GetComponent<clothcontrol>().clothHP);
        Assert.True(s.cloths[0].GetComponent<subclothcontrol>().subclothHP < 60);
        var order = new List<string>();
        // Up to 3000 frames are played, recording each piece the first frame it goes inactive;
        // this gives the break order.
        for (var i = 0; i < 3000 && order.Count < 5; i++)
        {
            Engine.Frame();
            foreach (var c in s.cloths)
                if (!c.activeSelf && !order.Contains(c.name)) order.Add(c.name);
        }
        Assert.Equal(new[] { "subcloth1", "cloth1", "subcloth2", "cloth2", "cloth3" }, order);
        Assert.True(s.cloths[0].GetComponent<subclothcontrol>().subcloth1break);
        Assert.True(s.cloths[1].GetComponent<clothcontrol>().cloth1break);
        Assert.True(s.cloths[2].GetComponent<subcloth2control>().subcloth2break);
        Assert.True(s.cloths[3].GetComponent<cloth2control>().cloth2break);
        Assert.True(s.cloths[4].GetComponent<cloth3control>().cloth3break);
    }

    // Plays a normal stage to CLEAR; returns the faces seen and the seconds from the boss hiding to
    // CLEAR showing. check() runs each frame.
    static (HashSet<string> faces, double wait) clear(stagemaker s, Action check = null)
    {
        var faces = new HashSet<string>();
        double hid = -1;
        var music = false;
        // The callback also records faces, boss music once the boss is at y ≤ 4.01, and the first
        // second the boss is hidden. It stops when CLEAR shows, with a 90s cap.
        until(s, () =>
        {
            check?.Invoke();
            if (s.boss.activeSelf) faces.Add(face(s.boss));
            if (s.boss.activeSelf && s.boss.transform.position.y <= 4.01f && s.boss.GetComponent<AudioSource>().isPlaying) music = true;
            if (!s.boss.activeSelf && hid < 0) hid = s.time;
            return s.CLEAR.activeSelf;
        }, 90);
        Assert.True(s.CLEAR.activeSelf);
        Assert.True(music);
        Assert.False(s.boss.GetComponent<AudioSource>().isPlaying);
        Assert.NotNull(GameObject.FindGameObjectWithTag("giveup"));
        Assert.Empty(Engine.errors);
        // wait is measured from the boss hiding to CLEAR appearing.
        return (faces, s.time - hid);
    }

    [Fact]
    public void job5_boss1_shows_each_face_and_gives_up()
    {
        var s = stage("stage1");
        var (faces, wait) = clear(s, () =>
        {
            // A nazotama is added only while the boss shows ikari and no nazotama exists, so at
            // most one is out at a time.
            if (s.boss.activeSelf && face(s.boss) == "ikari" && !GameObject.FindGameObjectWithTag("nazotama"))
                shot("nazotama", s.boss.transform.position.x, s.boss.transform.position.y).transform.SetParent(s.boss.transform);
        });
        Assert.Superset(new HashSet<string> { "egao", "mu", "ikari", "te" }, faces);
        // CLEAR follows the boss hiding by about 3s.
        Assert.InRange(wait, 2.95, 3.05);
    }

    [Fact]
    public void job6_boss2_fires_lasers_the_way_laserrandom_says()
    {
        var s = stage("stage2");
        var boss = s.boss.GetComponent<Enemy2control>();
        var ways = new[] { Vector3.down, Vector3.up, Vector3.right, Vector3.left };
        var seen = new HashSet<GameObject>();
        var (faces, _) = clear(s, () =>
        {
            foreach (var t in GameObject.FindGameObjectsWithTag("enemytama"))
            {
                var v = t.GetComponent<Rigidbody2D>().velocity;
                // Non-laser shots, still shots and shots already checked are skipped, so each
                // laser is checked once, on its first moving frame.
                if (t.GetComponent<laser2tamacontrol>() == null || v.x == 0 && v.y == 0 || !seen.Add(t)) continue;
                // laserrandom picks the direction: 1 down, 2 up, 3 right, 4 left, each at speed
                // 20.
                Assert.Equal(ways[boss.laserrandom - 1] * 20, (Vector3)v);
            }
        });
        Assert.NotEmpty(seen);
        Assert.Superset(new HashSet<string> { "egao", "mu", "ikari" }, faces);
    }

    [Fact]
    public void job7_boss3_sets_bosstama_and_its_shots_start_by_it()
    {
        var s = stage("stage3");
        var boss = s.boss.GetComponent<Enemy3control>();
        int falling = 0, burst = 0;
        var seen = new HashSet<GameObject>();
        var (faces, _) = clear(s, () =>
        {
            foreach (var t in GameObject.FindGameObjectsWithTag("enemytama"))
            {
                var v = (Vector3)t.GetComponent<Rigidbody2D>().velocity;
                if (t.GetComponent<enemyhikaritama>() == null || v.magnitude == 0 || !seen.Add(t)) continue;
                // While bosstama is set, new shots move at speed 1 in a burst. Otherwise they fall
                // at 1 to 2 units per second.
                if (boss.bosstama) { burst++; Assert.Equal(1, v.magnitude, 3); }
                else { falling++; Assert.InRange(-v.y, 1f, 2f); }
            }
        });
        Assert.True(falling > 0 && burst > 0);
        Assert.Superset(new HashSet<string> { "egao", "mu", "ikari" }, faces);
    }

    [Fact]
    public void job7_hikaritama_grows_then_vanishes_and_falls_to_shots_while_small()
    {
        var s = stage("stage3");
        s.zako.SetActive(false);
        // Minions and the field are disabled so that nothing else can remove the big shot.
        s.field.SetActive(false);
        var prefab = s.boss.GetComponent<Enemy3control>().enemytama7;
        var big = Object.Instantiate(prefab);
        Engine.Run(39.9);
        // The shot stays at scale 1 with its collider off until 40s. By 40.1s it is at scale 2,
        // its collider is on and kirikae is set; by 40.4s it is destroyed.
        Assert.Equal(1, big.transform.localScale.x);
        Assert.False(big.GetComponent<BoxCollider2D>().enabled);
        Engine.Run(0.2);
        Assert.Equal(2, big.transform.localScale.x);
        Assert.True(big.GetComponent<BoxCollider2D>().enabled);
        Assert.True(big.GetComponent<Animator>().GetBool("kirikae"));
        Engine.Run(0.3);
        // Unity's bool conversion of an Object is false once it is destroyed.
        Assert.False(big);

        var small = Object.Instantiate(prefab);
        // A shot parented to the small orb destroys it within 1s, before it grows.
        shot("tama", 0, 0).transform.SetParent(small.transform);
        Engine.Run(1);
        Assert.False(small);
    }

    [Fact]
    public void job8_enemy_shots_vanish_on_the_player_home_in_and_go_with_the_boss()
    {
        var s = stage("stage1");
        s.zako.SetActive(false);
        var boss = s.boss.GetComponent<enemycontrol>();
        var hit = Object.Instantiate(boss.enemytama, s.player.transform.position, Quaternion.identity);
        Engine.Run(0.08);
        // A shot placed on the player survives 0.08s but is gone by 0.18s.
        Assert.True(hit);
        Engine.Run(0.1);
        Assert.False(hit);

        var homing = Object.Instantiate(boss.enemytama4, new Vector3(0, 0), Quaternion.identity);
        Engine.Run(2);
        var far = (s.player.transform.position - homing.transform.position).magnitude;
        Engine.Run(1);
        // The homing shot closes more than one unit on the player in one second. It lives until
        // about 5.9s and is gone by 6.1s.
        Assert.True((s.player.transform.position - homing.transform.position).magnitude < far - 1);
        Engine.Run(3.9);
        Assert.True(homing);
        Engine.Run(0.2);
        Assert.False(homing);

        var ex = Object.Instantiate(boss.enemytama2, new Vector3(0, 0), Quaternion.identity);
        Engine.Run(0.1);
        // enemytama2 moves at speed 5 and is removed within 0.04s of the boss going inactive.
        Assert.Equal(5, ((Vector3)ex.GetComponent<Rigidbody2D>().velocity).magnitude, 3);
        s.boss.SetActive(false);
        Engine.Run(0.04);
        Assert.False(ex);
    }

    [Fact]
    public void job9_clear_plays_its_sound_and_z_goes_to_the_h_stage()
    {
        var s = stage("stage2");
        s.CLEAR.SetActive(true);
        Engine.Run(0.1);
        Assert.True(s.CLEAR.GetComponent<AudioSource>().isPlaying);
        // CLEAR plays its sound but loads no scene until Z is pressed; Z then requests stage2-h.
        Assert.Null(SceneManager.requested);
        s.press = "Z";
        s.run(0.1);
        Assert.Equal("stage2-h", SceneManager.requested);
    }

    [Fact]
    public void job10_retry_shows_5s_after_the_loss_and_keys_leave()
    {
        var s = stage("stage1");
        s.lose = 1;
        s.press = "X";
        // With lose = 1 and X held, GameOver shows at 5.9s. By 6.9s Retry has replaced it and
        // "title" is requested; with lose = 0 and Z, the same stage is reloaded.
        s.run(5.9);
        Assert.True(s.GameOver.activeSelf);
        Assert.False(s.Retry.activeSelf);
        s.run(1);
        Assert.False(s.GameOver.activeSelf);
        Assert.True(s.Retry.activeSelf);
        Assert.Equal("title", SceneManager.requested);

        s = stage("stage3");
        s.lose = 0;
        s.press = "Z";
        s.run(6);
        Assert.Equal("stage3", SceneManager.requested);
    }

    [Fact]
    public void job10_the_field_destroys_what_leaves_it()
    {
        stage("stage1");
        var heart = shot("heart", 0, 10);
        // The heart starts at y = 10, rises at 5 per second and leaves the field, which destroys
        // it within 0.5s.
        heart.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 5);
        Engine.Run(0.5);
        Assert.False(heart);
    }

    [Fact]
    public void job11_nazotama_at_dankai_3_clears_the_h_stage()
    {
        var s = stage("stage1-h");
        var h = s.henemy.GetComponent<enemy1hmode>();
        s.shot = "nazotama";
        s.press = "Z";
        var shook = false;
        // shook records whether movechu was ever true, so the loop ends only once the henemy has
        // moved and hclear holds.
        until(s, () => (shook |= h.movechu) && h.hclear, 90);
        Assert.True(h.hclear);
        Assert.True(h.hpoint >= h.henka3);
        s.run(0.1);
        // The full gauge text uses a full-width percent sign.
        Assert.Equal("H 100％", s.gauge.GetComponent<UnityEngine.UI.Text>().text);
        // hclear shows after about 1s, and Retry and the reload of stage1-h follow about 2s later.
        Assert.False(s.hclear.activeSelf);
        Assert.False(s.zako.GetComponent<AudioSource>().isPlaying);
        s.run(1);
        Assert.True(s.hclear.activeSelf);
        Assert.Null(SceneManager.requested);
        s.run(2.1);
        Assert.True(s.Retry.activeSelf);
        Assert.Equal("stage1-h", SceneManager.requested);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void job11_tama_hits_go_on_raising_the_gauge_at_dankai_2_and_3()
    {
        var s = stage("stage2-h");
        var h = s.henemy.GetComponent<enemy1hmode>();
        var hearts = false;
        // Plain tama hits go on spawning hearts and raising hpoint up to henka3. Switching to
        // nazotama then clears within 5s.
        until(s, () => (hearts |= GameObject.FindGameObjectWithTag("heart")) && h.hpoint >= h.henka3, 90);
        Assert.True(hearts);
        Assert.True(h.hpoint >= h.henka3);
        s.shot = "nazotama";
        until(s, () => h.hclear, 5);
        Assert.True(h.hclear);
    }

    [Fact]
    public void job11_the_gauge_at_henka1_loads_taiken()
    {
        var s = stage("stage3-h");
        var h = s.henemy.GetComponent<enemy1hmode>();
        // One below henka1 loads nothing; exactly henka1 requests taiken on the next frame.
        h.hpoint = h.henka1 - 1;
        Engine.Run(0.1);
        Assert.Null(SceneManager.requested);
        h.hpoint = h.henka1;
        Engine.Frame();
        Assert.Equal("taiken", SceneManager.requested);
    }

    [Fact]
    public void job12_effects_explode_drift_and_swap_faces()
    {
        var s = stage("stage1");
        var boom = Object.Instantiate(s.bakuhatu);
        Engine.Run(0.1);
        Assert.True(boom.GetComponent<AudioSource>().isPlaying);
        // The explosion plays its sound, is still there at 0.58s and is gone by 0.64s.
        Engine.Run(0.48);
        Assert.True(boom);
        Engine.Run(0.06);
        Assert.False(boom);

        var heart = Object.Instantiate(s.heart, new Vector3(0, 0), Quaternion.identity);
        Engine.Run(0.3);
        // A new heart is moving after 0.3s.
        Assert.NotEqual(0, ((Vector3)heart.GetComponent<Rigidbody2D>().velocity).magnitude);

        var giveup = Object.Instantiate(s.giveup, new Vector3(3, 0), Quaternion.identity);
        var nazotama = shot("nazotama", 3, 0);
        Engine.Frame();
        // A nazotama next to the giveup figure shows naki, and moving it 5 units away brings back
        // the giveup face.
        Assert.Equal("naki", face(giveup));
        nazotama.transform.position = new Vector3(3, 5);
        Engine.Frame();
        Assert.Equal("giveup", face(giveup));
    }
}
