/*
 * Ends the course the first time the police car leaves this trigger. It hides the gameplay
 * buttons, sends handbrake and steer-right messages to the MAIN object and shows this object's
 * first child. Four seconds later it opens the level-complete dialogue.
 */
using UnityEngine;
using System.Collections;

public class Traning_Course_Ending : MonoBehaviour {

	bool once_enter,once_exit;

	GameObject car_main;

	// Use this for initialization
	void Start () {
		// MAIN is looked up once here, so it must already exist in the scene at Start.
		car_main = GameObject.Find ("MAIN").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	

	void OnTriggerExit(Collider col)
	{
		if(col.transform.root.tag=="Police_Car")
		{
			if(!once_exit)
			{
				once_exit = true;

				GameObject.Find ("Gameplay Script").GetComponent<GamePlay_Script> ().hide_all_game_play_buttons ();

				car_main.SendMessage("HandBrakeDown");
				car_main.SendMessage("SteerRightDown");

				this.gameObject.transform.GetChild(0).gameObject.SetActive(true);

				StartCoroutine(initailze_level_complete(4.0f));

				
			}
		}
	}
	


	IEnumerator initailze_level_complete(float delay)
	{
		yield return new WaitForSeconds(delay);

		GameObject.Find ("Gameplay Script").GetComponent<GamePlay_Script> ().level_complete_dailoug ();


	}

}
