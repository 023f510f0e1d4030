/*
 * Scripts the end of a car chase. When the enemy car reaches this trigger, it is swapped for a
 * crashed model and the police car's inputs are released with the handbrake down. Update turns
 * car_has_stoppped into a single coroutine that shows the culprit camera and runner for 4 s, then
 * the dog-out button. culp_camera_follow plays the dog leaving the car, moves the K9 to its spawn,
 * enables the dog controls and reactivates the runner.
 */
using UnityEngine;
using System.Collections;

public class Car_Stop_Start_Enemy_Running : MonoBehaviour {
	public GameObject enemy_car;
	public GameObject crashed_car;
	public GameObject main_camera;
	public GameObject person_runner;
	public GameObject culp_camera;
	public GameObject dog_out;
	public bool car_has_stoppped;
	public GameObject dog_joy;
	public GameObject dog_buttons;
	public GameObject car_controls;
	public GameObject police_car_original;
	public GameObject police_dog_1;
	private GameObject k9;
	private GameObject dogi_spawn;
	private GameObject dog_fail_spawn;
	// Use this for initialization
	void Start()
	{
		
		k9=GameObject.Find("Dog_K9").gameObject;
		dogi_spawn=GameObject.Find("Dog_Spawn").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if(car_has_stoppped){
			// Clearing the flag first means the coroutine starts once for each time the flag is
			// set.
			car_has_stoppped=false;
			StartCoroutine(car_has_stopped_delay());
		}
	}
	
	IEnumerator car_has_stopped_delay(){
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().hide_all_game_play_buttons();
		culp_camera.SetActive(true);
		person_runner.SetActive(true);
		// The runner is visible but its script stays off until delayed_dog_out re-enables it, so
		// it doesn't move during the camera shot.
		person_runner.GetComponent<Thief_Runner_Script>().enabled=false;
		yield return new WaitForSeconds(4f);
		dog_out.SetActive(true);
		culp_camera.SetActive(false);
	}
	
	void OnTriggerEnter(Collider col){
		if(col.transform.root.tag=="Enemy_Bad_Car"){			
			car_has_stoppped=true;
			enemy_car.SetActive(false);
			crashed_car.SetActive(true);
			GameObject.Find("MAIN").SendMessage("AcceleratorUp");
			GameObject.Find("MAIN").SendMessage("ReverseUp");
			GameObject.Find("MAIN").SendMessage("SteerLeftUp");
			GameObject.Find("MAIN").SendMessage("SteerRightUp");
			GameObject.Find("MAIN").SendMessage("HandBrakeDown");			
		}		
	}
	
	public void culp_camera_follow(){
		StartCoroutine(delayed_dog_out());
	}
	
	IEnumerator delayed_dog_out(){
		police_car_original.SetActive(false);
		police_dog_1.SetActive(true);
		police_dog_1.animation.Play("dog_out");
		// Waits the length of the "dog_out" clip, then swaps back to the original police car.
		yield return new WaitForSeconds(police_dog_1.animation["dog_out"].length);
		police_car_original.SetActive(true);
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().new_cameras_are_active();

		police_dog_1.SetActive(false);
		main_camera.SetActive(false);
		dog_out.SetActive(false);
		car_controls.SetActive(false);

		k9.transform.position=dogi_spawn.transform.position;
		k9.transform.eulerAngles=dogi_spawn.transform.eulerAngles;
		k9.transform.GetChild(0).GetComponent<Simple_Objective_LookAt>().enabled=true;
		k9.transform.GetChild(0).GetComponent<Simple_Objective_LookAt>().level_3_culp_change();
		dog_joy.SetActive(true);
		GameObject.Find("police_siren").GetComponent<AudioSource>().Stop();
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().start_barking();
		// Level3 with player_boosted equal to 1 sets the dog joystick speed to 3. Every other case
		// starts trigger_in_app instead.
		if(Application.loadedLevelName=="Level3" && PlayerPrefs.GetInt("player_boosted")==1){
			GameObject.Find("Joystick_Controller").transform.GetChild(0).GetChild(0).GetComponent<PlayerJoyStick>().playerSpeed=3f;
		}
		else{
			StartCoroutine(trigger_in_app());
		}

		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().start_barking();
		dog_buttons.SetActive(true);
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().the_dog_is_out_level3();
		person_runner.GetComponent<Thief_Runner_Script>().enabled=true;
		person_runner.GetComponent<Thief_Runner_Script>().level3_button_enabler();
	
	}
	
	IEnumerator trigger_in_app(){
		yield return new WaitForSeconds(10f);
		// The flag is checked again after 10 s, so a boost set during the wait suppresses the
		// prompt.
		if(PlayerPrefs.GetInt("player_boosted")!=1){
			GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().Show_inapp();
		}
	}
}
