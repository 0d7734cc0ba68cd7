/*
 * Each frame, writes the hpoint value of the enemy1hmode component on hpoint into H as a
 * percentage. Once that component's hclear is set, it shows max instead and calls Invoke to run
 * chien after machi seconds, which activates hclear.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hpoint : MonoBehaviour
{
    public int max = 100;
    public GameObject hpoint;
    public GameObject hclear;
    public Text H; 
    enemy1hmode script;
    public float machi;

    void Start()
    {
        script = hpoint.GetComponent<enemy1hmode>();
    }

    public void UpdateUI()
    {
        H.text = "H " + script.hpoint.ToString() + "％";
    }
    void chien()
    {
        hclear.gameObject.SetActive(true);

    }
    void Update()
    {

        if (script.hclear)
        {
            H.text = "H " + max.ToString() + "％";
            Invoke("chien", machi);
        }
        else
        {
            UpdateUI();
        }
    }
}
