/*
 * A homing projectile. It first drifts at speed 1 along a clock-based direction. After 2 seconds,
 * chien sets idou, and Update turns the shot toward the object tagged "Player" and moves it there
 * by speed per frame. Five seconds later, chien2 sets hakai so that Update destroys it. It is also
 * destroyed on any frame when the tagged "enemy" is inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class enemyhomingtamacontrol : MonoBehaviour
{
    public float speed;
    Rigidbody2D rb2d;
    float shokispeed = 1;
    public float space = 50;
    GameObject player;
    GameObject boss1;
    bool idou;
    bool hakai;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        boss1 = GameObject.FindGameObjectWithTag("enemy");
        float y = Mathf.Sin(Time.time * space);
        float x = Mathf.Cos(Time.time * space);
        rb2d = GetComponent<Rigidbody2D>();
        rb2d.velocity = new Vector3(x * shokispeed, y * shokispeed);
        Invoke("chien", 2f);
    }
    void chien()
    {

        idou = true;

        Invoke("chien2", 5f);
    }
    void chien2()
    {
        hakai = true;
    }

    void Update()
    {


        if (boss1.activeSelf == false)
        {
            Destroy(gameObject);
        }

        if (hakai == true)
        {
            Destroy(gameObject);
        }

        if (idou == true)
        {
            Vector3 direction = player.transform.position - transform.position;
            // FromToRotation from Vector3.up turns the object's local up axis toward the player.
            transform.rotation = Quaternion.FromToRotation(Vector3.up, direction);
            // speed is a distance per frame, and the initial Rigidbody2D velocity still acts
            // alongside this step.
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position, speed);
        }
    }
}
