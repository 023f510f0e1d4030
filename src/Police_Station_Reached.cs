/*
 * Runs a passenger drop-off at a station trigger. The first entry by an object whose root is
 * tagged Police_Car sends HandBrakeDown to MAIN, hides the gameplay buttons, shows the getting-off
 * button and makes the bus kinematic 2 s later. A first press of that button switches cameras and,
 * 3 s later, lets Update swap inside passengers for outside ones one at a time until six are out,
 * when the button reappears. The second press runs door_close, which restores cameras, buttons,
 * the arrow target, HandBrakeUp and physics after 3 s, then deactivates this object.
 */
using UnityEngine;
using System.Collections;

public class Police_Station_Reached : MonoBehaviour {

	bool once;
	public GameObject getting_off_camaera;
	public GameObject getting_off_button;
	public GameObject bus_parker_object;
	public GameObject[] insider_person_man;
	public GameObject[] outside_person_man;
	bool start_stay;
	bool delay_spawned;
	bool now_once;
	int inside_man_count;
	GameObject police_bus_obj;
	int counter;//for button press used
	string my_message;

	void Start () 
	{
		police_bus_obj = GameObject.Find("Police Bus").gameObject;
		inside_man_count = 0;
		my_message = "Park the bus in the parking bay of the bus station";
	}
	
	void Update () 
	{
		// delayed_spawn_object clears delay_spawned before its 2 s wait, so Update starts only one
		// step at a time. Six steps take about 12 s and need at least six entries in both
		// passenger arrays.
		if(delay_spawned && inside_man_count !=6)
		{
			StartCoroutine(delayed_spawn_object());
		}
		if(! now_once && inside_man_count == 6)
		{
			now_once = true;
			getting_off_button.SetActive(true);
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.transform.root.tag == "Police_Car" && !once)
		{
			once = true;
			GameObject.Find("MAIN").SendMessage("HandBrakeDown");
			StartCoroutine(turn_on_hand_brake());
		}
	}

	public void button_pressed()
	{
		// Presses alternate: the first opens the door and starts unloading, and the second closes
		// it and resets counter to 0.
		counter ++;
		if(counter == 1)
		{
			StartCoroutine(open_door_bus());
		}
		if(counter == 2)
		{
			StartCoroutine(door_close());
			counter = 0;
		}
	}

	IEnumerator turn_on_hand_brake()
	{
		gameObject.renderer.enabled = false;
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().hide_all_game_play_buttons();
		getting_off_button.SetActive(true);
		yield return new WaitForSeconds(2);
		police_bus_obj.rigidbody.isKinematic = true;
	}

	IEnumerator open_door_bus()
	{
		getting_off_camaera.SetActive(true);
		getting_off_button.SetActive(false);
		GameObject.Find("police_light").GetComponent<Animator>().SetBool("button_pressed",true);
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().turn_off_all_cameras();
		yield return new WaitForSeconds(3f);
		delay_spawned = true;
	}

	IEnumerator door_close()
	{
		getting_off_button.SetActive(false);
		bus_parker_object.SetActive(true);
		GameObject.Find("police_light").GetComponent<Animator>().SetBool("passengers_on_bus",true);
		yield return new WaitForSeconds(3f);
		getting_off_camaera.SetActive(false);
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().turn_on_single_cameras();
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().show_all_game_play_buttons();
		GameObject.Find("Arrow").GetComponent<Simple_Objective_LookAt>().change_level_target_5_2();
		getting_off_button.SetActive(false);
		GameObject.Find("MAIN").SendMessage("HandBrakeUp");
		police_bus_obj.rigidbody.isKinematic = false;
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().newDailoug_appear(my_message);
		GameObject.Find("police_light").GetComponent<Animator>().SetBool("button_pressed",false);
		GameObject.Find("police_light").GetComponent<Animator>().SetBool("passengers_on_bus",false);
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().sound_siren();
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().sound_siren();
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().sound_siren();
		// This step comes last, because deactivating the object ends its Update and its
		// coroutines.
		gameObject.SetActive(false);
	}

	IEnumerator delayed_spawn_object()
	{
		delay_spawned = false;
		yield return new WaitForSeconds(2);
		insider_person_man[inside_man_count].SetActive(false);
		outside_person_man[inside_man_count].SetActive(true);
		inside_man_count ++;
		delay_spawned = true;
	}
}
