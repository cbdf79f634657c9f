/*
 * Plays the AudioSource of any object whose 2D collider enters this trigger; that object must
 * carry an AudioSource.
 */
using UnityEngine;

public class LCCursorDetection : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col)
    {
        col.gameObject.GetComponent<AudioSource>().Play();
    }
}
