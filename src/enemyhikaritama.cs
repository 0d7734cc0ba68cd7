/*
 * A light-orb projectile whose launch depends on the boss's bosstama flag. When the flag is false,
 * it drifts downward at random; when true, it moves along a clock-based direction at speed2/5.
 * Each frame, speed grows by 0.001 and drives the Animator. Past 3, the orb doubles in size,
 * switches animation, enables its BoxCollider2D and is destroyed 0.3 seconds later. Before that,
 * overlaps with "tama" or "nazotama" flash it and count down hikariHP, and it explodes at zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class enemyhikaritama : MonoBehaviour
{
    Vector3 ookisa;
    Rigidbody2D rb2d;
    public GameObject boss;
    public GameObject bakuhatu;
    public int hikariHP;
    Animator animator;
    Enemy3control script;
    float speed = 1;
    public float speed2 = 5;
    public float space = 50;
    bool owari;

    void Start()
    {
        boss = GameObject.FindGameObjectWithTag("enemy");
        script = boss.GetComponent<Enemy3control>();
        rb2d = GetComponent<Rigidbody2D>();
        ookisa = gameObject.transform.localScale;
        animator = GetComponent<Animator>();

        if (script.bosstama == false)
        {

            float x = UnityEngine.Random.Range(-2f, 2f);
            // The fall speed is speed times 1 to 2.
            float y = UnityEngine.Random.Range(1f, 2f);
            rb2d.velocity = new Vector3(x, -speed * y, 0);
        }

        if (script.bosstama == true)
        {
            float y = Mathf.Sin(Time.time * space);
            float x = Mathf.Cos(Time.time * space);
            rb2d.velocity = new Vector3(x * speed2 / 5, y * speed2 / 5);
        }
    }
    void chien2()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Each physics step of overlap starts a new Spawn, so a lingering contact can remove several
    /// points.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("tama") && speed <= 3)
        {
            StartCoroutine(Spawn());
        }
        if (collision.CompareTag("nazotama") && speed <= 3)
        {
            StartCoroutine(Spawn());
        }

    }
    IEnumerator Spawn()
    {
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().color = Color.black;
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().color = Color.white;
        hikariHP--;
        // A starting hikariHP of 0 or less never equals 0 after decrementing, so such an orb
        // leaves only through chien2.
        if (hikariHP == 0)
        {
            // Moves the bakuhatu template so that Instantiate with no position places the
            // explosion on the orb.
            bakuhatu.transform.position = new Vector3(transform.position.x + 0, transform.position.y + 0, 0);
            Instantiate(bakuhatu);
            yield return new WaitForSeconds(0.2f);
            Destroy(gameObject);
        }
    }


    void Update()
    {
        // Growth is per frame: from 1, speed passes 3 after about 2000 frames, roughly 33 seconds
        // at 60 fps.
        if (speed <= 3)
        {
            speed = speed + 0.001f;
            animator.SetFloat("Speed", speed);
        }

        // owari makes the enlargement and the scheduled chien2 happen once.
        if (speed > 3 && owari == false)
        {
            ookisa.x = ookisa.x * 2;
            ookisa.y = ookisa.y * 2;
            gameObject.transform.localScale = ookisa;
            animator.SetBool("kirikae", true);
            GetComponent<BoxCollider2D>().enabled = true;
            Invoke("chien2", 0.3f);
            owari = true;
        }

    }
}
