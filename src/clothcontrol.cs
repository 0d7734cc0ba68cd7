/*
 * Acts as the first breakable cloth, and only takes hits after subcloth1 reports subcloth1break.
 * Each overlap step with a tama or nazotama starts a Spawn coroutine, which flashes the sprite red
 * and takes one HP. The coroutine that brings clothHP to exactly 0 plays three staggered
 * explosions, deactivates the object, drops a heart and sets cloth1break.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class clothcontrol : MonoBehaviour
{
    public int clothHP;
    public GameObject subcloth1;
    public GameObject heart;
    public GameObject bakuhatu;
    public bool cloth1break;
    Vector3 pos;
    subclothcontrol script;

    void Start(){
        script = subcloth1.GetComponent<subclothcontrol>();
    }
    /// <summary>
    /// OnTriggerStay2D fires every physics step while a bullet overlaps, so one lingering bullet
    /// costs one HP per step. The pos stored here is overwritten before use.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision){
        if(collision.CompareTag("tama") & script.subcloth1break){
            StartCoroutine(Spawn());
            pos = collision.transform.position;
        }
        if(collision.CompareTag("nazotama") & script.subcloth1break){
            StartCoroutine(Spawn());
            pos = collision.transform.position;
        }
    }
        IEnumerator Spawn(){
    yield return new WaitForSeconds(0.1f);
            gameObject.GetComponent<SpriteRenderer>().color = Color.red;
    yield return new WaitForSeconds(0.1f);
    gameObject.GetComponent<SpriteRenderer>().color = Color.white;
    clothHP--;
    // There is no wait between the decrement and the check, so with a positive start exactly one
    // coroutine sees 0. For example, with clothHP 3 the third hit breaks the cloth.
    if(clothHP == 0){
        // Instantiate with no position copies bakuhatu's own transform, so the transform is moved
        // before each copy: (x-1.5, y+1), (x-0.5, y+1.5), (x+0.5, y+1).
        bakuhatu.transform.position = new Vector3(transform.position.x-1.5f,transform.position.y+1.5f-0.5f,0);
        yield return new WaitForSeconds(0.2f);
        Instantiate(bakuhatu);
        bakuhatu.transform.position = new Vector3(transform.position.x-0.5f,transform.position.y+1.5f,0);
        yield return new WaitForSeconds(0.2f);
        Instantiate(bakuhatu);
        bakuhatu.transform.position = new Vector3(transform.position.x+0.5f,transform.position.y+1.5f-0.5f,0);
        yield return new WaitForSeconds(0.2f);
        Instantiate(bakuhatu);
        yield return new WaitForSeconds(0.2f);
        // Deactivating stops the coroutine only at its next wait, so the heart and the cloth1break
        // flag below still come; subcloth2control and the bosses wait on that flag.
        gameObject.SetActive(false);
        pos = new Vector3(transform.position.x-0.5f,transform.position.y+1.5f,0);
        Instantiate(heart,pos,Quaternion.identity);
        cloth1break = true;
        }
        
}
    void Update(){
        }
}
