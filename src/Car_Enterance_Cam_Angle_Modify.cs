/*
 * Handles the training-center entry objective. If the saved flag says it is already cleared, Start
 * places the car at the "1st fail" checkpoint, hides its eighth child, disables this trigger and
 * runs the camera and cone setup directly. Otherwise the first police car entry releases every
 * driving input, freezes the car and plays a 7.5 s camera sequence. After that sequence the
 * controls return and the flag is saved.
 */
using UnityEngine;
using System.Collections;

public class Car_Enterance_Cam_Angle_Modify : MonoBehaviour {
	private bool once;
	private GameObject police_car;
	private GameObject check_point_0;

	// Use this for initialization
	void Start () {
		police_car=GameObject.Find("Police Car");
		check_point_0=GameObject.Find("1st fail");
		// The comparison uses the exact string "true" that animating_camera_course writes, so the
		// two strings must match.
		if(PlayerPrefs.GetString("1st_objective_clear")=="true"){
			police_car.transform.position=check_point_0.transform.position;
			police_car.transform.eulerAngles=check_point_0.transform.eulerAngles;
			// GetChild(7) is the eighth child by index. Reordering the car's children changes
			// which object gets hidden.
			police_car.transform.GetChild(7).gameObject.SetActive(false);
			gameObject.GetComponent<BoxCollider>().enabled=false;
			GameObject.Find("Main Camera").SendMessage("training_center_enter");
			GameObject.Find("Checkpoint System").GetComponent<Checkpoint_System>().turn_cone_identifier();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col){
		if(col.transform.root.tag=="Police_Car" && !once){
			once=true;
			// The key-up messages ensure no held input stays active while the car is frozen.
			GameObject.Find("MAIN").SendMessage("AcceleratorUp");
			GameObject.Find("MAIN").SendMessage("ReverseUp");
			GameObject.Find("MAIN").SendMessage("HandBrakeUp");
			GameObject.Find("MAIN").SendMessage("SteerLeftUp");
			GameObject.Find("MAIN").SendMessage("SteerRightUp");
			GameObject.Find("Main Camera").SendMessage("training_center_enter");

			// once keeps a second entry from restarting the sequence while the coroutine runs.
			GameObject.Find("Police Car").rigidbody.isKinematic=true;
			GameObject.Find("Arrow").GetComponent<Simple_Objective_LookAt>().change_Objective_Run_Time(1);
			transform.GetChild(0).gameObject.SetActive(true);

			StartCoroutine(animating_camera_course(7.5f));

		}
	}

	IEnumerator animating_camera_course(float delay){
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().hide_all_game_play_buttons();
		police_car.transform.GetChild(7).gameObject.SetActive(false);

		yield return new WaitForSeconds(delay);
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().show_all_game_play_buttons();
		GameObject.Find("Checkpoint System").GetComponent<Checkpoint_System>().turn_cone_identifier();
		GameObject.Find("Police Car").rigidbody.isKinematic=false;
		// The flag is saved only after the full delay, so leaving mid-sequence replays the
		// sequence next time.
		PlayerPrefs.SetString("1st_objective_clear", "true");
		transform.GetChild(0).gameObject.SetActive(false);
	}


}
