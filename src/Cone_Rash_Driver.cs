/*
 * Counts one hit per cone. On its first collision with the player car, it increments the shared
 * counter on Checkpoint_System, plays a sound and disables its box collider. It then compares the
 * counter with the limit.
 */
using UnityEngine;
using System.Collections;

public class Cone_Rash_Driver : MonoBehaviour {
	
	
	bool once;
	bool once_sound;
	private Checkpoint_System check;
	
	// Use this for initialization
	void Start () {

		check = GameObject.Find("Checkpoint System").GetComponent<Checkpoint_System>();


	}
	
	// Update is called once per frame
	void Update () {
	
	}



	void OnCollisionEnter(Collision col)
	{
		if(col.transform.root.tag=="Police_Car" && !once)
		{
			once = true;

			check.cone_destoryed = check.cone_destoryed +1;


			if(!once_sound)
			{

				once_sound = true;
				GameObject.Find("flip_2").GetComponent<AudioSource>().Play();
				gameObject.GetComponent<BoxCollider>().enabled = false;
				StartCoroutine(destory_sound());
			}


			// One hit short of the limit, and only without the saved purchase, the game is nearly
			// frozen (timeScale 1e-07), the car is stopped and the offer panel opens. The equality
			// check below fails the level when the count reaches the limit exactly.
			if(check.cone_destoryed == (check.max_allowed_destroyed-1) && PlayerPrefs.GetInt("in_app_cone",0) !=1)
			{
				Time.timeScale = 1e-07f;
				GameObject.Find("Police Car").rigidbody.velocity = Vector3.zero;
				check.show_inapp_purchase();
			}


			if(check.cone_destoryed == check.max_allowed_destroyed)
			{
				GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().level_fail_dailoug();
			}
		}
	}
	
	
	IEnumerator destory_sound()
	{
		yield return new WaitForSeconds(2f);
		once_sound = false;
		
	}
	
}
