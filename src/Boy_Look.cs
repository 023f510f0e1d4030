/*
 * Toggles a "look at my boy" view. The look function shows that view and a skip button, while the
 * GamePlay_Script on "Gameplay Script" hides gameplay buttons and turns off cameras. skip_button
 * reverses each of those steps.
 */
using UnityEngine;

public class Boy_Look : MonoBehaviour {
	public GameObject look_at_my_boy; 
	public GameObject skip;
	public GameObject move_up;
	public GameObject move_down;
	private bool look_up;
	private bool look_down;
	private bool button_pressed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	
	public void look_at_my_boy_function(){		
		look_at_my_boy.SetActive (true);
		// "Gameplay Script" is looked up by name on every call, so that object must exist with a
		// GamePlay_Script component or the call throws.
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().hide_all_game_play_buttons();
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().turn_off_all_cameras();
		skip.SetActive (true);
	}
	
	public void skip_button(){
		skip.SetActive(false);
		look_at_my_boy.SetActive (false);
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().show_all_game_play_buttons();
		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().turn_on_single_cameras();
	}
}
