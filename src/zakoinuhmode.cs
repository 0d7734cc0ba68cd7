/*
 * Launches waves of five enemies above the screen every 3 seconds while the player object is
 * active and the enemy1hmode on enemy has not set hclear; its audio stops once hclear is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class zakoinuhmode : MonoBehaviour
{
    public GameObject inu;
    public GameObject player;
    public GameObject enemy;
    private float inurandom;
    private int inurandom2;
    private int inukirikae;
    private float tatezurasi=0f;   //?c???E?????????p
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
        // Checked only after each 3 second wait, so a wave already started always finishes before
        // the loop exits.
        while (player.activeSelf & script.hclear==false)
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
            tatezurasi=0f;
            yield return new WaitForSeconds(3);
        }

        // zakokazu is not decremented in this class, so bossfight is raised at once only if its
        // assigned value is 0.
        if (zakokazu == 0) Invoke("chien", 0);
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

    }

    void Update(){
        if(script.hclear==true){
            GetComponent<AudioSource>().Stop();
        }
    }
}
