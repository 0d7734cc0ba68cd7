/*
 * Acts as the third breakable cloth, and only takes hits once cloth2 reports cloth2break. Each
 * overlap step with a tama or nazotama starts a Spawn coroutine, which flashes red (bossnumber 1)
 * or blue and takes one HP. When cloth3HP reaches exactly 0, that coroutine plays three
 * explosions, sets cloth3break, which ends the boss fight, deactivates the object and drops a
 * heart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class cloth3control : MonoBehaviour
{
    public int cloth3HP;
    public GameObject cloth2;
    public GameObject heart;
    public GameObject bakuhatu;
    public int bossnumber;
    public bool cloth3break;
    cloth2control script;
    Vector3 pos;
    void Start()
    {
        script = cloth2.GetComponent<cloth2control>();
    }

    /// <summary>
    /// This runs every physics step while a bullet overlaps, so a lingering bullet takes one HP per
    /// step. The pos stored here is replaced before it is used.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision){
        if(collision.CompareTag("tama") & script.cloth2break){
            StartCoroutine(Spawn());
            pos = collision.transform.position;
        }
        if(collision.CompareTag("nazotama") & script.cloth2break){
            StartCoroutine(Spawn());
            pos = collision.transform.position;
        }
    }
        IEnumerator Spawn(){
    yield return new WaitForSeconds(0.1f);
    if(bossnumber == 1){
            gameObject.GetComponent<SpriteRenderer>().color = Color.red;
    }else{
            gameObject.GetComponent<SpriteRenderer>().color = Color.blue;
    }
    yield return new WaitForSeconds(0.1f);
    gameObject.GetComponent<SpriteRenderer>().color = Color.white;
    cloth3HP--;
    // The decrement and check happen with no wait between them, so with a positive start only one
    // coroutine sees exactly 0.
    if(cloth3HP == 0){
        // bakuhatu's own transform is moved before each copy because Instantiate uses it: (x-0.2,
        // y), (x+0.3, y+0.5), (x+0.8, y). Each copy follows a 0.2 s wait.
        bakuhatu.transform.position = new Vector3(transform.position.x-0.2f,transform.position.y+0.5f-0.5f,0);
        yield return new WaitForSeconds(0.2f);
        Instantiate(bakuhatu);
        bakuhatu.transform.position = new Vector3(transform.position.x+0.3f,transform.position.y+0.5f,0);
        yield return new WaitForSeconds(0.2f);
        Instantiate(bakuhatu);
        bakuhatu.transform.position = new Vector3(transform.position.x+0.8f,transform.position.y+0.5f-0.5f,0);
        yield return new WaitForSeconds(0.2f);
        Instantiate(bakuhatu);
        cloth3break = true;
        // Deactivating the object stops this coroutine only at its next wait, so the heart below
        // is still created.
        gameObject.SetActive(false);
        pos = new Vector3(transform.position.x+0.3f,transform.position.y+0.5f,0);
        Instantiate(heart,pos,Quaternion.identity);
        }
}
    void Update(){
        }
    }
