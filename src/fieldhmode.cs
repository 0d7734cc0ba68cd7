/*
 * A boundary trigger that destroys colliders tagged tama, nazotama, enemytama, heart or zako when
 * they leave it. After the player goes inactive, or after the enemy1hmode component on enemy
 * reports hclear, it shows Retry 3 seconds later. It then checks input every 0.1 seconds: Z or
 * joystick button 2 loads the "-h" stage for number, and X or joystick button 1 loads "title".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class fieldhmode : MonoBehaviour
{
    public GameObject player;
    public GameObject Retry;
    public GameObject enemy;
    public GameObject hclear;
    public int number;
    enemy1hmode script;
    public float machi;

    bool shokai;

    void Start()
    {
        script = enemy.GetComponent<enemy1hmode>();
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
                // number 1 to 3 picks stage1-h to stage3-h; other values leave the retry key
                // inactive.
                if (number == 1)
                {
                    SceneManager.LoadScene("stage1-h");
                }
                if (number == 2)
                {
                    SceneManager.LoadScene("stage2-h");
                }
                if (number == 3)
                {
                    SceneManager.LoadScene("stage3-h");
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
        Retry.gameObject.SetActive(true);

        StartCoroutine(Spawn());
    }

    void Update()
    {
        // & binds tighter than |, so this reads (player inactive and not shokai) or (hclear and
        // not shokai); shokai makes either case schedule chien once.
        if (!player.activeSelf & shokai == false | script.hclear & shokai == false)
        {
            Invoke("chien", 3f);
            shokai = true;
        }
    }
}
