/*
 * Spins a wheel and brings a chosen number to a stop marker through three chained coroutines.
 * StartRotating starts a timed spin with decaying speed. A second phase keeps turning until the
 * target number sits in a fixed angle window, and a third eases it onto the marker. The game
 * manager is told when the bonus stops and when the wheel has stopped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RWSpin : MonoBehaviour {
	
	public float m_stopDuration;
	public float SpinningSpeed = 15.0f;
	
	//all the numbers (not colored ones)
	public Transform[]  childObjects;
	public Transform BasePosition;
	public Transform StopPosition;
	public Transform NumberPositions;
	public RWResults results;
	public int NumberToStop{ get; set; }
	Dictionary<string, Transform> allNumbers;
	RWGameManager gameLogic;
	
	void Awake () {
		
		// Keys are the children's object names, so NumberToStop.ToString() must match one, and a
		// duplicate name makes Add throw.
		allNumbers = new Dictionary<string,Transform>();
		
		for(int i=0; i<childObjects.Length; i++){
			allNumbers.Add(childObjects[i].gameObject.name,childObjects[i]);
		}
		
		gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<RWGameManager>();
	}
	
	public void StartRotating(){
		StartCoroutine (Rotate());
	}
	
	IEnumerator Rotate(){
		
		float speed = SpinningSpeed;
		float elapsedTime = 0.0f;
		
		while(elapsedTime <= m_stopDuration){
			
			// Each frame the target lies 20 degrees further about -Z, and speed * deltaTime sets
			// the share covered; speed 15 at 0.02 s covers 30%.
			Quaternion newRotation = Quaternion.AngleAxis(20, Vector3.back) * transform.rotation;
			transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, speed * Time.deltaTime);
			
			elapsedTime += Time.deltaTime;
			
			// Speed falls by 1 per second, but never below 5 in the RashiWheel scene or 2
			// elsewhere.
			if(Application.loadedLevelName.Equals("RashiWheel")){
				
				if(speed > 5f) 
					speed -= Time.deltaTime * 1.0f;
			}
			else{
				
				if(speed > 2f) 
					speed -= Time.deltaTime * 1.0f;
			}
			
			yield return new WaitForFixedUpdate();	
		}
		
		gameLogic.StopUpdatingBonus();
		StartCoroutine (CheckFinalRotation(speed));
	}
	
	IEnumerator CheckFinalRotation(float speed){
		
		Vector3 t_NumberWantedDir = (allNumbers[NumberToStop.ToString()].position - BasePosition.position).normalized;
		Vector3 t_StopPosition = (StopPosition.position - BasePosition.position).normalized;			
		Vector3 cross = Vector3.Cross(t_NumberWantedDir, t_StopPosition);
		float angle = Vector3.Angle(t_NumberWantedDir,t_StopPosition);
		
		do{
			
			t_NumberWantedDir = (allNumbers[NumberToStop.ToString()].position - BasePosition.position).normalized;	
			cross = Vector3.Cross(t_NumberWantedDir, t_StopPosition);
			
			angle = Vector3.Angle(t_NumberWantedDir, t_StopPosition);
			
			float cross_sign = (cross.y<0) ? -1 : 1;
			
			// A negative cross.y gives a negative angle, so the exit check cannot pass on that
			// side.
			if(cross_sign < 0) angle -= 360.0f;		
			
			Quaternion newRotation = Quaternion.AngleAxis(20, Vector3.back) * transform.rotation;
			transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, speed * Time.deltaTime);
			
			yield return null;
		
		}while((int)angle < 110.0f || (int)angle > 128.0f);
	
		// Because the angle is cast to int, the loop ends only for angles from 110 up to under
		// 129.
		StartCoroutine(ToBall(speed,angle));
	}
	
	IEnumerator ToBall(float rotateSpeed,float angle){
		
		Vector3 t_StopPosition = (StopPosition.position - BasePosition.position).normalized;
		Vector3 t_NumberWantedDir;
		
		do{
		
			Quaternion newRotation = Quaternion.AngleAxis(angle, Vector3.back) * transform.rotation;
			transform.rotation = Quaternion.Lerp(transform.rotation, newRotation, 1.5f * Time.deltaTime);
			
			yield return null;
			
			t_NumberWantedDir = (allNumbers[NumberToStop.ToString()].position - BasePosition.position).normalized;
			// Easing stops once the number is within 0.05 degrees of the marker.
			angle = Vector3.Angle(t_NumberWantedDir,t_StopPosition);	
		}while(angle > 0.05f);
		
		gameLogic.CheckIfWheelHasStop();
		
		yield return null;
		
	}
		
}
