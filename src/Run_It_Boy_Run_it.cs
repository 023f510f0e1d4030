/*
 * On the first entry by an object whose root is tagged K9_Dog, hides the gameplay buttons and
 * cameras and plays a short scene: 3 s on camera_GO, then the door camera while the dog plays
 * attack_stance. After that the dog goes idle, this sphere collider is disabled, the parent's
 * Animator flag and spline mover start the run, and the run camera shows for 2 s. Gameplay cameras
 * and buttons then return.
 */
using UnityEngine;
using System.Collections;

public class Run_It_Boy_Run_it : MonoBehaviour {
	public GameObject camera_GO;
	public GameObject door_bark_camera;
	public GameObject dog;
	public GameObject run_camera;
	bool once;

	void Start () {
	
	}

	void Update () {
	
	}

	void OnTriggerEnter(Collider col)
	{
		// once keeps a second dog collider from replaying the scene before the trigger is disabled.
		if(col.transform.root.tag == "K9_Dog" && !once)
		{
			once = true;
			GameObject.Find ("Gameplay Script").GetComponent<GamePlay_Script> ().hide_all_game_play_buttons ();
			GameObject.Find ("Gameplay Script").GetComponent<GamePlay_Script> ().turn_off_all_cameras ();
			StartCoroutine (run_it_own ());
		}
	}

	IEnumerator run_it_own()
	{
		camera_GO.SetActive (true);
		yield return new WaitForSeconds(3);
		camera_GO.SetActive (false);
		door_bark_camera.SetActive (true);
		dog.animation.Play ("attack_stance");
		yield return new WaitForSeconds (dog.animation ["attack_stance"].length + 0.01f);
		dog.animation.Play ("idle");
		door_bark_camera.SetActive (false);
		gameObject.GetComponent<SphereCollider> ().enabled = false;
		run_camera.SetActive (true);
		gameObject.transform.parent.GetComponent<Animator> ().SetBool ("dog_saw_run_it", true);
		gameObject.transform.parent.GetComponent<SWS.splineMove> ().enabled = true;
		yield return new WaitForSeconds (2);
		run_camera.SetActive (false);
		// In Level7 with player_boosted set to 1 no prompt is scheduled. Elsewhere trigger_in_app
		// checks the flag again after 10 s, so a value set during the wait still suppresses the
		// prompt.
		if (Application.loadedLevelName == "Level7" && PlayerPrefs.GetInt ("player_boosted") == 1) {
				
		} else {
				StartCoroutine (trigger_in_app ());
		}
		GameObject.Find ("Gameplay Script").GetComponent<GamePlay_Script> ().turn_on_single_cameras ();
		GameObject.Find ("Gameplay Script").GetComponent<GamePlay_Script> ().show_all_game_play_buttons ();
	}

	IEnumerator trigger_in_app()
	{
		yield return new WaitForSeconds (10);
		if(PlayerPrefs.GetInt ("player_boosted") != 1)
		{
			GameObject.Find ("Gameplay Script").GetComponent<GamePlay_Script> ().Show_inapp ();
		}
	}
}
