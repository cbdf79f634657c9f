/*
 * Named counter shown on this object's TextMesh as "Name: score" and reset to zero on Start.
 */
using UnityEngine;

public class Score : MonoBehaviour {
	public string Name;
	public int UpperLimit;

	private string displayText;
	private TextMesh testMesh;
	private int score;

	// Use this for initialization
	void Start () {
		reset ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void reset() {
		score = 0;
		display ();
	}

	public void increment() {
		score++;
		display ();
	}

	void display() {
		displayText = Name + ": " + score;
		testMesh = GetComponent<TextMesh>();
		testMesh.text = displayText;
	}

	public bool isMaxed() {
		// Example: with UpperLimit 3, this is true after the third increment; a limit of 0 or less
		// is true from the start.
		return score >= UpperLimit;
	}

	public int getValue() {
		return score;
	}
}
