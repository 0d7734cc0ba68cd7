using UnityEngine;
using UnityEngine.SceneManagement;
public class bakuhatucontrol : MonoBehaviour
{
    // Start is called before the first frame update
    void Start(){
        gameObject.GetComponent<AudioSource>().Play();
        // The explosion removes itself after 0.6 seconds, so its sound has only that long to play.
        Destroy(gameObject,0.6f);
    }
    void Update(){
    }
}
