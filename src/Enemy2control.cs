/*
 * Runs a boss that fights in three phases, keyed to three cloth objects breaking in order. Once
 * zakoinumaker's bossfight flag is set, Update drops the boss until y reaches 4 and plays its
 * audio. It then starts the Spawn coroutine once and moves the boss by phase: diagonal bouncing,
 * then vertical bouncing, then homing toward target. Spawn fires the matching patterns in the same
 * phase order and writes hyojyo, which Update reads to pick the face sprite. When all three cloths
 * report broken, the boss stops its audio, leaves a giveup object and deactivates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Enemy2control : MonoBehaviour
{
    Rigidbody2D rb2d;
    float speed = 2;
    public SpriteRenderer spriteRenderer;

    bool tateidou;
    public float widemove = 5;
    public float lengthmove = 5;
    public GameObject enemytama;
    public GameObject enemytama2;
    public GameObject enemytama3;
    public GameObject enemytama4;
    public GameObject enemytama5;
    public GameObject enemytama6;
    public GameObject zako;
    public int laserrandom;
    public int laserrandom2;
    public GameObject CLEAR;
    public GameObject cloth1;
    public GameObject cloth2;
    public GameObject cloth3;
    public GameObject giveup;
    public GameObject player;
    public Sprite mu;
    public Sprite te;
    public Sprite egao;
    public Sprite ikari;
    /// <summary>
    /// Cached in Start from cloth1, cloth2, cloth3 and zako. Update and Spawn read their break and
    /// bossfight flags every frame, so those objects must carry these components.
    /// </summary>
    clothcontrol script;
    cloth2control script2;
    cloth3control script3;
    zakoinumaker script4;
    public Transform target;
     /// <summary>
     /// Face code: 1 egao, 2 mu, 3 ikari, 4 te; any other value leaves the sprite unchanged. kari
     /// is the value restored when a nazotama leaves, and as declared it holds 0, which matches no
     /// face.
     /// </summary>
     int hyojyo = 0;
     int kari = 0;
     /// <summary>
     /// toujyou marks the entrance as finished. shokai2 keeps the first push and Spawn from
     /// starting more than once.
     /// </summary>
     bool toujyou;
     bool shokai2;

    // Start is called before the first frame update
    void Start()
    {
        script = cloth1.GetComponent<clothcontrol>();
        script2 = cloth2.GetComponent<cloth2control>();
        script3 = cloth3.GetComponent<cloth3control>();
        script4 = zako.GetComponent<zakoinumaker>();
        rb2d = GetComponent<Rigidbody2D>();
    }


            /// <summary>
            /// Each physics step that a nazotama overlaps forces the te face again, even if Spawn
            /// has written another hyojyo in between.
            /// </summary>
            void OnTriggerStay2D(Collider2D collision){
        if(collision.CompareTag("nazotama")){
          hyojyo = 4;
        }
    }
    void OnTriggerExit2D(Collider2D collision){
        if(collision.CompareTag("nazotama")){
            hyojyo = kari;
        }
    }
    void chien(){
        CLEAR.gameObject.SetActive(true);
    }
    /// <summary>
    /// Each while loop is one phase, and the phases run in order. A phase's condition is checked
    /// only between passes, so a pass already begun finishes first; only the phase 2 inner loops
    /// also check cloth2break.
    /// </summary>
    IEnumerator Spawn(){
        while(!script.cloth1break){
        yield return new WaitForSeconds(0.2f);
        hyojyo = 1;
        Instantiate(enemytama,transform.position,Quaternion.identity);
        Instantiate(enemytama2,transform.position,Quaternion.identity);   
        }
        while(script.cloth1break & !script2.cloth2break){
        hyojyo = 2;     
        yield return new WaitForSeconds(1);
        int i = 0;
        int j = 0;
        // Random.Range with int arguments excludes the upper bound, so laserrandom is 1 to 4.
        laserrandom = Random.Range(1,5);
        while(i != 50 & !script2.cloth2break){
        yield return new WaitForSeconds(0.01f);
        // Each wait lasts at least one frame, so the 50 shots take about 50 frames rather than
        // half a second.
        Instantiate(enemytama3,transform.position,transform.rotation);
        i++;   
        }
        // Instantiate with no position copies enemytama5's own transform, so that transform is
        // moved to the boss first. All 30 clones appear where the boss stood when the burst began.
        enemytama5.transform.position = new Vector3(transform.position.x,transform.position.y,0);
        while(j != 30 & !script2.cloth2break){
        yield return new WaitForSeconds(0.1f); 
        Instantiate(enemytama5);
        j++;   
        }
        }

        while(script.cloth1break & script2.cloth2break & !script3.cloth3break){
            // Velocity is zeroed on each phase 3 pass, because Update moves the boss by
            // MoveTowards instead.
            rb2d.velocity = Vector3.zero;
        int j = 0;
        int i = 0;
        int kasan = 2;
        hyojyo = 3;
        yield return new WaitForSeconds(5);
        laserrandom = Random.Range(1,5);
        while(i != 50){
        yield return new WaitForSeconds(0.01f);
        Instantiate(enemytama3,transform.position,transform.rotation);
        i++;   
        }
        while(j != 30){
        yield return new WaitForSeconds(0.01f);
        // kasan is the laser spacing. With laserrandom 1, five lasers go at y 10 with x -4, -2, 0,
        // 2, 4; with 2, the same row is mirrored at y -10. With 3 or 4, nine lasers go at x -6 or
        // x 6 between y 8 and -8. A round with the player inactive spawns nothing but still counts
        // toward 30.
        if(player.activeSelf){
        if(laserrandom == 1){
        enemytama6.transform.position = new Vector3(-4,10,0);
        Instantiate(enemytama6);
        enemytama6.transform.position = new Vector3(-4+kasan,10,0);
        Instantiate(enemytama6);
        enemytama6.transform.position = new Vector3(-4+kasan*2,10,0);
        Instantiate(enemytama6);
        enemytama6.transform.position = new Vector3(-4+kasan*3,10,0);
        Instantiate(enemytama6);
        enemytama6.transform.position = new Vector3(-4+kasan*4,10,0);
        Instantiate(enemytama6);
        }
        if(laserrandom == 2){
        enemytama6.transform.position = new Vector3(4,-10,0);
        Instantiate(enemytama6);
        enemytama6.transform.position = new Vector3(4-kasan,-10,0);
        Instantiate(enemytama6);
        enemytama6.transform.position = new Vector3(4-kasan*2,-10,0);
        Instantiate(enemytama6);
        enemytama6.transform.position = new Vector3(4-kasan*3,-10,0);
        Instantiate(enemytama6);
        enemytama6.transform.position = new Vector3(4-kasan*4,-10,0);
        Instantiate(enemytama6);
        }
        if(laserrandom == 3){
        enemytama6.transform.position = new Vector3(-6,8,0);
        Instantiate(enemytama6);
        enemytama6.transform.position = new Vector3(-6,8-kasan,0);
        Instantiate(enemytama6);
        enemytama6.transform.position = new Vector3(-6,8-kasan*2,0);
        Instantiate(enemytama6);
        enemytama6.transform.position = new Vector3(-6,8-kasan*3,0);
        Instantiate(enemytama6);
        enemytama6.transform.position = new Vector3(-6,8-kasan*4,0);
        Instantiate(enemytama6);
        enemytama6.transform.position = new Vector3(-6,8-kasan*5,0);
        Instantiate(enemytama6);
        enemytama6.transform.position = new Vector3(-6,8-kasan*6,0);
        Instantiate(enemytama6);
        enemytama6.transform.position = new Vector3(-6,8-kasan*7,0);
        Instantiate(enemytama6);
        enemytama6.transform.position = new Vector3(-6,8-kasan*8,0);
        Instantiate(enemytama6);
        }
        if(laserrandom == 4){
        enemytama6.transform.position = new Vector3(6,-8,0);
        Instantiate(enemytama6);
        enemytama6.transform.position = new Vector3(6,-8+kasan,0);
        Instantiate(enemytama6);
        enemytama6.transform.position = new Vector3(6,-8+kasan*2,0);
        Instantiate(enemytama6);
        enemytama6.transform.position = new Vector3(6,-8+kasan*3,0);
        Instantiate(enemytama6);
        enemytama6.transform.position = new Vector3(6,-8+kasan*4,0);
        Instantiate(enemytama6);
        enemytama6.transform.position = new Vector3(6,-8+kasan*5,0);
        Instantiate(enemytama6);
        enemytama6.transform.position = new Vector3(6,-8+kasan*6,0);
        Instantiate(enemytama6);
        enemytama6.transform.position = new Vector3(6,-8+kasan*7,0);
        Instantiate(enemytama6);
        enemytama6.transform.position = new Vector3(6,-8+kasan*8,0);
        Instantiate(enemytama6);
        }
        }
        j++;   
        }

        }
    }
        void Update(){
            if(!toujyou){
            // The boss drops at 4 units/s while above y 4, and the first frame at or below 4 ends
            // the entrance. Nothing moves until bossfight is set.
            if(script4.bossfight & transform.position.y > 4){
                rb2d.velocity = Vector3.down*4;
            }else if(script4.bossfight & transform.position.y <= 4){
                toujyou = true;
                GetComponent<AudioSource>().Play();
            }
            }else{if(hyojyo == 1){
            spriteRenderer.sprite = egao;           
            }
            if(hyojyo == 2){
            spriteRenderer.sprite = mu; 
            }
            if(hyojyo == 3){
            spriteRenderer.sprite = ikari; 
            }
            if(hyojyo == 4){
            spriteRenderer.sprite = te;
            }
        if(!script.cloth1break){
            if(!shokai2){
            rb2d.velocity = new Vector3(2,0,0);
            StartCoroutine(Spawn());
            shokai2 = true;
            }
            // Reaching +widemove or +lengthmove sends the boss to (-2,-2), and reaching either
            // negative bound sends it to (2,2), so it travels along a diagonal.
            if(transform.position.x >= widemove | transform.position.y >= lengthmove){
                rb2d.velocity = new Vector3(-2,-2,0);
            }
            if(transform.position.x <= -widemove| transform.position.y <= -lengthmove){
                rb2d.velocity = new Vector3(2,2,0);
            }

        }
                if(script.cloth1break & !script2.cloth2break){
                    // The downward start happens only on the first phase 2 frame; after that,
                    // velocity changes only at ±lengthmove. Setting velocity also clears the
                    // leftover sideways motion.
                    if(!tateidou){
            rb2d.velocity = Vector3.down*speed;
                    }
            tateidou = true;
            if(transform.position.y >= lengthmove){
            rb2d.velocity = Vector3.up*-speed;
            }
            if(transform.position.y <= -lengthmove){
            rb2d.velocity = Vector3.up*speed;
            }
            }
            if(script.cloth1break & script2.cloth2break & !script3.cloth3break){
                Vector3 pos = transform.position;
                // MoveTowards moves at most 0.07 units per frame, so the speed depends on frame
                // rate. No movement happens in a frame where x or y is exactly 0.
                var step = 0.07f;
                if(pos.x != 0){
                if(pos.y != 0){
                    transform.position = Vector3.MoveTowards(transform.position,target.position,step);
                }
                }
            }
            if(script.cloth1break & script2.cloth2break & script3.cloth3break){
                GetComponent<AudioSource>().Stop();
                // chien turns CLEAR on after 3 seconds.
                Invoke("chien",3);
                Instantiate(giveup,transform.position,transform.rotation);
                gameObject.SetActive(false);
            
            
            }
            }
    }
}
