/*
 * Drives one falling enemy that drifts toward the centre, shoots and takes hits. Start sets a
 * downward velocity. It schedules houkoutenkan, at once beyond x = ±6 or else after 1 to 2
 * seconds, and houkoutenkan2 at 3 seconds, while tamadasi shoots every second. Each bullet overlap
 * starts a Spawn coroutine that flashes, lowers HP and explodes the enemy the first time HP
 * reaches 0. The enemy1hmode found by the h-enemy tag is shared: its hpoint reaching 100 kills the
 * enemy through the same Spawn path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class zakogoricontrol : MonoBehaviour
{
    public int zakogoriHP;
    public GameObject heart;
    public GameObject bakuhatu;
    private Rigidbody2D rb2d;
    private int randommove;
    private float randtime;
    private int kakuritu;
    public float speed;
    private bool dash=false;
    private GameObject player;
    public GameObject enemytama;
    public GameObject hpoint;
    private enemy1hmode script;
    private bool sinda;
    void Start()
    {
        hpoint = GameObject.FindGameObjectWithTag("h-enemy");
        script = hpoint.GetComponent<enemy1hmode>();
        player = GameObject.FindGameObjectWithTag("Player");
        // Int Range excludes the upper bound, so this is 0 to 12, and the heart drop at death
        // happens with a 1 in 13 chance.
        kakuritu = Random.Range(0 , 13);
        rb2d = GetComponent<Rigidbody2D>();
        //?Ô???????(0,1,2)???|?E?h?[???/?w?X
        randommove = Random.Range(1, 4);
        //?????????(0????2?b)?E?h?[????
        randtime = Random.Range(1f, 2f);
        //?V?b?v?[???????E?h?[???Ë?s???Ë?????
        rb2d.velocity=Vector3.down*speed;
        // Beyond x = ±6 the turn is applied without waiting, so an enemy spawned near a side
        // starts moving inward right away.
        if (transform.position.x > 6)
        {
            randommove = 3;
            Invoke("houkoutenkan", 0);
        }
        else if (transform.position.x < -6)
        {
            randommove = 2;
            Invoke("houkoutenkan", 0);
        }
        else
        {
            Invoke("houkoutenkan", randtime);
        }
        Invoke("houkoutenkan2", 3f);
        StartCoroutine(tamadasi());
    }

    IEnumerator tamadasi()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            // Shots fire only inside the box |x| < 5, |y| < 9, so nothing fires until the enemy
            // has descended below y 9.
            if((transform.position.y < 9)&
            (transform.position.y > -9)&
            (transform.position.x > -5)&
            (transform.position.x < 5)){
                Instantiate(enemytama,transform.position , Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Aims back toward x = 0 at half speed sideways plus full speed down. For example, speed 2 at
    /// x = -3 gives (1, -2); the enemy goes straight down only when x is exactly 0.
    /// </summary>
    void houkoutenkan()
    {
        if (transform.position.x==0){
            rb2d.velocity = Vector3.down*speed;
        }
        if (transform.position.x<0){
            rb2d.velocity = new Vector3(0.5f*speed, -speed, 0);
        }
        if (transform.position.x>0){
            rb2d.velocity = new Vector3(0.5f*-speed, -speed, 0);
        }
    }

    /// <summary>
    /// Same steering again at 3 seconds, so an enemy that has crossed x = 0 by then turns back
    /// toward it.
    /// </summary>
    void houkoutenkan2()
    {
        if (transform.position.x==0){
            rb2d.velocity = Vector3.down*speed;
        }
        if (transform.position.x<0){
            rb2d.velocity = new Vector3(0.5f*speed, -speed, 0);
        }
        if (transform.position.x>0){
            rb2d.velocity = new Vector3(0.5f*-speed, -speed, 0);
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("tama"))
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
            GetComponent<SpriteRenderer>().color = Color.red;
            yield return new WaitForSeconds(0.1f);
            GetComponent<SpriteRenderer>().color = Color.white;
            // HP drops 0.2 seconds after the hit, so several overlapping coroutines can push it
            // below 0; only the first of them to get there explodes.
            zakogoriHP -= 1;
            if(zakogoriHP<=0 & !sinda)
            {
                sinda = true;
                // Moves the referenced explosion object itself to this position, and the clone
                // made next copies that position.
                bakuhatu.transform.position = new Vector3(transform.position.x,transform.position.y,0);
                Instantiate(bakuhatu);
                yield return new WaitForSeconds(0.2f);
                gameObject.SetActive(false);
                if (kakuritu==0)   Instantiate(heart, transform.position, Quaternion.identity);
            }
    }

    void Update(){
        // Once the hmode target's hpoint is 100 or more, this starts one death coroutine:
        // zakogoriHP is no longer above 0 after.
        if(script.hpoint>=100 & zakogoriHP>0){
            zakogoriHP=0;
            StartCoroutine(Spawn());
        }
    }
}
