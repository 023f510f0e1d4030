/*
 * Acts as a one-shot checkpoint trigger. The first time the player car's collider enters, it
 * advances the saved checkpoint count, clears the first-objective flag, plays a sound, and
 * animates and then hides itself.
 */
using UnityEngine;
using System.Collections;

public class Checkpoint_Save : MonoBehaviour {
	
	bool once;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.transform.root.tag=="Police_Car" && !once)
		{
			once =true;

			// GetInt returns 0 for a missing key, so the first checkpoint stores 1, which
			// Checkpoint_System.Start later uses to choose a spawn point.
			PlayerPrefs.SetInt("check_point_system",PlayerPrefs.GetInt("check_point_system")+1);
			PlayerPrefs.SetString("1st_objective_clear","false");
			GameObject.Find("ding").GetComponent<AudioSource>().Play();
			StartCoroutine(up_up_away_coin());
		}
	}

	IEnumerator up_up_away_coin()
	{

		gameObject.transform.GetChild(0).GetComponent<Animator>().enabled = true;

		yield return new WaitForSeconds(1f);
		gameObject.SetActive(false);
		
	}

}
