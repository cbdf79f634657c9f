/*
 * Plays the AudioSource of any 2D collider entering this trigger.
 */
using UnityEngine;

public class SingleChanceCursorDetection : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D col)
    {
        col.gameObject.GetComponent<AudioSource>().Play();
    }
}
