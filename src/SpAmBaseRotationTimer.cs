/*
 * Spins the wheel in two phases and reports the result when it stops. StartRotating clears the
 * flags and runs Rotate, which eases the wheel each frame until the ball-tagged object enters this
 * trigger. FinalRotation then eases toward a further 150 degree turn for 3 seconds. After that it
 * sets bIsWheelStop, shows the number stored by SetResult and, for the SpAm variant, tells the
 * game logic that the wheel has stopped. The static m_bkeepRotating is set during the final phase
 * and cleared on destroy, and it makes Update keep spinning the middle wheel.
 */
using UnityEngine;
using System.Collections;

// This script rotates the base wheel for the Roulette. It contains various speeds for different phases of wheel
public class SpAmBaseRotationTimer : MonoBehaviour {
	
	public float speed;
	public float timeToStop;
	public SpAmShowResultsTimer results;

	private bool bHasBallCollider;
	public bool bIsWheelStop = false;


	
	private int wheelResult1;
	private SpAmGameLogicTimer 			gameLogic;
	private GameObject m_gMiddlewheel;
	
	public static bool m_bkeepRotating;

	void OnDestroy()
	{
		m_bkeepRotating = false;
	}

	bool finalRotationFlag;
	
	public bool getFinalRotationFlag()
	{
		return finalRotationFlag;
	}
	
	public void setFinalRotationFlag(bool flag)
	{
		finalRotationFlag = flag;
	}
	
	GameObject	m_gGameLogic;
	void Start () 
	{
		m_gGameLogic 		= GameObject.FindGameObjectWithTag("GameController");
		gameLogic 			= GameObject.FindGameObjectWithTag("GameController").GetComponent<SpAmGameLogicTimer>();
		m_gMiddlewheel 		= GameObject.Find("Object004");
		results 			= FindObjectOfType(typeof(SpAmShowResultsTimer)) as SpAmShowResultsTimer;
	}
	
	void Update () 
	{
		if(m_bkeepRotating)
		{
			m_gGameLogic.GetComponent<AudioSource>().loop = false;
			m_gMiddlewheel.transform.Rotate(Vector3.forward * 30f * Time.deltaTime);
		}
	}

	public void StartRotating()
	{
		bIsWheelStop = false;
		bHasBallCollider = false;
		StartCoroutine(Rotate());
	}

	IEnumerator Rotate()
	{

		float elapsedTime = 0; 
		while(!bHasBallCollider)
		{
			Quaternion newRot = Quaternion.AngleAxis(20,Vector3.up) * transform.rotation; 
			transform.rotation = Quaternion.Slerp(transform.rotation ,newRot , speed * Time.deltaTime);
			elapsedTime += Time.deltaTime;
			// Speed drops by 2 per second and is floored at 4, so a speed of 10 reaches the floor
			// after 3 seconds.
			speed -= Time.deltaTime * 2;
			if(speed < 4)
				speed = 4;
			yield return null;
		}
		
		StartCoroutine(FinalRotation());
	}
	
	IEnumerator FinalRotation()
	{
		float elapsedTime = 0; 
		Quaternion rotationAxis = Quaternion.AngleAxis(150,Vector3.up) * transform.rotation; 
		while(elapsedTime <= 3)
		{

			transform.rotation = Quaternion.Slerp(transform.rotation , rotationAxis ,1.2f * Time.deltaTime);
			elapsedTime += Time.deltaTime;

			m_bkeepRotating = true;
			yield return null;
		}

		// Restores speed to 20 for the next spin, because Rotate decays it.
		speed = 20f;
		bIsWheelStop 	= true;
		results.ShowNumber(wheelResult1,"",0);
		if(gameLogic.bIsSpAmRoulette)
			gameLogic.CheckIfWheelHasStop();
	}
	/// <summary>
	/// Must be called before the final phase ends, or ShowNumber receives the previous value, or 0
	/// if none was set.
	/// </summary>
	public void SetResult(int num)
	{
		wheelResult1 = num;
	}
	
	void OnTriggerEnter(Collider other)
	{
		
		if(other.transform.tag == "Player")
		{
			bHasBallCollider = true;
		}
	}
	
	
	
}
