/*
 * Spawns waves of five enemies above the screen every 3 seconds while the player object is active
 * and the enemy1hmode on enemy has not set hclear, and stops its audio once hclear is true.
 * nekomake2 holds a side-entry variant that alternates between the left and right edges.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class zakonekohmode : MonoBehaviour
{
    public GameObject neko;
    public GameObject player;
    public GameObject enemy;
    private float nekorandom;
    private int nekorandom2;
    private int nekokirikae;
    private float tatezurasi=0f;   //?c???E?????????p
    private enemy1hmode script;

    void Start()
    {
        script = enemy.GetComponent<enemy1hmode>();
        StartCoroutine(Spawn());
    }

    IEnumerator Spawn()
    {
        yield return new WaitForSeconds(0.2f);  //?X?^?[?g?????Ê??E?Ô??x???E?Ë¯?????x???E?~?\)
        while (player.activeSelf & script.hclear==false)
        {
            // Offsets of 0 to 4 in tatezurasi place the wave's five spawns at y 11 to 15.
            nekomake();
            tatezurasi += 1;   //?z?????Ì?Â?Â?E?????????E?{?P

            nekomake();
            tatezurasi += 1;
            nekomake();
            tatezurasi += 1;
            nekomake();
            tatezurasi += 1;
            nekomake();
            // 5?R???????        
            tatezurasi=0f;
            yield return new WaitForSeconds(3);
        }
    }

    void nekomake()
    {
        nekorandom = Random.Range(-4.7f, 4.7f);   //?Ê?u???E1?R??E?????,?{?c??
        neko.transform.position = new Vector3(nekorandom, 11+tatezurasi, 0);
        Instantiate(neko);

    }

    /// <summary>
    /// nekokirikae starts at 0, so successive calls go left, right, left; y is a whole number from
    /// 0 to 5 because int Range excludes 6.
    /// </summary>
    void nekomake2()
    {
        nekorandom2=Random.Range(0,6);  //?c?Ê?u???E0-5?c????
        if (nekokirikae == 0)
        {
            neko.transform.position = new Vector3(-6.5f, nekorandom2, 0 );
            Instantiate(neko);
            nekokirikae=1;
        }
        
        else if (nekokirikae == 1)
        {
            neko.transform.position = new Vector3(6.5f, nekorandom2, 0 );
            Instantiate(neko);
            nekokirikae=0;
        }

    }

    void Update(){
        if(script.hclear==true){
            GetComponent<AudioSource>().Stop();
        }
    }
}
