/*
 * Ends a plane level based on the name of the trigger it touches. "Ocean Water" tells the camera
 * rig the plane is destroyed and shows the fail dialog after 0.75 s. "ParkingSpot" freezes the
 * plane, shows the completion animation at 1 s and the completion dialog at 4.5 s.
 */
using System.Collections;
using UnityEngine;

public class PlaneCollisionDetection : MonoBehaviour 
{
	public GameObject levelFailDialog;
	public GameObject levelCompleteDialog;
	public GameObject levelCompleteAnimation;
	public GameObject controls;
	
	private float collisionTimer;
	
	void Start() 
	{
	
	}
	
	void OnCollisionEnter(Collision collision) 
	{	
		
	}
	
	void OnCollisionStay(Collision collisionInfo) 
	{	
		// Adds up the seconds of continuous contact. OnCollisionExit resets the total to 0.
		collisionTimer += 1 * Time.deltaTime;

		if(collisionTimer == 5)
		{			
		}
	}	
	
	void OnCollisionExit(Collision collisionInfo) 
	{	
		collisionTimer = 0;
	}	
		
	void OnTriggerEnter(Collider other) 
	{
		// Matching uses the other object's exact name, not its tag.
		if(other.transform.name.Equals("Ocean Water"))
		{			
			GameObject.Find("Propellor Plane Camera Rig").SendMessage("PlaneDestroyed");
			StartCoroutine(ShowLevelFailDialog(0.75f));
		}
		
		if(other.transform.name.Equals("ParkingSpot"))
		{
			rigidbody.isKinematic = true;
			StartCoroutine(ShowLevelCompleteAnimation(1f));
			StartCoroutine(ShowLevelCompleteDialog(4.5f));
		}
	}
	
	IEnumerator ShowLevelCompleteAnimation(float delay)
	{
		yield return new WaitForSeconds(delay);
		levelCompleteAnimation.SetActive(true);
	}
	
	IEnumerator ShowLevelCompleteDialog(float delay)
	{
		yield return new WaitForSeconds(delay);
		levelCompleteDialog.SetActive(true);
	}
	
	IEnumerator ShowLevelFailDialog(float delay)
	{
		yield return new WaitForSeconds(delay);
		levelFailDialog.SetActive(true);
	}

}
