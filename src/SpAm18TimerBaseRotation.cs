/*
 * Spins the wheel. StartRotating starts Rotate, which eases the wheel 20 degrees ahead each frame
 * at a falling speed until the ball's trigger is hit. FinalRotation then eases toward 150 degrees
 * past its starting angle for 5 seconds. During that time it sets the static m_bkeepRotating flag,
 * so Update also turns the middle wheel object. It then shows the number given to SetResult and,
 * on the timer table, tells the game logic that the wheel has stopped.
 */
using UnityEngine;
using System.Collections;

public class SpAm18TimerBaseRotation : MonoBehaviour 
{
	public float speed;
	public float timeToStop;
	public bool bIsWheelStop;
	/// <summary>
	/// Static, so the flag is shared by every instance. OnDestroy clears it; nothing else here
	/// does.
	/// </summary>
	public static bool m_bkeepRotating;
	public SpAm18TimerShowResults results;
	bool bHasBallCollider;
	private int wheelResult1;
	SpAm18TimerGameLogic gameLogic;
	GameObject m_gMiddlewheel;

	private bool finalRotationFlag;

	private GameObject m_gGameLogic;

	void OnDestroy()
	{
		m_bkeepRotating = false;
	}

	public bool getFinalRotationFlag() { return finalRotationFlag; }
	public void setFinalRotationFlag(bool flag) { finalRotationFlag = flag; }

	void Start()
	{
		m_gGameLogic = GameObject.FindGameObjectWithTag("GameController");
		gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<SpAm18TimerGameLogic>();
        m_gMiddlewheel = GameObject.Find("Object004");
        results =(SpAm18TimerShowResults)FindObjectOfType(typeof(SpAm18TimerShowResults));
	}
	void Update()
	{
		if (m_bkeepRotating)
		{
            m_gGameLogic.GetComponent<AudioSource>().loop = false;
            m_gMiddlewheel.transform.Rotate(Vector3.forward * 30 * Time.deltaTime);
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
        while (!bHasBallCollider)
		{
			Quaternion quatVal = Quaternion.AngleAxis(20.0f, Vector3.up) * transform.rotation;
			transform.rotation = Quaternion.Slerp(transform.rotation, quatVal, speed * Time.deltaTime);
			elapsedTime += Time.deltaTime;
			// Speed drops by 2 per second with a floor of 4. From 25, the value set after a spin,
			// the floor is reached after 10.5 seconds.
			speed -= Time.deltaTime * 2.0f;
			if (speed < 4.0f)
				speed = 4.0f;
			yield return null;
		}
		StartCoroutine(FinalRotation());
	}
	IEnumerator FinalRotation()
    {
		float elapsedTime = 0;
		// The target is fixed when this starts. Each frame moves 1.5 * deltaTime of the remaining
		// way toward it, so the wheel slows as it nears the target.
		Quaternion rotationAxis = Quaternion.AngleAxis(150.0f, Vector3.up) * transform.rotation;
		while (elapsedTime <= 5)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, rotationAxis, 1.5f * Time.deltaTime);
			elapsedTime += Time.deltaTime;
			m_bkeepRotating = true;
			yield return null;
		}
		speed = 25.0f;
		bIsWheelStop = true;
		//Show results
		results.ShowNumber(wheelResult1, "", 0);
		

		if (gameLogic.bIsSpAm18TimerRoulette)
			gameLogic.CheckIfWheelHasStop();
    }
    public void SetResult(int num)
    {
        wheelResult1 = num;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.transform.tag == "Player")
		{
			// Ends the loop in Rotate on its next frame, which then hands over to FinalRotation.
			bHasBallCollider = true;
		}
	}
}
