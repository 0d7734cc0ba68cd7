using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawner that counts down zakokazu and sets bossfight 3 seconds after it reaches 0.
/// </summary>
public class zakogorimaker : MonoBehaviour
{
    public GameObject gori;
    public GameObject player;
    private float gorirandom;
    private int gorirandom2;
    private int gorikirikae;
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
        // Only tested between waves; each wave takes 7, so a count that is not a multiple of 7
        // ends below 0, which also calls the boss.
        while (zakokazu>0 & player.activeSelf)
        {
            
            make();
            // Seven enemies per wave, stacked from y 11 to 17.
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

        if (zakokazu <= 0) Invoke("chien", 3);
    }

    void chien()
    {
        bossfight = true;
        GetComponent<AudioSource>().Stop();
    }

    void make()
    {
        gorirandom = Random.Range(-4.7f, 4.7f);   //?Ê?u???E1?R??E?????,?{?c??
        gori.transform.position = new Vector3(gorirandom, 11+tatezurasi, 0);
        Instantiate(gori);
        // One per spawned enemy; the wave loop ends once this is 0 or less.
        zakokazu-=1;

    }

    void Update(){
        
    }
}
