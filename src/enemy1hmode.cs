/*
 * Drives an enemy that reacts to hits by rising in hpoint rather than by dying. Overlap steps with
 * tama or nazotama count up hitkazu, and passing the threshold shakes the enemy and raises hpoint
 * by one, up to 100. Update turns hpoint into the stage dankai and loads the taiken scene at
 * henka1. Hits are ignored while a shake runs or after hclear. Each tama step also feeds
 * heartpoint, which drops a heart at 100.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class enemy1hmode : MonoBehaviour
{
    public  GameObject bakuhatu;
    Rigidbody2D rb2d;
    public SpriteRenderer spriteRenderer;
    public Sprite naki;
    public Sprite giveup;
    public int hpoint;
    int dankai;
    public bool hclear;
    public float choseix;
    public float choseiy;
    public int henka1;
    public int henka2;
    public int henka3;
    public float machi;
    public int heartpoint;
    public GameObject heart;
    /// <summary>
    /// This is true while a shake coroutine runs, and every trigger branch checks it.
    /// </summary>
    public bool movechu;
    int hitkazu;
    // Start is called before the first frame update
    void Start(){
        rb2d = GetComponent<Rigidbody2D>();
    }
        /// <summary>
        /// Runs every physics step while a bullet overlaps, so a lingering bullet counts as many
        /// hits. The naki face appears only at dankai 0.
        /// </summary>
        void OnTriggerStay2D(Collider2D collision){
        if(collision.CompareTag("tama") & !hclear & !movechu){
            if(dankai != 3 &dankai != 2 &dankai != 1){
                spriteRenderer.sprite = naki;     
            }
            StartCoroutine(Spawn());  
            // The 51st hit in a row (hitkazu 0 through 50) triggers a shake, and hpoint rises by
            // one, up to 100.
            if(hitkazu >= 50){
                if(!movechu){
                StartCoroutine(move());
                }
                if(hpoint >= 100){
                    hpoint = 100;
                }else{
                    hpoint += 1;
                }
                hitkazu = 0;  
            }else{
                hitkazu += 1;
            }
            }
        if(collision.CompareTag("nazotama") & !hclear & !movechu){
            if(dankai == 3){
                // At dankai 3, a nazotama hit sets hclear after half a second, which ends all
                // further hit handling.
                Invoke("chien",0.5f);  
            }else if(dankai != 2 &dankai !=1){
                spriteRenderer.sprite = naki;     
            }             
            // tama hits share this counter, but here the threshold is 20, so the 21st counted step
            // shakes the enemy sideways. move2 has no dankai check.
            if(hitkazu >= 20){
                if(!movechu){
                StartCoroutine(move2());
                }
                if(hpoint >= 100){
                    hpoint = 100;
                }else{
                    hpoint += 1;
                }
                hitkazu = 0;  
            }else{
                hitkazu += 1;
            }
            }
        }


        /// <summary>
        /// A tama or nazotama leaving restores the giveup face only at dankai 0.
        /// </summary>
        void OnTriggerExit2D(Collider2D collision){
        if(collision.CompareTag("tama") & !hclear & !movechu){
            if(dankai != 3 &dankai != 2 &dankai != 1){
            spriteRenderer.sprite = giveup; 
            }
            }
        if(collision.CompareTag("nazotama") & !hclear & !movechu){
            if(dankai == 2){
                Invoke("chien3",1f);  
            }else if(dankai == 1){
                Invoke("chien2",1f);   
            }else if(dankai != 3){
                spriteRenderer.sprite = giveup;    
            }             
            }
        }


        void chien(){
            hclear = true;
        }
        void chien2(){
        }
         void chien3(){
        }
        /// <summary>
        /// heartpoint rises at once but is checked 0.1 s later. If several coroutines pass 100
        /// together, the first to check resets it to 0 and spawns the heart at the enemy's current
        /// position, and the rest then see 0.
        /// </summary>
        IEnumerator Spawn(){
        heartpoint += 1;
    yield return new WaitForSeconds(0.1f);
     if(heartpoint >= 100){
        heartpoint = 0;
        Instantiate(heart,transform.position,Quaternion.identity);
     }
        }
         IEnumerator move(){
            // The vertical shake only runs at dankai 0 or 1. At a higher dankai nothing moves and
            // movechu stays false.
            if(dankai < 2){
            movechu = true;
            rb2d.velocity = Vector3.up;
            yield return new WaitForSeconds(0.2f);
            rb2d.velocity = Vector3.down;
            yield return new WaitForSeconds(0.2f);
            rb2d.velocity = Vector3.up;
            yield return new WaitForSeconds(0.2f);
            rb2d.velocity = Vector3.down;
            yield return new WaitForSeconds(0.2f);
            rb2d.velocity = Vector3.zero;
            movechu = false;
            }


        }
                /// <summary>
                /// The sideways shake lasts 0.8 s, then velocity is zeroed and hits count again.
                /// </summary>
                IEnumerator move2(){
            movechu = true;

            rb2d.velocity = Vector3.right;
            yield return new WaitForSeconds(0.2f);
            rb2d.velocity = Vector3.left;
            yield return new WaitForSeconds(0.2f);
            rb2d.velocity = Vector3.right;
            yield return new WaitForSeconds(0.2f);
            rb2d.velocity = Vector3.left;
            yield return new WaitForSeconds(0.2f);
            rb2d.velocity = Vector3.zero;
            movechu = false;


        }
    /// <summary>
    /// The checks run each frame in this order, so when hpoint meets both henka2 and henka3, dankai
    /// ends at 3. For example, with henka2 10, henka3 20 and hpoint 20, dankai becomes 3. hpoint
    /// only rises, so dankai never falls back.
    /// </summary>
    void Update(){
        if(hpoint >= henka1){
            SceneManager.LoadScene("taiken");
        }
        if(hpoint >= henka2){
            dankai = 2;
        }
        if(hpoint >= henka3){
            dankai = 3;
        }
    }
}
