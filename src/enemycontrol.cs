/*
 * Controls a boss that drops in once zakonekomaker's bossfight flag is set, then runs three phases
 * chosen by the break flags of three cloth components. Update sets the sprite from hyojyo and
 * moves the body by phase. Phase one bounces horizontally between ±widemove, phase two vertically
 * between ±lengthmove, and phase three glides toward target. Spawn is started on the first phase
 * frame; it fires each phase's projectiles and writes hyojyo. When all three flags are set, the
 * audio stops, giveup spawns, chien is scheduled to show CLEAR and the boss deactivates.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class enemycontrol : MonoBehaviour
{
    private Rigidbody2D rb2d;
    private float speed = 2;
    public float widemove = 5;
    public float lengthmove = 5;
    /// <summary>
    /// False until the first phase-three cycle has run; that first cycle waits 5 seconds instead of
    /// 10 and flips enemytama4.
    /// </summary>
    bool shokai;
    public SpriteRenderer spriteRenderer;
    public GameObject enemytama;
    public GameObject enemytama2;
    public GameObject enemytama3;
    public GameObject enemytama4;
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
    /// <summary>
    /// Makes the downward push at the start of phase two happen once; after that, only the edge
    /// checks change the velocity.
    /// </summary>
    bool tateidou;
    clothcontrol script;
    cloth2control script2;
    cloth3control script3;
    zakonekomaker script4;
    int hyojyo;
    int kari;
    bool toujyou;
    bool shokai2;

    void Start()
    {
        script = cloth1.GetComponent<clothcontrol>();
        script2 = cloth2.GetComponent<cloth2control>();
        script3 = cloth3.GetComponent<cloth3control>();
        script4 = zako.GetComponent<zakonekomaker>();

        rb2d = GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// While a "nazotama" collider overlaps, hyojyo 4 shows te until exit or the next Spawn write.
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
    void chien()
    {
        CLEAR.gameObject.SetActive(true);
    }



    IEnumerator Spawn()
    {
        while (!script.cloth1break)
        {
            yield return new WaitForSeconds(0.2f);
            hyojyo = 1;
            Instantiate(enemytama, transform.position, Quaternion.identity);
            Instantiate(enemytama2, transform.position, Quaternion.identity);


        }
        // Each phase-two cycle waits 1 second, then spawns up to 30 enemytama3, stopping early if
        // cloth2break turns true.
        while (script.cloth1break & !script2.cloth2break)
        {
            int i = 0;
            hyojyo = 2;
            yield return new WaitForSeconds(1);
            while (i != 30 & !script2.cloth2break)
            {
                yield return new WaitForSeconds(0.01f);
                Instantiate(enemytama3, transform.position, transform.rotation);
                i++;
            }


        }

        // Each phase-three cycle fires a burst of up to 5 enemytama4, each only while player is
        // active, after a 5-second wait the first time and 10 seconds after that.
        while (script.cloth1break & script2.cloth2break & !script3.cloth3break)
        {
            rb2d.velocity = Vector3.zero;
            int i = 0;
            hyojyo = 3;
            if (shokai == false)
            {
                yield return new WaitForSeconds(5);
                // Rotates the enemytama4 template 180° about z once; every copy takes that
                // rotation because Instantiate is passed the template's rotation.
                enemytama4.transform.Rotate(new Vector3(0, 0, 180));
            }
            else
            {
                yield return new WaitForSeconds(10);
            }
            shokai = true;
            while (i != 5 & !script3.cloth3break)
            {
                yield return new WaitForSeconds(0.01f);
                if (player.activeSelf)
                {
                    Instantiate(enemytama4, transform.position, enemytama4.transform.rotation);
                }
                i++;
            }

        }
    }

    void Update()
    {

        if (toujyou == false)
        {
            // The downward velocity is not cleared here; the first phase frame replaces it with
            // (2, 0).
            if (script4.bossfight && transform.position.y > 4)
            {
                rb2d.velocity = Vector3.down * 4;
            }
            else if (script4.bossfight && transform.position.y <= 4)
            {
                toujyou = true;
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
                    rb2d.velocity = new Vector3(2, 0);
                    StartCoroutine(Spawn());
                    shokai2 = true;
                }

                // Example: with widemove 5, reaching x ≥ 5 sets velocity -2 and reaching x ≤ -5
                // sets +2, so the boss sweeps back and forth.
                if (transform.position.x >= widemove)
                {
                    rb2d.velocity = new Vector3(-2, 0);
                }

                if (transform.position.x <= -widemove)
                {
                    rb2d.velocity = new Vector3(2, 0);
                }
            }
            if (script.cloth1break & !script2.cloth2break)
            {
                if (tateidou == false)
                {
                    rb2d.velocity = Vector3.down * speed;
                }
                tateidou = true;
                if (transform.position.y >= lengthmove)
                {
                    // Vector3.up * -speed points down at speed 2, reversing at the top edge.
                    rb2d.velocity = Vector3.up * -speed;
                }

                if (transform.position.y <= -lengthmove)
                {
                    rb2d.velocity = Vector3.up * speed;
                }

            }
            // Moves 0.07 per frame toward target until either coordinate is exactly 0; Spawn's
            // phase three keeps the velocity at zero meanwhile.
            if (script.cloth1break & script2.cloth2break & !script3.cloth3break)
            {
                Vector3 pos = transform.position;
                float step = 0.07f;

                if (pos.x != 0 & pos.y != 0)
                {
                    transform.position = Vector3.MoveTowards(transform.position, target.position, step);
                }

            }
            if (script.cloth1break & script2.cloth2break & script3.cloth3break)
            {
                GetComponent<AudioSource>().Stop();
                Invoke("chien", 3f);
                Instantiate(giveup, transform.position, transform.rotation);
                gameObject.SetActive(false);
            }
        }

    }
}
