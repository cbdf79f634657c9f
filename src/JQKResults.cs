/*
 * Holds result transforms in a list created in Start; ClearBet, valid only after Start, destroys
 * each one's GameObject and then empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class JQKResults : MonoBehaviour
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
        for (int a = 0; a < allResults.Count; a++)
        {
            Destroy(allResults[a].gameObject);
        }
        allResults.Clear();
    }
}
