/*
 * Casts a ray forward each frame up to eye_sight_factor and drives a guard's alert states from
 * what it hits, tinting a child renderer green, yellow or red. A first sighting of the K9_Dog
 * pauses the guard's spline movement for 3 seconds, then resumes it with counter set to 1. A
 * second sighting with no City hit in between starts the red sequence, which stops movement,
 * switches to the gun pose camera and fails the level.
 */
using UnityEngine;
using System.Collections;

public class Detection_Script : MonoBehaviour {

	private GameObject gun_pose_camera;
	public float eye_sight_factor;
	public float counter;
	public bool once_yellow;
	public bool once_red;
	public bool once_green;
	public bool call_once;
	public bool in_red;
	public GameObject parent_object;
	// Use this for initialization
	void Awake () {
		gun_pose_camera = gameObject.transform.GetChild(1).gameObject;
	}
	
	// Update is called once per frame
	void Update () {

		// While the red sequence runs, both alert flags are cleared every frame, so only
		// i_kill_you stays set on the animator.
		if(in_red)
		{
			parent_object.GetComponent<Animator>().SetBool("saw_something",false);
			parent_object.GetComponent<Animator>().SetBool("it_was_nothing",false);
		}

		Debug.DrawRay(transform.position,transform.forward * eye_sight_factor,Color.red);
		RaycastHit hit;
		if(Physics.Raycast(transform.position,transform.forward,out hit,eye_sight_factor))
		{
			// A City hit resets counter to 0 only while once_green is false, which is after a
			// yellow sequence has ended; the next dog sighting is then yellow again.
			if(hit.transform.root.tag == "City" && !once_green)
			{
				counter = 0f;
				gameObject.transform.GetChild(0).GetChild(0).renderer.material.color = Color.green;
				once_yellow = false;
				once_red = false;
			}else if(hit.transform.root.tag == "K9_Dog" && !once_yellow && !once_red)
			{
				once_green = true;
				// counter stays 0 until a yellow sequence completes, so it separates a first
				// sighting (yellow) from a repeat (red).
				if(counter == 0)
				{
					once_red = false;
				}
				else
				   once_red = true;

				if(once_red)
				{
					StartCoroutine(delayed_animation_and_game_over_red());
				}else
				if(!in_red)
				{
					StartCoroutine(delayed_animation_and_game_over_yellow());
				}
			}
		}
	}

	IEnumerator delayed_animation_and_game_over_yellow()
	{
		// Keeps the dog in sight from starting another yellow sequence while this one runs.
		once_yellow = true;
		gameObject.transform.GetChild(0).GetChild(0).renderer.material.color = Color.yellow;
		parent_object.GetComponent<Animator>().SetBool("saw_something",true);
		parent_object.GetComponent<Animator>().SetBool("it_was_nothing",false);
		parent_object.GetComponent<SWS.splineMove>().Pause();

		yield return new WaitForSeconds(3f);
		parent_object.GetComponent<SWS.splineMove>().Resume();
		parent_object.GetComponent<Animator>().SetBool("saw_something",false);
		
		parent_object.GetComponent<Animator>().SetBool("it_was_nothing",true);

		once_green = false;
		once_yellow = false;
		counter = 1;


	}

	/// <summary>
	/// in_red is never cleared, so the per-frame animator reset above stays on for the rest of the
	/// scene.
	/// </summary>
	IEnumerator delayed_animation_and_game_over_red()
	{
		in_red = true;
		gameObject.transform.GetChild(0).GetChild(0).renderer.material.color = Color.red;
		parent_object.GetComponent<Animator>().SetBool("saw_something",false);
		parent_object.GetComponent<Animator>().SetBool("it_was_nothing",false);
		parent_object.GetComponent<Animator>().SetBool("i_kill_you",true);
		parent_object.GetComponent<SWS.splineMove>().Stop();
		
		yield return new WaitForSeconds(1f);

		gameObject.transform.GetChild(0).GetChild(0).renderer.enabled = false;

		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().turn_off_all_cameras();
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().hide_all_game_play_buttons();
		gun_pose_camera.SetActive(true);
		
		yield return new WaitForSeconds(2f);
		// call_once keeps the fail dialog to a single call even if several red sequences reach
		// this point.
		if(!call_once)
		{
			call_once = true;
			GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().level_fail_dailoug();
		}

	}

}
