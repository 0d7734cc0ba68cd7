/*
 * Spawns waves of seven enemies above the screen every 3 seconds and counts each spawn off
 * zakokazu. When the count runs out, it raises bossfight and stops its audio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class zakoinumaker : MonoBehaviour
{
    public GameObject inu;
    public GameObject player;
    private float inurandom;
    private int inurandom2;
    private int inukirikae;
    private float tatezurasi=0f;   //?c???E?????????p
    public int zakokazu;
    public bool bossfight;

    void Start()
    {
        StartCoroutine(Spawn());
    }

    IEnumerator Spawn()
    {
        yield return new WaitForSeconds(0.2f);  //?X?^?[?g?????Ê??E?Ô??x???E?Ë¯?????x???E?~?\)
        // Seven spawns per wave, so a zakokazu that is not a multiple of 7 ends below 0, which
        // also ends the loop.
        while (zakokazu>0 & player.activeSelf)
        {
            // tatezurasi stacks the seven spawns at y 11 through 17.
            make();
            tatezurasi += 1;   //?z?????Ì?Â?Â?E?????????E?{?P

            make();
            tatezurasi += 1;
            make();
            tatezurasi += 1;
            make();
            tatezurasi += 1;
            make();
            tatezurasi += 1;
            make();
            tatezurasi += 1;
            make();
            // 5?R???????        
            tatezurasi=0f;
            yield return new WaitForSeconds(3);
        }

        // Example: zakokazu 21 gives three waves that bring it to 0. The loop test after the third
        // 3 second wait fails, so bossfight is set then. If the loop ended because the player went
        // inactive while count remained, no boss call happens.
        if (zakokazu <= 0) Invoke("chien", 0);
    }

    void chien()
    {
        bossfight = true;
        GetComponent<AudioSource>().Stop();
    }

    void make()
    {
        inurandom = Random.Range(-4.7f, 4.7f);   //?Ê?u???E1?R??E?????,?{?c??
        inu.transform.position = new Vector3(inurandom, 11+tatezurasi, 0);
        Instantiate(inu);
        zakokazu-=1;

    }

    void Update(){
        
    }
}
