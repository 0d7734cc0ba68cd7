/*
 * Spawns waves of five enemies above the screen every 3 seconds until the player object is
 * inactive or the enemy1hmode on enemy reports hclear, and stops this object's audio once hclear
 * is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class zakogorihmode : MonoBehaviour
{
    public GameObject gori;
    public GameObject player;
    public GameObject enemy;
    private float gorirandom;
    private int gorirandom2;
    private int gorikirikae;
    private float tatezurasi = 0f;   //?c???E?????????p
    public int zakokazu;
    public bool bossfight;
    private enemy1hmode script;

    void Start()
    {
        script = enemy.GetComponent<enemy1hmode>();
        StartCoroutine(Spawn());
    }

    IEnumerator Spawn()
    {
        yield return new WaitForSeconds(0.2f);  //?X?^?[?g?????Ê??E?Ô??x???E?Ë¯?????x???E?~?\)
        // Each make uses tatezurasi as a vertical offset, so one wave stacks at y 11 to 15 with
        // independent random x in -4.7 to 4.7.
        while (player.activeSelf & script.hclear == false)
        {
            make();
            tatezurasi += 1;   //?z?????Ì?Â?Â?E?????????E?{?P
            make();
            tatezurasi += 1;
            make();
            tatezurasi += 1;
            make();
            tatezurasi += 1;
            make();
            // 5?R???????        
            tatezurasi = 0f;
            yield return new WaitForSeconds(3);
        }

        // zakokazu is not changed in this class, so the boss call depends only on its assigned
        // value being 0.
        if (zakokazu == 0) Invoke("chien", 3);
    }

    void chien()
    {
        bossfight = true;
        GetComponent<AudioSource>().Stop();
    }

    void make()
    {
        gorirandom = Random.Range(-4.7f, 4.7f);   //?Ê?u???E1?R??E?????,?{?c??
        gori.transform.position = new Vector3(gorirandom, 11 + tatezurasi, 0);
        Instantiate(gori);

    }

    void Update(){
        if(script.hclear==true){
            GetComponent<AudioSource>().Stop();
        }
    }
}
