/*
 * Plays the AudioSource on any 2D collider that enters this trigger.
 */
using UnityEngine;

public class JQKCursorDetection : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col)
    {
        col.gameObject.GetComponent<AudioSource>().Play();
    }
}
