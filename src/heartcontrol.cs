/*
 * Gives a pickup a velocity picked in 0.1-second attempts. Random integer x and y are shifted by
 * the rules below and scaled by spped. The loop ends on the first pair that is not (0, 0).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class heartcontrol : MonoBehaviour
{
    Rigidbody2D rb2d;
    public float spped;
    float amari;
    bool kettei;
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        StartCoroutine(Spawn());
    }

    IEnumerator Spawn()
    {
        while (kettei == false)
        {
            yield return new WaitForSeconds(0.1f);
            // The int Range excludes its maximum, so y is -2 or -1 and x is -2 to 1.
            float y = UnityEngine.Random.Range(-2, 0);
            float x = UnityEngine.Random.Range(-2, 2);
            // Shifts the pair so x+y becomes 1 or -2; e.g. x=1, y=-2 gives sum -1, amari 0, so it
            // becomes (1, -3).
            if (x + y > 0)
            {
                amari = x + y - 1;
                x = x - amari / 2;
                y = y - amari / 2;
            }

            // Example: x = -2, y = -2 gives a sum of -4 and amari -3, so the pair becomes (-0.5,
            // -1.5), which sums to -2.
            if (x + y < 0)
            {
                amari = x + y + 1;
                x = x - amari / 2;
                y = y - amari / 2 - 1;
            }
            rb2d.velocity = new Vector3(x * spped, y * spped, 0);
            // A (0, 0) pair leaves kettei false, and a new pair is drawn after another 0.1
            // seconds.
            if (x == 0 & y == 0)
            {
                kettei = false;
            }
            else
            {
                kettei = true;
            }
        }
    }
    void Update()
    {
    }
}
