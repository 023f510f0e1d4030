/*
 * Runs a bus pickup sequence. When the police car enters this trigger, the bus snaps to the
 * "bus_obj" marker, the handbrake is applied, the bus turns kinematic and a door button appears.
 * The first press opens the door and sends every child of "Caught in Level 4" to the bus. While
 * the car stays in the trigger, the button returns once Criminal_Detector reports nine prisoners.
 * The second press closes the door, releases the bus, points to the police station and deactivates
 * this object.
 */
using UnityEngine;
using System.Collections;

public class Bus_For_Criminals : MonoBehaviour {
	private GameObject police_bus_obj;
	private GameObject criminal_transport_obj;
	private GameObject crinimal_parent;
	private GameObject bus_parker_police_station_object;
	private bool start_stay;
	private bool once_stay;

	public GameObject door_open_button;
	private int total_number_of_prisioners;
	private int child_counter;
	private int counter;

	public GameObject camera1;
	public GameObject camera2;
	public GameObject camera3;

	private string my_message;
	// Use this for initialization
	void Start () {
		police_bus_obj=GameObject.Find("Police Bus").gameObject;
		criminal_transport_obj=GameObject.Find("Criminal_Transport").gameObject;
		crinimal_parent=GameObject.Find("Caught in Level 4").gameObject;
		// The child count is captured once here. Criminals parented later are not started by
		// open_door_bus.
		child_counter=crinimal_parent.transform.childCount;
		bus_parker_police_station_object=GameObject.Find("Bus_parker_police_station").gameObject;
		// The station parking target stays hidden until door_close re-activates it.
		bus_parker_police_station_object.SetActive(false);
		counter=0;
		my_message="Take the bus to the police station to drop the criminals off for booking";
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col){
		// The root tag is tested, so any collider in the car's hierarchy counts.
		if(col.transform.root.tag=="Police_Car"){
			police_bus_obj.transform.position=GameObject.Find("bus_obj").transform.position;
			police_bus_obj.transform.eulerAngles=GameObject.Find("bus_obj").transform.eulerAngles;
			GameObject.Find("MAIN").SendMessage("HandBrakeDown");
			
			// Kinematic mode keeps physics from moving the bus after the snap to the marker.
			police_bus_obj.rigidbody.isKinematic=true;
			StartCoroutine(turn_on_hand_brake());
		}
	}

	IEnumerator turn_on_hand_brake(){
		// Only this trigger's renderer is hidden and its collider stays on, so OnTriggerStay still
		// fires for the later prisoner check.
		gameObject.renderer.enabled=false;
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().hide_all_game_play_buttons();
		door_open_button.SetActive(true);
		yield return new WaitForSeconds(2f);
		GameObject.Find("Dog").animation.Play("bark");
	}

	/// <summary>
	/// Press 1 opens the door. Press 2 closes it and resets counter to 0, so presses alternate
	/// open, close, open.
	/// </summary>
	public void button_pressed(){
		counter++;
		if(counter==1){
			print("bus open");
			StartCoroutine(open_door_bus());
		}
		if(counter==2){
			print("bus close");
			StartCoroutine(door_close());
			counter=0;
		}
	}

	/// <summary>
	/// The bus and handbrake are released at once. After 3 s the cameras and buttons are restored,
	/// the arrow targets the station and the message appears. The final SetActive(false) stops this
	/// object's triggers and coroutines.
	/// </summary>
	IEnumerator door_close(){
		door_open_button.SetActive(false);
		police_bus_obj.rigidbody.isKinematic=false;
		GameObject.Find("MAIN").SendMessage("HandBrakeUp");
		GameObject.Find("police_light").GetComponent<Animator>().SetBool("passengers_on_bus", true);
		GameObject.Find("police_light").GetComponent<Animator>().SetBool("button_pressed", false);
		yield return new WaitForSeconds(3f);
		police_bus_obj.rigidbody.isKinematic=false;
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().turn_on_single_cameras();
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().show_all_game_play_buttons();
		bus_parker_police_station_object.SetActive(true);
		GameObject.Find("Arrow").GetComponent<Simple_Objective_LookAt>().change_level_target_5();

		camera3.SetActive (false);
		police_bus_obj.rigidbody.isKinematic=false;
		door_open_button.SetActive(false);
		police_bus_obj.rigidbody.isKinematic=false;
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().newDailoug_appear(my_message);

		GameObject.Find("police_light").GetComponent<Animator>().SetBool("button_pressed", false);
		GameObject.Find("police_light").GetComponent<Animator>().SetBool("passengers_on_bus", false);
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().sound_siren();
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().sound_siren();
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().sound_siren();
		GameObject.Find("MAIN").SendMessage("HandBrakeUp");
		gameObject.SetActive(false);


	}

	/// <summary>
	/// The door shot on camera3 lasts 3 s before the criminals start moving. start_stay is set
	/// last, so OnTriggerStay ignores the car until the criminals have been released.
	/// </summary>
	IEnumerator open_door_bus(){
		camera3.SetActive (true);
		door_open_button.SetActive(false);
		GameObject.Find("police_light").GetComponent<Animator>().SetBool("button_pressed", true);
		GameObject.Find("police_light").GetComponent<Animator>().SetBool("passengers_on_bus", false);
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().turn_off_all_cameras();
		yield return new WaitForSeconds(3f);
		camera3.SetActive (false);
		StartCoroutine(switch_camera());
		for(int i=0; i<child_counter; i++){
			crinimal_parent.transform.GetChild(i).gameObject.GetComponent<Now_Transport_Bus>().enabled=true;
			crinimal_parent.transform.GetChild(i).gameObject.GetComponent<Animator>().SetBool("bus_reached" , true);
		}
		start_stay=true;
	}

	/// <summary>
	/// camera1 runs for 12 s, then camera2, which stays active until OnTriggerStay swaps to
	/// camera3.
	/// </summary>
	IEnumerator switch_camera(){
		camera1.SetActive(true);
		yield return new WaitForSeconds(12f);
		camera1.SetActive(false);
		camera2.SetActive(true);
	}

	/// <summary>
	/// once_stay limits the prisoner check to one success. While fewer than nine have boarded, the
	/// check repeats on every physics step the car remains inside.
	/// </summary>
	void OnTriggerStay(Collider col){
		if(col.transform.root.tag=="Police_Car" && start_stay && !once_stay){
			total_number_of_prisioners=criminal_transport_obj.GetComponent<Criminal_Detector>().get_criminal_counter();
			// The count must be exactly nine. Any other value keeps the door button hidden.
			if(total_number_of_prisioners==9){
				door_open_button.SetActive(true);
				once_stay=true;
				police_bus_obj.rigidbody.isKinematic=false;
				GameObject.Find("MAIN").SendMessage("HandBrakeUp");
				camera2.SetActive(false);
				camera3.SetActive(true);
				
			}
		}
	}

}
