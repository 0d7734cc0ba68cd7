/*
 * Second inner armour piece, which takes damage only once cloth1's clothcontrol reports
 * cloth1break. Each overlapping tama or nazotama starts a Spawn coroutine that flashes the sprite
 * red and takes one HP. When HP reaches exactly zero, it places three explosions in an arc above
 * the piece, then sets subcloth2break and hides the piece.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class subcloth2control : MonoBehaviour
{
    public int subcloth2HP;
    public GameObject cloth1;
    public GameObject bakuhatu;
    public bool subcloth2break;
    clothcontrol script;

    void Start(){
        // cloth1 must be assigned and carry a clothcontrol, because every hit check below reads
        // script.cloth1break.
        script = cloth1.GetComponent<clothcontrol>();
    }
    void OnTriggerStay2D(Collider2D collision){
        // Hits count only after cloth1 is broken.
        if(collision.CompareTag("tama") & script.cloth1break){
            // OnTriggerStay2D fires on every physics step while the shot overlaps, so a shot that
            // lingers starts one Spawn per step.
            StartCoroutine(Spawn());
        }
        if(collision.CompareTag("nazotama") & script.cloth1break){
            StartCoroutine(Spawn());
        }
    }
        IEnumerator Spawn(){
    yield return new WaitForSeconds(0.1f);
    gameObject.GetComponent<SpriteRenderer>().color = Color.red;
    yield return new WaitForSeconds(0.1f);
    gameObject.GetComponent<SpriteRenderer>().color = Color.white;
    // HP falls 0.2s after the hit starts, once the red flash has ended.
    subcloth2HP--;
    if(subcloth2HP == 0){
        // The prefab itself is moved before each Instantiate, so each clone appears at that spot:
        // (x-1, y+1), then (x, y+1.5), then (x+1, y+1).
        bakuhatu.transform.position = new Vector3(transform.position.x-1,transform.position.y+1.5f-0.5f,0);
        yield return new WaitForSeconds(0.2f);
        Instantiate(bakuhatu);
        bakuhatu.transform.position = new Vector3(transform.position.x-0,transform.position.y+1.5f,0);
        yield return new WaitForSeconds(0.2f);
        Instantiate(bakuhatu);
        bakuhatu.transform.position = new Vector3(transform.position.x+1,transform.position.y+1.5f-0.5f,0);
        yield return new WaitForSeconds(0.2f);
        Instantiate(bakuhatu);
        yield return new WaitForSeconds(0.2f);
        // The flag is set 0.8s after the last HP goes, after all three explosions.
        subcloth2break = true;
        gameObject.SetActive(false);
        }
}
}
