/*
 * Logs every 2D collision on this object and destroys the other object when it is tagged Chip;
 * Start caches the Text on this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalculateBets : MonoBehaviour
{

    Text myText;

    // Start is called before the first frame update
    void Start()
    {
        myText = GetComponent<Text>();
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        Debug.Log("Inside collisionfunction"); 
        if (coll.gameObject.tag == "Chip")
        {
            Debug.Log("Collision enter");
            Destroy(coll.gameObject);
        }
    }
}
