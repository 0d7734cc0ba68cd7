// The engine's part for one stage scene: it creates the scene's objects and prefabs with the game's
// classes, wires their public fields as the scene's inspector would, and plays it frame by frame,
// standing in for the person playing (the player's own script is not in src/).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class stagemaker
{
    public static readonly string[] stages = { "stage1", "stage2", "stage3", "stage1-h", "stage2-h", "stage3-h" };
    public string scene;
    public int number;
    public bool hmode;
    public GameObject back, player, field, Retry, GameOver, CLEAR, hclear, zako, boss, henemy, gauge, heart, bakuhatu, giveup;
    // subcloth1, cloth1, subcloth2, cloth2, cloth3
    public GameObject[] cloths = new GameObject[0];
    // What the person playing does: the shot's tag, the second the player is shot down (-1: never)
    // and the key held once a Retry, CLEAR or hclear screen shows.
    public string shot = "tama";
    public double lose = -1;
    public string press;
    public double time;

    static GameObject obj(string name, string tag, float x, float y, float w, float h, bool body)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        o.AddComponent<SpriteRenderer>().sprite = face(name);
        if (w > 0) o.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        if (body) o.AddComponent<Rigidbody2D>();
        return o;
    }

    static GameObject prefab(GameObject o)
    {
        Engine.Prefab(o);
        return o;
    }

    static GameObject hidden(GameObject o)
    {
        o.SetActive(false);
        return o;
    }

    // Sets public fields by name, as the scene's inspector does.
    static Component add(GameObject o, Type type, params (string name, object value)[] fields)
    {
        var c = o.AddComponent(type);
        foreach (var (name, value) in fields) type.GetField(name).SetValue(c, value);
        return c;
    }

    static GameObject tama(string name, Type type, params (string, object)[] fields)
    {
        var t = prefab(obj(name, "enemytama", 0, 0, 0.4f, 0.4f, true));
        add(t, type, fields);
        return t;
    }

    static Type game(string name) => typeof(backmove).Assembly.GetType(name);

    static Sprite face(string name) => new Sprite { name = name };

    public static stagemaker make(string scene)
    {
        Engine.Clear();
        var s = new stagemaker { scene = scene, number = scene[5] - '0', hmode = scene.EndsWith("-h") };
        s.back = obj("back", "Untagged", 0, 0, 0, 0, true);
        add(s.back, typeof(backmove), ("rb", s.back.GetComponent<Rigidbody2D>()));
        s.player = obj("player", "Player", 0, -8, 1, 1, false);
        s.Retry = hidden(new GameObject("Retry"));
        s.bakuhatu = prefab(new GameObject("bakuhatu"));
        s.bakuhatu.AddComponent<AudioSource>();
        add(s.bakuhatu, typeof(bakuhatucontrol));
        s.heart = prefab(obj("heart", "heart", 0, 0, 0.5f, 0.5f, true));
        add(s.heart, typeof(heartcontrol), ("spped", 1f));
        s.zako = new GameObject("zakomaker");
        s.zako.AddComponent<AudioSource>().Play();
        s.field = obj("field", "Untagged", 0, 0, 14, 20.8f, false);
        var minion = prefab(obj("zako", "zako", 0, 0, 1, 1, true));
        var who = new[] { "neko", "inu", "gori" }[s.number - 1];
        add(minion, game("zako" + who + "control"), ("zako" + who + "HP", 3), ("speed", 1.5f), ("heart", s.heart), ("bakuhatu", s.bakuhatu));
        if (s.number == 3)
            minion.GetComponent<zakogoricontrol>().enemytama = tama("zakotama", typeof(zakotamacontrol));

        s.henemy = obj("h-enemy", "h-enemy", 0, 3, s.hmode ? 3 : 0, 3, s.hmode);
        add(s.henemy, typeof(enemy1hmode), ("spriteRenderer", s.henemy.GetComponent<SpriteRenderer>()),
            ("naki", face("naki")), ("giveup", face("giveup")), ("heart", s.heart), ("bakuhatu", s.bakuhatu),
            ("henka1", s.hmode ? 40 : 100), ("henka2", s.hmode ? 10 : 100), ("henka3", s.hmode ? 20 : 100));
        s.henemy.GetComponent<SpriteRenderer>().sprite = face("giveup");

        if (s.hmode)
        {
            s.hclear = hidden(new GameObject("hclear"));
            add(s.field, typeof(fieldhmode), ("player", s.player), ("Retry", s.Retry), ("enemy", s.henemy), ("hclear", s.hclear), ("number", s.number));
            s.gauge = new GameObject("gauge");
            add(s.gauge, typeof(Hpoint), ("hpoint", s.henemy), ("hclear", s.hclear), ("H", s.gauge.AddComponent<Text>()), ("machi", 1f));
            add(s.zako, game("zako" + who + "hmode"), (who, minion), ("player", s.player), ("enemy", s.henemy));
            return s;
        }

        s.GameOver = hidden(new GameObject("GameOver"));
        add(s.field, typeof(fieldcontrol), ("player", s.player), ("Retry", s.Retry), ("GameOver", s.GameOver), ("number", s.number));
        add(s.zako, game("zako" + who + "maker"), (who, minion), ("player", s.player), ("zakokazu", 21));
        s.CLEAR = hidden(new GameObject("CLEAR"));
        s.CLEAR.AddComponent<AudioSource>();
        add(s.CLEAR, typeof(clearnumber), ("stage", s.number));
        s.giveup = prefab(obj("giveup", "giveup", 0, 0, 2, 2, false));
        add(s.giveup, typeof(giveupcontrol), ("spriteRenderer", s.giveup.GetComponent<SpriteRenderer>()), ("naki", face("naki")), ("giveup", face("giveup")));

        s.boss = obj("boss", "enemy", 0, 13, 2, 2, true);
        s.boss.AddComponent<AudioSource>();
        var names = new[] { "subcloth1", "cloth1", "subcloth2", "cloth2", "cloth3" };
        s.cloths = new GameObject[5];
        for (var i = 0; i < 5; i++)
        {
            s.cloths[i] = obj(names[i], "Untagged", 0, 13 - 0.2f * i, 3, 2, false);
            s.cloths[i].transform.SetParent(s.boss.transform);
        }
        add(s.cloths[0], typeof(subclothcontrol), ("subclothHP", 60), ("bakuhatu", s.bakuhatu));
        add(s.cloths[1], typeof(clothcontrol), ("clothHP", 60), ("subcloth1", s.cloths[0]), ("heart", s.heart), ("bakuhatu", s.bakuhatu));
        add(s.cloths[2], typeof(subcloth2control), ("subcloth2HP", 60), ("cloth1", s.cloths[1]), ("bakuhatu", s.bakuhatu));
        add(s.cloths[3], typeof(cloth2control), ("cloth2HP", 80), ("subcloth2", s.cloths[2]), ("heart", s.heart), ("bakuhatu", s.bakuhatu), ("bossnumber", s.number));
        add(s.cloths[4], typeof(cloth3control), ("cloth3HP", 700), ("cloth2", s.cloths[3]), ("heart", s.heart), ("bakuhatu", s.bakuhatu), ("bossnumber", s.number));

        var target = new GameObject("target").transform;
        target.position = new Vector3(0, 3, 0);
        var target2 = new GameObject("target2").transform;
        target2.position = new Vector3(0, 5, 0);
        var bosstype = new[] { typeof(enemycontrol), typeof(Enemy2control), typeof(Enemy3control) }[s.number - 1];
        var b = add(s.boss, bosstype, ("spriteRenderer", s.boss.GetComponent<SpriteRenderer>()), ("CLEAR", s.CLEAR),
            ("cloth1", s.cloths[1]), ("cloth2", s.cloths[3]), ("cloth3", s.cloths[4]), ("giveup", s.giveup),
            ("player", s.player), ("zako", s.zako), ("target", target),
            ("mu", face("mu")), ("te", face("te")), ("egao", face("egao")), ("ikari", face("ikari")),
            ("enemytama", tama("enemytama", typeof(enemytamacontrol))),
            ("enemytama2", tama("enemytama2", typeof(enemyextamacontrol))),
            ("enemytama3", tama("enemytama3", typeof(enemyextamacontrol))),
            ("enemytama4", tama("enemytama4", typeof(enemyhomingtamacontrol), ("speed", 0.05f))));
        if (s.number == 2)
        {
            var laser = prefab(obj("laser", "enemytama", 0, 0, 0.3f, 2, true));
            add(laser, typeof(laser2tamacontrol));
            bosstype.GetField("enemytama5").SetValue(b, tama("enemytama5", typeof(enemyextamacontrol)));
            bosstype.GetField("enemytama6").SetValue(b, laser);
        }
        if (s.number == 3)
        {
            bosstype.GetField("target2").SetValue(b, target2);
            bosstype.GetField("enemytama7").SetValue(b, hikari(s));
            bosstype.GetField("enemytama8").SetValue(b, hikari(s));
        }
        return s;
    }

    // A growing shot: a small box takes the player's hits; the big one is switched on when it grows.
    static GameObject hikari(stagemaker s)
    {
        var h = prefab(obj("hikari", "enemytama", 0, 0, 1, 1, true));
        h.GetComponent<BoxCollider2D>().enabled = false;
        h.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        h.AddComponent<Animator>();
        add(h, typeof(enemyhikaritama), ("bakuhatu", s.bakuhatu), ("hikariHP", 3));
        return h;
    }

    static bool onscreen(GameObject o) =>
        o != null && Math.Abs(o.transform.position.x) <= 7 && Math.Abs(o.transform.position.y) <= 10;

    // In h-mode the h-enemy; else the lowest minion on screen, else the first armour layer still
    // standing, else the boss or what it left behind.
    public GameObject target()
    {
        if (hmode) return henemy;
        GameObject best = null;
        foreach (var z in GameObject.FindGameObjectsWithTag("zako"))
            if (onscreen(z) && (best == null || z.transform.position.y < best.transform.position.y)) best = z;
        if (best != null) return best;
        foreach (var c in cloths)
            if (c.activeSelf) return onscreen(c) ? c : null;
        var b = boss.activeSelf ? boss : GameObject.FindGameObjectWithTag("giveup");
        return onscreen(b) ? b : null;
    }

    static bool shows(GameObject o) => o != null && o.activeSelf;

    // One frame of play: the player is shot down at `lose`, fires ten times a second, and holds
    // `press` once a Retry, CLEAR or hclear screen shows.
    public void frame()
    {
        if (lose >= 0 && time >= lose && player.activeSelf)
        {
            player.SetActive(false);
            if (GameOver != null) GameOver.SetActive(true);
        }
        var t = player.activeSelf && Math.Round(time / Engine.step) % 5 == 0 ? target() : null;
        if (t != null)
        {
            var p = player.transform.position;
            var d = t.transform.position - p;
            obj(shot, shot, p.x, p.y, 0.3f, 0.6f, true).GetComponent<Rigidbody2D>().velocity = d * (20 / d.magnitude);
        }
        if (press != null && (shows(Retry) || shows(CLEAR) || shows(hclear))) Engine.keys.Add(press.ToLowerInvariant());
        Engine.Frame();
        time += Engine.step;
    }

    // Plays until `seconds` more have passed or the game asks for a scene.
    public void run(double seconds)
    {
        for (var end = time + seconds - 1e-6; time < end && SceneManager.requested == null;) frame();
    }

    static string yesno(bool b) => b ? "yes" : "no";

    public string line()
    {
        var text = $"{time,5:0}s {scene} player={yesno(player.activeSelf)} zako={GameObject.FindGameObjectsWithTag("zako").Length} enemytama={GameObject.FindGameObjectsWithTag("enemytama").Length}";
        if (hmode)
            text += $" gauge=\"{gauge.GetComponent<Text>().text}\" h-enemy={henemy.GetComponent<SpriteRenderer>().sprite.name}";
        else if (boss.activeSelf)
            text += $" boss={boss.transform.position} face={boss.GetComponent<SpriteRenderer>().sprite.name} broken={string.Join(",", Array.ConvertAll(Array.FindAll(cloths, c => !c.activeSelf), c => c.name))}";
        else
        {
            var g = GameObject.FindGameObjectWithTag("giveup");
            text += " boss=giveup face=" + (g == null ? "-" : g.GetComponent<SpriteRenderer>().sprite.name);
        }
        var screens = new List<string>();
        foreach (var o in new[] { CLEAR, GameOver, Retry, hclear })
            if (shows(o)) screens.Add(o.name);
        var music = zako.GetComponent<AudioSource>().isPlaying || boss != null && boss.GetComponent<AudioSource>().isPlaying;
        return text + $" screens={(screens.Count == 0 ? "-" : string.Join(",", screens))} music={yesno(music)}";
    }
}
