/*
 * A basic projectile with a random horizontal velocity in [-2, 2] and a vertical velocity of
 * speed, either up or down. It is destroyed 0.1 seconds after touching "Player" or "nazotama", or
 * when the object tagged "enemy" is inactive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class enemytamacontrol : MonoBehaviour
{
    public float speed = 2;
    Rigidbody2D rb2d;
    public GameObject boss1;
    public GameObject nazotama;

    void Start()
    {
        boss1 = GameObject.FindGameObjectWithTag("enemy");
        nazotama = GameObject.FindGameObjectWithTag("nazotama");
        float x = UnityEngine.Random.Range(-2f, 2f);
        // Integer arguments select the int Range, which returns 0 or 1, so up and down are equally
        // likely.
        float y = UnityEngine.Random.Range(0, 2);
        rb2d = GetComponent<Rigidbody2D>();
        if (y == 0)
        {
            rb2d.velocity = new Vector3(x, speed, 0);
        }
        else
        {
            rb2d.velocity = new Vector3(x, -speed, 0);
        }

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
