/*
 * A trigger on a wheel target that sets that wheel's result flag on the timer controller when the
 * stopped wheel brings the child named m_sResult into it.
 */
using UnityEngine;

public class TripleWheelTimerCursor : MonoBehaviour {

	public string m_sResult{ get; set; }
	private TripleWheelTimerLogic gameLogic;
	private Collider colEntered;
	void Start()
	{
		gameLogic = GameObject.FindGameObjectWithTag ("GameController").GetComponent<TripleWheelTimerLogic>();
	}

	void OnTriggerEnter(Collider col)
	{
		// Only the first collider inside is tracked, and others are ignored until it exits.
		if(colEntered == null)
		{
			colEntered = col;
			if(gameLogic.StopRotation && col.gameObject.name == m_sResult)
			{
				if (this.gameObject.name.Equals ("outertarget")) {
					gameLogic.ShowOuterwheelResult = true;
				} else if (this.gameObject.name.Equals ("inner1target")) {
					gameLogic.ShowInner1wheelResult = true;
				} else if (this.gameObject.name.Equals ("inner0target")) {
					gameLogic.ShowInner0wheelResult = true;
				}
			}
		}
	}

	void OnTriggerExit(Collider col)
	{
		if(colEntered == col)
		{
			colEntered = null;
		}
	}
}
