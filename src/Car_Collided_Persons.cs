/*
 * Makes a spline-walking pedestrian react to the police car. Entering its trigger zone raises the
 * spline speed to 5 and switches to running, and leaving drops it to 2 and walking. A physical hit
 * pauses the path, sets the killed state and shows the level-fail dialogue after 2 s.
 */
using UnityEngine;
using System.Collections;

public class Car_Collided_Persons : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision col){
		if(col.transform.root.tag=="Police_Car"){
			// Pausing the spline mover leaves the body where it was hit.
			gameObject.GetComponent<SWS.splineMove>().Pause();
			gameObject.GetComponent<Animator>().SetBool("killed", true);
			gameObject.GetComponent<Animator>().SetBool("run_now", false);
			gameObject.GetComponent<Animator>().SetBool("now_walk", false);
			StartCoroutine(call_level_fail());
		}
	}

	void OnTriggerEnter(Collider col){
		if(col.transform.root.tag=="Police_Car"){
			gameObject.GetComponent<SWS.splineMove>().set_current_speed(5);
			gameObject.GetComponent<Animator>().SetBool("run_now", true);
			gameObject.GetComponent<Animator>().SetBool("now_walk", false);
		}
	}

	void OnTriggerExit(Collider col){
		if(col.transform.root.tag=="Police_Car"){
			gameObject.GetComponent<SWS.splineMove>().set_current_speed(2);
			gameObject.GetComponent<Animator>().SetBool("run_now", false);
			gameObject.GetComponent<Animator>().SetBool("now_walk", true);
		}
	}

	/// <summary>
	/// The 2 s wait lets the killed animation play before the fail dialogue appears.
	/// </summary>
	IEnumerator call_level_fail(){
		yield return new WaitForSeconds(2f);
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().level_fail_dailoug();
	}

}
