using UnityEngine;
using System.Collections.Generic;

public class  RWResults : MonoBehaviour {

	//spawn location for new results
	public Transform resultsAnim;
	public Transform[] allNumbers;
	//stores all our results
	List<Transform> allResults;
		// Use this for initialization
	void Start () {
		allResults = new List<Transform>();
		
	}
	
	public void ClearBet(){
		// Destroy takes effect at the end of the frame, so the list is cleared rather than relied
		// on to shrink.
		for(int i=0;i<allResults.Count;i++){
			Destroy (allResults[i].gameObject);		
		}
		allResults.Clear();
	}
}
