/*
 * Outermost armour piece, with the same flash-and-explode sequence as subcloth2control but with no
 * gate, so any overlapping tama or nazotama starts Spawn. Each Spawn costs one HP 0.2s after the
 * hit. The run that brings subclothHP to exactly zero places three explosions 0.2s apart and, 0.2s
 * after the last, sets subcloth1break and deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class subclothcontrol : MonoBehaviour
{
    public int subclothHP;
    public GameObject bakuhatu;
    public bool subcloth1break;

    void OnTriggerStay2D(Collider2D collision){
        // The outermost layer: it takes hits from the start.
        if(collision.CompareTag("tama")){
            StartCoroutine(Spawn());
        }
        if(collision.CompareTag("nazotama")){
            StartCoroutine(Spawn());
        }
    }
        IEnumerator Spawn(){
    yield return new WaitForSeconds(0.1f);
    gameObject.GetComponent<SpriteRenderer>().color = Color.red;
    yield return new WaitForSeconds(0.1f);
    gameObject.GetComponent<SpriteRenderer>().color = Color.white;
    subclothHP--;
    if(subclothHP == 0){
        // Worked positions for a piece at (0, 10): explosions appear at (-1, 11), (0, 11.5) and
        // (1, 11).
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
        // subcloth1break is public, so other pieces can poll it; it is set before
        // SetActive(false), which also stops this object's coroutines.
        subcloth1break = true;
        gameObject.SetActive(false);
        }
}
}
