/*
 * Moves one enemy shot downward with a random sideways drift, and removes it on contact or when
 * the shared enemy1hmode's hpoint reaches 100.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class zakotamacontrol : MonoBehaviour
{
    private Rigidbody2D rb2d;
    public float speed = 2;
    public GameObject nazotama;
    public GameObject hpoint;
    private enemy1hmode script;
    void Start()
    {
        hpoint = GameObject.FindGameObjectWithTag("h-enemy");
        script = hpoint.GetComponent<enemy1hmode>();
        nazotama = GameObject.FindGameObjectWithTag("nazotama");
        float x = Random.Range(-1f, 1f);
        rb2d = GetComponent<Rigidbody2D>();
        // x is a float from -1 to 1, so shots fan out slightly; vertical speed is fixed at speed.
        rb2d.velocity = new Vector3(x, -speed, 0);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        //?c?v?}?Ç†?Ä‚?Ä‚??????E?n?l?R?}?Ç†?Ä‚?Ä‚
        if (collision.CompareTag("Player"))
        {
            // Removal waits 0.1 seconds, so the shot still exists briefly after touching the
            // player.
            StartCoroutine(Spawn());
        }
        if (collision.CompareTag("nazotama"))
        {
            StartCoroutine(Spawn());
        }
    }

    IEnumerator Spawn()
    {
        yield return new WaitForSeconds(0.1f);
        Destroy(gameObject);
    }

    void Update(){
        if(script.hpoint>=100){
            Destroy(gameObject);
        }
    }
}
