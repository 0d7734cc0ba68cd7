/*
 * Sends a newly spawned laser in one fixed direction, chosen by the tagged enemy's laserrandom
 * value, and turns it for sideways shots.
 */
using UnityEngine;

public class laser2tamacontrol : MonoBehaviour
{
    Rigidbody2D rb2d;
    public GameObject boss1;
    public Transform bossichi;
    float speed = 20f;

    Enemy2control script;


    // Start is called before the first frame update
    void Start()
    {
        // If no object is tagged enemy, the GetComponent call below throws.
        boss1=GameObject.FindGameObjectWithTag("enemy");

        script=boss1.GetComponent<Enemy2control>();

        rb2d=GetComponent<Rigidbody2D>();

        // Values 1 to 4 give down, up, right or left at 20 units per second; other values leave
        // the laser still.
        switch(script.laserrandom)
        {
            case 1:

            rb2d.velocity=Vector3.down*speed;
            break;
            case 2:

            rb2d.velocity=Vector3.up*speed;
            break;
            case 3:
            // Turns horizontal shots to match their travel direction.
            transform.Rotate(new Vector3(0,0,90));
            rb2d.velocity=Vector3.right*speed;
            break;
            case 4:
            transform.Rotate(new Vector3(0,0,-90));
            rb2d.velocity=Vector3.left*speed;
            break;
        }

    
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
