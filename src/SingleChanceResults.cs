using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds result objects created at runtime so they can be removed together when a bet is cleared.
/// </summary>
public class SingleChanceResults : MonoBehaviour
{
    public Transform resultsAnim;      // Animation for the results.
    public Transform[] allNumbers;      // Array of all numbers on the wheel.
    private List<Transform> allResults; // Keeping track of the results.

    void Start()
    {
        allResults = new List<Transform>(); // Initialize the results list.
    }

    public void ClearBet()
    {
        // Destroy all result objects and clear the results list.
        for (int a = 0; a < allResults.Count; a++)
        {
            // Destroy is deferred to end of frame, so entries stay valid while the loop runs.
            Destroy(allResults[a].gameObject); 
        }
        allResults.Clear(); // Clear the list after destroying them.
    }
}
