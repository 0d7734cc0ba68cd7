/*
 * Spawns waves of seven enemies every 3 seconds, five from above and two from the sides, and
 * subtracts each from zakokazu. When the count runs out, the loop ends, bossfight is set and audio
 * stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class zakonekomaker : MonoBehaviour
{
    public GameObject neko;
    public GameObject player;
    private float nekorandom;
    private int nekorandom2;
    private int nekokirikae;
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
        // Seven per wave, so a zakokazu that is not a multiple of 7 ends below 0, which also
        // leaves the loop.
        while (zakokazu>0 & player.activeSelf)
        {
            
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
            // There are two side calls per wave, and nekokirikae flips on each call and keeps its
            // value across waves. So every wave gets one enemy at x = -6.5 and then one at x =
            // 6.5.
            nekomake2();
            nekomake2();
            yield return new WaitForSeconds(3);
        }

        // Also reached when the player goes inactive first, but then zakokazu is still above 0 and
        // nothing is raised.
        if (zakokazu <= 0) Invoke("chien", 0);
    }

    void chien()
    {
        bossfight = true;
        GetComponent<AudioSource>().Stop();
    }

    void nekomake()
    {
        nekorandom = Random.Range(-4.7f, 4.7f);   //?Ê?u???E1?R??E?????,?{?c??
        neko.transform.position = new Vector3(nekorandom, 11+tatezurasi, 0);
        Instantiate(neko);
        zakokazu-=1;

    }

    void nekomake2()
    {
        // Int Range excludes 6, so side spawns sit at whole-number heights 0 to 5, well below the
        // y 11 top spawns.
        nekorandom2=Random.Range(0,6);  //?c?Ê?u???E0-5?c????
        if (nekokirikae == 0)
        {
            neko.transform.position = new Vector3(-6.5f, nekorandom2, 0 );
            Instantiate(neko);
            zakokazu-=1;
            nekokirikae=1;
        }
        
        else if (nekokirikae == 1)
        {
            neko.transform.position = new Vector3(6.5f, nekorandom2, 0 );
            Instantiate(neko);
            zakokazu-=1;
            nekokirikae=0;
        }

    }

    void Update(){
        
    }
}
