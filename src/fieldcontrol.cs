/*
 * Acts as the play-field boundary: any collider tagged tama, nazotama, enemytama, heart or zako
 * that leaves this trigger is destroyed. Once the player object goes inactive, chien runs after 5
 * seconds. It swaps GameOver for Retry and starts a loop that checks input every 0.1 seconds. Z or
 * joystick button 2 reloads the stage chosen by number, and X or joystick button 1 loads "title".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class fieldcontrol : MonoBehaviour
{
    public GameObject player;
    public GameObject Retry;
    public GameObject GameOver;
    public int number;

    bool shokai;



    void Start()
    {
    }

    void OnTriggerExit2D(Collider2D collision)
    {

        if (collision.CompareTag("tama"))
        {
            Destroy(collision.gameObject);
        }
        if (collision.CompareTag("nazotama"))
        {
            Destroy(collision.gameObject);
        }
        if (collision.CompareTag("enemytama"))
        {
            Destroy(collision.gameObject);
        }
        if (collision.CompareTag("heart"))
        {
            Destroy(collision.gameObject);
        }
        if (collision.CompareTag("zako"))
        {
            Destroy(collision.gameObject);
        }
    }

    IEnumerator Spawn()
    {

        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            if (Input.GetKey(KeyCode.Z) | Input.GetKey("joystick button 2"))
            {
                // number 1 to 3 picks stage1 to stage3; any other value makes the retry key do
                // nothing.
                if (number == 1)
                {
                    SceneManager.LoadScene("stage1");
                }
                if (number == 2)
                {
                    SceneManager.LoadScene("stage2");
                }
                if (number == 3)
                {
                    SceneManager.LoadScene("stage3");
                }
            }
            if (Input.GetKey(KeyCode.X) | Input.GetKey("joystick button 1"))
            {
                SceneManager.LoadScene("title");
            }
        }
    }

    void chien()
    {
        GameOver.gameObject.SetActive(false);
        Retry.gameObject.SetActive(true);
        StartCoroutine(Spawn());
    }
    void Update()
    {
        // shokai latches so chien is scheduled once, although the player stays inactive on later
        // frames.
        if (!player.activeSelf & shokai == false)
        {
            Invoke("chien", 5f);
            shokai = true;
        }
    }
}
