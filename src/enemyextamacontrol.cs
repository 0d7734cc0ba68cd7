/*
 * A projectile launched at speed along an angle of Time.time × space radians, so copies spawned at
 * different moments spread out in different directions. It is destroyed 0.1 seconds after touching
 * "Player" or "nazotama", or on any frame when the object tagged "enemy" is inactive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class enemyextamacontrol : MonoBehaviour
{
    Rigidbody2D rb2d;
    public GameObject boss1;
    public GameObject nazotama;
    public float speed = 5;
    public float space = 50;

    void Start()
    {
        // Found once at spawn; Update then checks this same object every frame.
        boss1 = GameObject.FindGameObjectWithTag("enemy");
        nazotama = GameObject.FindGameObjectWithTag("nazotama");

        rb2d = GetComponent<Rigidbody2D>();
        float y = Mathf.Sin(Time.time * space);
        float x = Mathf.Cos(Time.time * space);
        rb2d.velocity = new Vector3(x * speed, y * speed);

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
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
    void Update()
    {
        if (boss1.activeSelf == false)
        {
            Destroy(gameObject);
        }
    }
}
