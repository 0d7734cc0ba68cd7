/*
 * Drives a boss through an entrance and then three phases, chosen each frame from the break flags
 * of three cloth components read through script, script2 and script3. Update first lowers the boss
 * at 4 units per second once script4.bossfight is set, until y is at most 4. It then plays the
 * AudioSource and sets toujyou. From then on it sets the sprite from hyojyo and moves the boss by
 * phase. On the first phase frame it starts the Spawn coroutine, which fires projectiles for the
 * current phase and writes hyojyo. When all three flags are set, it spawns giveup, schedules chien
 * to show CLEAR and deactivates the boss.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Enemy3control : MonoBehaviour
{
    Rigidbody2D rb2d;

    public float widemove = 5;
    public float lengthmove = 5;
    /// <summary>
    /// Latches after the first phase-two frame past the approach, so the velocity is zeroed only
    /// once.
    /// </summary>
    bool one;
    /// <summary>
    /// Becomes true when the phase-two approach toward target2 ends, and then stays true.
    /// </summary>
    bool next;
    bool agaru;


    public SpriteRenderer spriteRenderer;
    public GameObject enemytama;
    public GameObject enemytama2;
    public GameObject enemytama3;
    public GameObject enemytama4;
    public GameObject enemytama5;
    public GameObject enemytama6;
    public GameObject enemytama7;
    public GameObject enemytama8;
    /// <summary>
    /// Set at the start of each phase-two cycle to an integer from 1 to 4, since the int form of
    /// Random.Range excludes its upper bound.
    /// </summary>
    public int laserrandom;
    public int laserrandom2;
    public GameObject CLEAR;
    public GameObject cloth1;
    public GameObject cloth2;
    public GameObject cloth3;
    public GameObject giveup;
    public GameObject player;
    public GameObject zako;
    public Sprite mu; 
    public Sprite te; 
    public Sprite egao;
    public Sprite ikari;
    public Transform target;
    public Transform target2;
    int count;
    clothcontrol script;
    cloth2control script2;
    cloth3control script3;
    zakogorimaker script4;
    /// <summary>
    /// Update maps this to a sprite: 1 egao, 2 mu, 3 ikari, 4 te. Any other value, including the
    /// starting 0, leaves the current sprite unchanged.
    /// </summary>
    int hyojyo;
    /// <summary>
    /// Written back into hyojyo when a "nazotama" collider leaves the trigger.
    /// </summary>
    int kari;
    /// <summary>
    /// Time.time when Spawn was started; the phase-one circle is measured from this moment.
    /// </summary>
    float timestart;
    /// <summary>
    /// False during the entrance descent; once true, Update runs the phase logic instead.
    /// </summary>
    bool toujyou;
    /// <summary>
    /// Makes sure the Spawn coroutine is started once, and that timestart is recorded once.
    /// </summary>
    bool shokai2;
    /// <summary>
    /// Set in phase three; enemyhikaritama reads it at spawn to choose its launch motion.
    /// </summary>
    public bool bosstama;

    /// <summary>
    /// Update and Spawn read these cached components every frame, so cloth1, cloth2, cloth3 and
    /// zako must hold the matching components.
    /// </summary>
    void Start()
    {
        script = cloth1.GetComponent<clothcontrol>();
        script2 = cloth2.GetComponent<cloth2control>();
        script3 = cloth3.GetComponent<cloth3control>();
        script4 = zako.GetComponent<zakogorimaker>();

        rb2d = GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// While the overlap lasts, hyojyo 4 shows te over the phase sprite until Spawn writes its
    /// phase value again.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("nazotama"))
        {
            hyojyo = 4;
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("nazotama"))
        {
            hyojyo = kari;
        }
    }
    /// <summary>
    /// Invoked 3 seconds after all three cloths break.
    /// </summary>
    void chien()
    {
        CLEAR.gameObject.SetActive(true);
    }

    /// <summary>
    /// Three loops run one after another, one per phase; each loop exits when its flags change, and
    /// only then is the next loop's condition tested. Phase one fires enemytama and enemytama2 from
    /// the boss every 0.2 seconds.
    /// </summary>
    IEnumerator Spawn()
    {
        while (!script.cloth1break)
        {
            hyojyo = 1;
            yield return new WaitForSeconds(0.2f);
            spriteRenderer.sprite = egao;
            Instantiate(enemytama, transform.position, Quaternion.identity);
            Instantiate(enemytama2, transform.position, Quaternion.identity);

        }
        // Each phase-two cycle waits 1 second, then spawns up to 50 enemytama3, then runs 30 short
        // waits. The inner loops break off as soon as cloth2break turns true.
        while (script.cloth1break & !script2.cloth2break)
        {
            int y = 0;
            hyojyo = 2;
            yield return new WaitForSeconds(1);
            laserrandom = UnityEngine.Random.Range(1, 5);
            spriteRenderer.sprite = mu;
            for (int i = 0; i != 50 & !script2.cloth2break; i++)
            {
                yield return new WaitForSeconds(0.01f);
                Instantiate(enemytama3, transform.position, transform.rotation);

            }
            // Moves the enemytama7 template itself, so Instantiate(enemytama7) with no position
            // places each copy at the boss.
            enemytama7.transform.position = new Vector3(transform.position.x, transform.position.y, 0);
            for (int i = 0; i != 30 & !script2.cloth2break; i++)
            {
                yield return new WaitForSeconds(0.01f);
                y = y + 1;
                // y counts the 30 short waits, so enemytama7 spawns twice per cycle, at counts 15
                // and 30.
                if (y == 15 | y == 30)
                {
                    Instantiate(enemytama7);
                }
            }
        }
        // Phase three stops the body and sets bosstama. Every 0.2 seconds it fires the phase-one
        // pair.
        while (script.cloth1break & script2.cloth2break & !script3.cloth3break)
        {
            hyojyo = 3;
            rb2d.velocity = Vector3.zero;
            bosstama = true;
            spriteRenderer.sprite = ikari;
            yield return new WaitForSeconds(0.2f);
            Instantiate(enemytama, transform.position, Quaternion.identity);
            Instantiate(enemytama2, transform.position, Quaternion.identity);
            // Range(0, 6) yields 0 to 5, so only 5 (a 1-in-6 chance) spawns enemytama7 and
            // enemytama8 at x = -2 and x = 2.
            count = UnityEngine.Random.Range(0, 6);
            if (count == 5)
            {
                enemytama7.transform.position = new Vector3(-2, 0, 0);
                enemytama8.transform.position = new Vector3(2, 0, 0); 
                Instantiate(enemytama7);
                Instantiate(enemytama8);
            }
          
        }
    }

    void Update()
    {
        if (toujyou == false)
        {
            // Entrance: the boss falls at 4 units per second while y is above 4; nothing else runs
            // until then.
            if (script4.bossfight && transform.position.y > 4)
            {
                rb2d.velocity = Vector3.down * 4;
            }
            else if (script4.bossfight && transform.position.y <= 4)
            {
                toujyou = true;
                rb2d.velocity = Vector3.zero;
                // Zeroing the velocity stops the fall; the sound plays once because toujyou stays
                // true afterwards.
                GetComponent<AudioSource>().Play();
            }
        }

        else
        {
            switch (hyojyo)
            {

                case 1: spriteRenderer.sprite = egao; break;
                case 2: spriteRenderer.sprite = mu; break;
                case 3: spriteRenderer.sprite = ikari; break;
                case 4: spriteRenderer.sprite = te; break;
            }



            if (script.cloth1break == false)
            {
                if (shokai2 == false)
                {
                    StartCoroutine(Spawn());
                    shokai2 = true;
                    timestart = Time.time;
                }

                float speed = 1;
                float max = 5;
                float sa = Time.time - timestart;
                // Circle of radius 5 centred on (0, -1.05), one lap every 2π seconds. Example: sa
                // = 0 gives (0, 3.95), and sa = π/2 gives (5, -1.05).
                rb2d.MovePosition(new Vector3(
                    max * Mathf.Sin(sa * speed),
                    max * Mathf.Cos(sa * speed) - 1.05f,
                    0));
            }

           // Phase two: the boss first steps 0.07 per frame toward target2. After that it heads
           // for target while bouncing vertically.
           if (script.cloth1break & !script2.cloth2break)
            {
                Vector3 pos = transform.position;
                float step = 0.07f;

                // The approach stops, and next latches true, once either coordinate is exactly 0.
                if (pos.x != 0 & pos.y != 0 &  next == false)
                {
                    transform.position = Vector3.MoveTowards(transform.position, target2.position, step);
                }
                else
                {
                    next = true;
                }
                if (next == true)
                {
                    // Clears any leftover Rigidbody2D velocity so that only the manual position
                    // changes below move the boss.
                    if (one == false)
                    {
                        rb2d.velocity = Vector3.zero;
                        one = true;
                    }
                    // The step toward target and the sway and bounce offsets below all apply in
                    // the same frame.
                    transform.position = Vector3.MoveTowards(transform.position, target.position, step);
                    float yure;
                    float speed = 3f;
                    float max = 5f;
                    float yurehaba;
                    // Example: with widemove 5, at x = 5 or beyond, yurehaba 0 removes the
                    // sideways sway for that frame.
                    if (transform.position.x >= widemove | transform.position.x <= -widemove)
                    {
                        yurehaba = 0;
                    }
                    else
                    {
                        yurehaba = 0.035f;
                    }

                    yure = max * Mathf.Sin(Time.time * speed);


                    // Vertical bounce: 0.105 units per frame inside ±lengthmove, with agaru
                    // remembering whether it goes up after each edge hit.
                    if (transform.position.y < lengthmove && transform.position.y > -lengthmove)
                    {
                        if (agaru == true)
                        {
                            // Horizontal offset is yure*yurehaba, at most 5*0.035 = 0.175 units per
                            // frame, following sin(3t).
                            transform.position = new Vector3(yure * yurehaba + transform.position.x, 0.105f + transform.position.y, transform.position.z);
                        }
                        else
                        {
                            transform.position = new Vector3(yure * yurehaba + transform.position.x, -0.105f + transform.position.y, transform.position.z);
                        }
                    }

                    // Example: with lengthmove 5, y = -5.05 becomes -4.945 and agaru turns true,
                    // so the in-range branch keeps rising on later frames.
                    if (transform.position.y <= -lengthmove)
                    {
                        transform.position = new Vector3(yure * yurehaba + transform.position.x, 0.105f + transform.position.y, transform.position.z);
                        agaru = true;
                    }

                    if (transform.position.y >= lengthmove)
                    {
                        transform.position = new Vector3(yure * yurehaba + transform.position.x, -0.105f + transform.position.y, transform.position.z);
                        agaru = false;
                    }
                }

            } 
            // Phase three glides toward target2 at 0.07 per frame while neither coordinate is 0;
            // the phase-three Spawn loop also zeroes the velocity.
            if (script.cloth1break &  script2.cloth2break & !script3.cloth3break)
            {
                Vector3 pos = transform.position;
                float step = 0.07f;

                if (pos.x != 0 & pos.y != 0)
                {
                    transform.position = Vector3.MoveTowards(transform.position, target2.position, step);
                }

            }
            // Once the boss is deactivated, Update stops, so this block runs on one frame.
            if (script.cloth1break & script2.cloth2break & script3.cloth3break)
            {
                Invoke("chien", 3f);
                Instantiate(giveup, transform.position, transform.rotation);
                gameObject.SetActive(false);
            }
        }

    }
}
