/*
 * Acts as the second breakable cloth, and only takes hits after subcloth2 reports subcloth2break.
 * Each overlap step with a tama or nazotama starts a Spawn coroutine, which flashes the sprite red
 * (bossnumber 1) or blue and takes one HP. The coroutine that brings cloth2HP to exactly 0 plays
 * three staggered explosions, sets cloth2break, deactivates the object and drops a heart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class cloth2control : MonoBehaviour
{
    public int cloth2HP;
    public GameObject subcloth2;
    public GameObject heart;
    public GameObject bakuhatu;
    public int bossnumber;
    public bool cloth2break;
    subcloth2control script;
    Vector3 pos;
    void Start()
    {
        script = subcloth2.GetComponent<subcloth2control>();
    }
    /// <summary>
    /// OnTriggerStay2D fires every physics step while a bullet overlaps, so a lingering bullet
    /// costs one HP per step. The pos stored here is overwritten before it is used.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision){
        if(collision.CompareTag("tama") & script.subcloth2break){
            StartCoroutine(Spawn());
            pos = collision.transform.position;
        }
        if(collision.CompareTag("nazotama") & script.subcloth2break){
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
    cloth2HP--;
    // Each coroutine decrements and checks without a wait in between, so with a positive start
    // exactly one of them sees 0. For example, with cloth2HP 3 the third hit breaks the cloth, and
    // a fourth would reach -1 and do nothing more.
    if(cloth2HP == 0){
        // Instantiate with no position copies bakuhatu's own transform, so the transform is moved
        // before each copy: (x-1, y+1), (x, y+1.5), (x+1, y+1).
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
        // The flag is set before the object is deactivated. Deactivating it stops this coroutine
        // only at its next wait, so the lines after SetActive still run.
        cloth2break = true;
        gameObject.SetActive(false);
        pos = new Vector3(transform.position.x-0,transform.position.y+1.5f,0);
        Instantiate(heart,pos,Quaternion.identity);
        }
}
    void Update(){
        }
    }
