/*
 * Shows naki while a "nazotama" collider overlaps this trigger, and switches back to giveup when
 * it leaves.
 */
using UnityEngine;
using UnityEngine.UI;

public class giveupcontrol : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public Sprite naki;
    public Sprite giveup;

    void Start()
    {
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("nazotama"))
        {
            spriteRenderer.sprite = naki;
        }

    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("nazotama"))
        {
            spriteRenderer.sprite = giveup;
        }
    }
    void Update()
    {
    }
}
