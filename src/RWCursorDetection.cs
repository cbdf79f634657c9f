using UnityEngine;

/// <summary>
/// Responsible for cursor detection on the table.
/// </summary>
public class RWCursorDetection : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D col)
    {
        // Every object this collider touches must carry an AudioSource, or the call throws.
        col.gameObject.GetComponent<AudioSource>().Play();
    }
}
