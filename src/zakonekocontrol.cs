/*
 * Moves one falling enemy along one of three fixed paths and handles its hits. Start picks the
 * path, sets a downward velocity and schedules a single houkoutenkan turn, at once beyond x = ±6
 * or else after 1 to 2 seconds. Bullet overlaps start Spawn coroutines that flash, lower HP and
 * explode the enemy once at 0. The shared enemy1hmode's hpoint reaching 100 forces the same death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class zakonekocontrol : MonoBehaviour
{
    public int zakonekoHP;
    public GameObject heart;
    public GameObject bakuhatu;
    private Rigidbody2D rb2d;
    private int randommove;
    private float randtime;
    private int kakuritu;
    public float speed;
    public GameObject hpoint;
    private enemy1hmode script;
    private bool sinda;
    void Start()
    {
        hpoint = GameObject.FindGameObjectWithTag("h-enemy");
        script = hpoint.GetComponent<enemy1hmode>();
        // Gives 0 to 12; a value of 0 drops a heart on death, a 1 in 13 chance.
        kakuritu = Random.Range(0 , 13);
        rb2d = GetComponent<Rigidbody2D>();
        //?Ô???????(0,1,2)???|?E?h?[???/?w?X
        randommove = Random.Range(1, 4);
        //?????????(0????2?b)?E?h?[????
        randtime = Random.Range(1f, 2f);
        //?V?b?v?[???????E?h?[???Ë?s???Ë?????
        rb2d.velocity=Vector3.down*speed;
        if (transform.position.x > 6)
        {
            // Near the right edge the path is forced to 3 (drift left), and near the left edge to
            // 2 (drift right).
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
    }

    void houkoutenkan()
    {
        // randommove holds 1 to 3 from Start: 1 is straight down, 2 drifts right at half speed,
        // and 3 drifts left at half speed. With speed 2, path 3 gives (-1, -2).
        if (randommove==1 )rb2d.velocity = Vector3.down*speed;
        if (randommove==2 )rb2d.velocity = new Vector3(0.5f*speed, -speed, 0);
        if (randommove==3 )rb2d.velocity = new Vector3(0.5f*-speed, -speed, 0);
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
            // HP drops after the 0.2 second flash; extra coroutines may overshoot below 0, but
            // only the first to reach 0 explodes.
            zakonekoHP -= 1;
            if(zakonekoHP<=0 & !sinda)
            {
                sinda = true;
                bakuhatu.transform.position = new Vector3(transform.position.x,transform.position.y,0);
                Instantiate(bakuhatu);
                yield return new WaitForSeconds(0.2f);
                gameObject.SetActive(false);
                if (kakuritu==0)   Instantiate(heart, transform.position, Quaternion.identity);
            }
    }

    void Update(){
        // Starts the death coroutine once: zakonekoHP is no longer above 0 after.
        if(script.hpoint>=100 & zakonekoHP>0){
            zakonekoHP=0;
            StartCoroutine(Spawn());
        }
    }
}
