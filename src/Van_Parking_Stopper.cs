/*
 * A trigger that ends the driving phase when the police car enters it, then releases the dog when
 * let_dog_out_buttton is called. On entry it releases every driving input on MAIN, swaps the car
 * controls for the dog-out button and freezes the car after two seconds. From then on Update sends
 * HandBrakeDown every frame. The release coroutine plays the door and dog cutscene, moves the dog
 * to the dog_out marker and hands control and cameras back to GamePlay_Script.
 */
using UnityEngine;
using System.Collections;

public class Van_Parking_Stopper : MonoBehaviour {
	
	public GameObject dog_joystick;	
	public GameObject dog_button_1;
	public GameObject dog_button_2;
	public GameObject main_dog_object;
	public GameObject main_camera;
	public GameObject animtion_door;
	public GameObject camera_van_upper;
	public GameObject animtion_dog_out;
	public GameObject dog_out_button;
	public GameObject car_controls;
	
	/// <summary>
	/// Pose marker for the released dog; if no object named dog_out exists, the .gameObject call in
	/// Awake throws.
	/// </summary>
	GameObject dog_out;
	GameObject car;
		
	/// <summary>
	/// Set on the first police-car entry and never cleared here, so the trigger fires once and the
	/// handbrake stays held.
	/// </summary>
	bool once;
	
	
	void Awake ()
	{
		dog_out=GameObject.Find ("dog_out").gameObject;

	}

	void Start ()
	{

	}
	
	void Update ()
	{
		if (once) {
						GameObject.Find ("MAIN").SendMessage ("HandBrakeDown");
				}
	}

	void OnTriggerEnter (Collider col)
	{
		// The root tag is checked so that a hit on any child collider of the car counts.
		if ((col.transform.root.tag == "Police_Car") && (!once)) {
			once = true;
			car = col.transform.root.gameObject;

			// Releases pedals and steering so that inputs held at the moment of entry stop acting
			// once the controls are hidden.
			GameObject.Find ("MAIN").SendMessage ("AcceleratorUp");
			GameObject.Find ("MAIN").SendMessage ("ReverseUp");

			GameObject.Find ("MAIN").SendMessage ("SteerLeftUp");
			GameObject.Find ("MAIN").SendMessage ("SteerRightUp");

			dog_out_button.SetActive (true);
			car_controls.SetActive (false);

			GameObject.Find ("Gameplay Script").GetComponent<GamePlay_Script> ().hide_all_game_play_buttons ();
			StartCoroutine (delayed_dog_out_stop ());
		
		
		}
	}

	IEnumerator delayed_dog_out_stop()
	{
		// The trigger's mesh hides at once, but the car keeps moving under physics for 2 s before
		// it becomes kinematic.
		renderer.enabled = false;
		yield return new WaitForSeconds(2f);
		// car is set in OnTriggerEnter before this coroutine starts, so it is assigned here.
		car.rigidbody.isKinematic = true;
	}

	public void let_dog_out_buttton()
	{
		StartCoroutine (delayed_dog_out ());
	}

	IEnumerator delayed_dog_out()
	{
	
		GameObject.Find ("police_siren").GetComponent<AudioSource> ().Stop ();
			GameObject.Find ("Gameplay Script").GetComponent<GamePlay_Script> ().turn_off_all_cameras ();
			animtion_door.GetComponent<Animator> ().enabled=true;
			camera_van_upper.SetActive (true);
			animtion_dog_out.SetActive (true);
			// Waits the length of the legacy Animation clip dog_out, so the dog is placed only
			// after it ends.
			yield return new WaitForSeconds (animtion_dog_out.animation ["dog_out"].length);
			animtion_door.GetComponent<Animator> ().SetBool ("dog_left", true);
			animtion_dog_out.SetActive (false);
			camera_van_upper.SetActive (false);		
			GameObject.Find ("Gameplay Script").GetComponent<GamePlay_Script> ().new_cameras_are_active ();
			main_dog_object.transform.position = dog_out.transform.position;
			main_dog_object.transform.eulerAngles = dog_out.transform.eulerAngles;
			dog_joystick.SetActive (true);
			dog_button_1.SetActive (true);
			dog_button_2.SetActive (true);

			// Boosted players in Level4 get a dog speed of 3; everyone else is offered the boost 10 s later.
			if (Application.loadedLevelName == "Level4" && PlayerPrefs.GetInt ("player_boosted") == 1) {

				// The speed sits on the first grandchild of Joystick_Controller; changing that
				// hierarchy breaks this lookup.
				GameObject.Find ("Joystick_Controller").transform.GetChild (0).GetChild (0).GetComponent<PlayerJoyStick> ().playerSpeed = 3;
			}
			else {
				StartCoroutine (trigger_in_app ());
			}

			GameObject.Find ("Gameplay Script").GetComponent<GamePlay_Script> ().start_barking ();
			GameObject.Find ("Gameplay Script").GetComponent<GamePlay_Script> ().turn_on_single_cameras ();
			GameObject.Find ("Gameplay Script").GetComponent<GamePlay_Script> ().buttons_again_for_dog ();
			main_camera.SetActive (true);
			// SendMessage with its default options logs an error if nothing on Main Camera handles
			// level3_dog_change.
			GameObject.Find ("Main Camera").SendMessage ("level3_dog_change");
			dog_out_button.SetActive (false);

	}
	
	IEnumerator trigger_in_app()
	{	
		yield return new WaitForSeconds(10f);
		// Checked again after the delay, so a boost gained during those 10 s skips the offer.
		if (PlayerPrefs.GetInt ("player_boosted") != 1) {
			GameObject.Find ("Gameplay Script").GetComponent<GamePlay_Script> ().Show_inapp ();
				
		}
	}

}
