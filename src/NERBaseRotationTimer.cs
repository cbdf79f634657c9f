/*
 * Spins the wheel base in two phases and then reports the result. In the first phase, Rotate eases
 * toward a point 20° ahead each frame at a speed that drops by 2 per second to a floor of 4, until
 * the ball touches this trigger. In the second phase, FinalRotation eases toward a fixed point
 * 150° on for 3 seconds. It also sets the static m_bkeepRotating flag, so Update keeps turning the
 * middle wheel. At the end it shows the number stored earlier by SetResult.
 */
using UnityEngine;
using System.Collections;

public class NERBaseRotationTimer : MonoBehaviour
{
	public float speed;
	public float timeToStop;
	public bool bIsWheelStop;
	public NERShowResultsTimer results;
	bool bHasBallCollider;

	int wheelResult1;

	NERGameLogicTimer gameLogic;
	GameObject m_gMiddlewheel;

	/// <summary>
	/// The flag is static, so every instance shares it, and it stays set until an instance is
	/// destroyed.
	/// </summary>
	public static bool m_bkeepRotating;
	void OnDestroy()
	{
		m_bkeepRotating = false;
	}


	bool finalRotationFlag = false;
	GameObject m_gGameLogic;
	public bool getFinalRotationFlag()
	{
		return finalRotationFlag;
	}

	public void setFinalRotationFlag(bool flag)
	{
		finalRotationFlag = flag;
	}



	void Start()
	{
		m_gGameLogic = GameObject.FindGameObjectWithTag("GameController");

		gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<NERGameLogicTimer>();
		m_gMiddlewheel = GameObject.Find("Object004");
		results = (NERShowResultsTimer)FindObjectOfType(typeof(NERShowResultsTimer));
	}

	void Update()
	{
		if(m_bkeepRotating)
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
		float elapsedTime = 0.0f;
		while (!bHasBallCollider) 
		{
			// The target is rebuilt from the current rotation each frame, so the base never
			// reaches it and the turn rate follows speed.
			Quaternion rotationAxis = Quaternion.AngleAxis(20, Vector3.up) * transform.rotation;
			transform.rotation = Quaternion.Slerp(transform.rotation , rotationAxis, speed * Time.deltaTime);
			elapsedTime += Time.deltaTime;
			speed -= Time.deltaTime * 2;
			// For example, speed 10 falls to 4 after 3 seconds at 2 per second and then stays at 4
			// until the ball arrives.
			if(speed < 4)
				speed = 4;
			yield return null;
		}
		StartCoroutine(FinalRotation());
		
	}

	IEnumerator FinalRotation()
	{
		float elapsedTime = 0.0f;
		// This target is fixed once, so the slerp slows the base as it nears the end.
		Quaternion rotationAxis = Quaternion.AngleAxis(150,Vector3.up) * transform.rotation;
		while(elapsedTime <= 3.0f)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation , rotationAxis,1.5f * Time.deltaTime);
			elapsedTime += Time.deltaTime;
			m_bkeepRotating = true;
			yield return null;
		}

		// Restores speed to 20 for the next spin's first phase.
		speed = 20;
		bIsWheelStop = true;
		// Shows whatever SetResult last stored, so SetResult has to be called before this phase
		// ends.
		results.ShowNumber(wheelResult1, "", 0 );

		
		if(gameLogic.bIsSpAmRoulette)
		{
			gameLogic.CheckIfWheelHasStop();
		}
	}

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
