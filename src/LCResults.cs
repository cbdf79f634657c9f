/*
 * Keeps a list of spawned result transforms, created in Start; ClearBet destroys each one's
 * GameObject and then empties the list.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class LCResults : MonoBehaviour
{
    public Transform resultsAnim;

    public Transform[] allNumbers;
    private List<Transform> allResults;

    private void Start()
    {
        allResults = new List<Transform>();
    }

    public void ClearBet()
    {
        for (int i = 0; i < allResults.Count; i++)
        {
            Destroy(allResults[i].gameObject);
        }
        allResults.Clear();

    }
}
