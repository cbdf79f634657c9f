/*
 * While a "Ticket"-tagged collider overlaps this trigger, the ticket is moved to local position
 * (0,0,-80) with zero rotation. On exit it gets back the local pose that was saved when it
 * entered.
 */
using UnityEngine;

public class StartTriggering : MonoBehaviour {
    /// <summary>
    /// Only one pose is stored, from the most recent ticket to enter, and any ticket that exits
    /// receives it.
    /// </summary>
    private Vector3 initialPos;
    private Quaternion initialRot;

	// Use this for initialization
	void Start () {
		
	}


	// Update is called once per frame
	void Update () {
		
	}


    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Ticket")
        {
            initialPos = col.gameObject.transform.localPosition;
            initialRot = col.gameObject.transform.localRotation;
            
            Vector3 pos = new Vector3(0, 0, -80);
            Quaternion rot = Quaternion.Euler(0, 0, 0);
            print("I scored : " + col.gameObject.name);
            col.gameObject.transform.localPosition = pos;
            col.gameObject.transform.localRotation = rot;
        }
    }


    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Ticket")
        {
            print("Let it go : " + col.gameObject.name);
            col.gameObject.transform.localPosition = initialPos;
            col.gameObject.transform.localRotation = initialRot;
        }
    }
}
