/*
 * Spins the wheel in two phases and then reports the result. Rotate eases the wheel toward a point
 * 20 degrees ahead each frame, slowing down until the ball enters this trigger. FinalRotation then
 * eases toward a fixed 150-degree target for 3 seconds and passes the number given earlier to
 * SetResult on to CRShowResults. The static m_bkeepRotating flag, shared by all instances, keeps
 * the middle wheel turning at 30 degrees per second.
 */
using System.Collections;
using UnityEngine;

public class CRBaseRotation : MonoBehaviour
{
	public float speed;

	public float timeToStop;

	public bool bIsWheelStop;

	public CRShowResults results;

	private bool bHasBallCollider;

	private int wheelResult1;

	private CRGameLogic gameLogic;

	private GameObject m_gMiddlewheel;

	/// <summary>
	/// Set during the final rotation; within this class, only OnDestroy clears it.
	/// </summary>
	public static bool m_bkeepRotating;

	private bool finalRotationFlag;

	private GameObject m_gGameLogic;

	private void OnDestroy()
	{
		m_bkeepRotating = false;
	}

	public bool getFinalRotationFlag()
	{
		return finalRotationFlag;
	}

	public void setFinalRotationFlag(bool flag)
	{
		finalRotationFlag = flag;
	}

	private void Start()
	{
		m_gGameLogic = GameObject.FindGameObjectWithTag("GameController");
		gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<CRGameLogic>();
		m_gMiddlewheel = GameObject.Find("Object004");
		results = (CRShowResults)Object.FindObjectOfType(typeof(CRShowResults));
	}

	private void Update()
	{
		if (m_bkeepRotating)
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

	private IEnumerator Rotate()
	{
		float elapsedTime = 0f;
		while (!bHasBallCollider)
		{
			Quaternion rotationAxis = Quaternion.AngleAxis(20f, Vector3.up) * base.transform.rotation;
			// For example, a speed of 25 and a 0.02 second frame give a blend factor of 0.5, about
			// 10 degrees that frame. Speed then falls by 2 per second down to a floor of 4.
			base.transform.rotation = Quaternion.Slerp(base.transform.rotation, rotationAxis, speed * Time.deltaTime);
			elapsedTime += Time.deltaTime;
			speed -= Time.deltaTime * 2f;
			if (speed < 4f)
			{
				speed = 4f;
			}
			yield return null;
		}
		StartCoroutine(FinalRotation());
	}

	private IEnumerator FinalRotation()
	{
		float elapsedTime = 0f;
		Quaternion rotationAxis = Quaternion.AngleAxis(150f, Vector3.up) * base.transform.rotation;
		while (elapsedTime <= 3f)
		{
			base.transform.rotation = Quaternion.Slerp(base.transform.rotation, rotationAxis, 1.5f * Time.deltaTime);
			elapsedTime += Time.deltaTime;
			m_bkeepRotating = true;
			yield return null;
		}
		// Resets speed to 25 so the next Rotate starts from that value.
		speed = 25f;
		bIsWheelStop = true;
		results.ShowNumber(wheelResult1, "", 0);
		if (gameLogic.bIsSpAmRoulette)
		{
			gameLogic.CheckIfWheelHasStop();
		}
	}

	public void SetResult(int num)
	{
		wheelResult1 = num;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.transform.tag == "Player")
		{
			bHasBallCollider = true;
		}
	}
}
