/*
 * Plays a sound on start and reloads the hard scene for stage whenever Z or joystick button 2 is
 * held. Update sets the matching clear flag every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class clearnumber : MonoBehaviour
{
    public Text clear;
    public int stage;
    public bool stage1clear;
    public bool stage2clear;
    public bool stage3clear;

    // Start is called before the first frame update
    void Start(){
        gameObject.GetComponent<AudioSource>().Play();
        StartCoroutine(Spawn());
    }
    IEnumerator Spawn(){
        while(true){
            yield return new WaitForSeconds(0.01f);
            // Input is polled about every 0.01 seconds. A stage outside 1–3 matches no scene, so
            // the loop just keeps polling.
            if(Input.GetKey(KeyCode.Z) | Input.GetKey("joystick button 2")){
                if(stage == 1){
                    SceneManager.LoadScene("stage1-h");
                }
                if(stage == 2){
                    SceneManager.LoadScene("stage2-h");
                }
                if(stage == 3){
                    SceneManager.LoadScene("stage3-h");
                }
            }
        }
    }

    // Update is called once per frame
    void Update(){
        if(stage == 1){
            stage1clear = true;
        }
        if(stage == 2){
            stage2clear = true;
        }
        if(stage == 3){
            stage3clear = true;
        }
    }
}
