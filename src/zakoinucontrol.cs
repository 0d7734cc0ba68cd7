/*
 * Moves one falling enemy that first drifts toward the centre and then dives at the player,
 * without shooting. Start sets a downward velocity and schedules houkoutenkan, at once beyond x =
 * ±6 or else after 1 to 2 seconds, then houkoutenkan2 at 3 seconds. Each bullet overlap starts a
 * Spawn coroutine that flashes, lowers HP and, the first time HP reaches 0, explodes and
 * deactivates the object. The shared enemy1hmode's hpoint reaching 100 forces that path too.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class zakoinucontrol : MonoBehaviour
{
    public int zakoinuHP;
    public GameObject heart;
    public GameObject bakuhatu;
    private Rigidbody2D rb2d;
    private int randommove;
    private float randtime;
    private int kakuritu;
    public float speed;
    private bool dash=false;
    private GameObject player;
    public GameObject hpoint;
    private enemy1hmode script;
    private bool sinda;
    void Start()
    {
        hpoint = GameObject.FindGameObjectWithTag("h-enemy");
        script = hpoint.GetComponent<enemy1hmode>();
        player = GameObject.FindGameObjectWithTag("Player");
        // Range over ints excludes 13, giving 0 to 12: a 1 in 13 heart drop.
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
    }
    

    /// <summary>
    /// Steers by the sign of x toward 0, at half speed sideways and full speed down; the enemy goes
    /// straight down only when x is exactly 0.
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
    /// Dives toward the player's current x at triple downward speed: with speed 2 and the player to
    /// the left, velocity becomes (-1, -6). The player comes from the Player tag lookup in Start.
    /// </summary>
    void houkoutenkan2()
    {
        if(player.transform.position.x<transform.position.x){
            rb2d.velocity = new Vector3(0.5f*-speed, -speed*3, 0);
        }
        if(player.transform.position.x>transform.position.x){
            rb2d.velocity = new Vector3(0.5f*speed, -speed*3, 0);
        }
        if(player.transform.position.x==transform.position.x){
            rb2d.velocity = Vector3.down*speed*3;
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        // Runs every physics step while the overlap lasts, so a long contact queues several hits.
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
            // Damage lands 0.2 seconds after the hit; stacked coroutines can drive HP below 0,
            // and only the first of them to get there explodes.
            zakoinuHP -= 1;
            if(zakoinuHP<=0 & !sinda)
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
        // One death coroutine starts: zakoinuHP is no longer above 0 after.
        if(script.hpoint>=100 & zakoinuHP>0){
            zakoinuHP=0;
            StartCoroutine(Spawn());
        }
    }
}
