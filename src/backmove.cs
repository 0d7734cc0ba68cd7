/*
 * Scrolls the background upward at 3 units per second, wrapping it from y 10.3 back to -15.91.
 */
using UnityEngine;
using UnityEngine.UI;
public class backmove : MonoBehaviour
{
    public Rigidbody2D rb;
    float speed = 3;
    void Start(){
    }
    void Update(){
        if(transform.position.y >= 10.3f){
            transform.position = new Vector3(0,-15.91f,0);
        }
        rb.velocity = Vector3.up * speed;
        }
}
