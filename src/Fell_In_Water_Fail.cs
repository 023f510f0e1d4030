using UnityEngine;
using System.Collections;

/// <summary>
/// Fails the level when the car or a player/dog character enters the water.
/// </summary>
public class Fell_In_Water_Fail : MonoBehaviour {

	bool once;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col)
	{
		// once keeps a second collider or entry from starting the fail again.
		if(!once && (col.transform.root.tag=="Police_Car" || col.transform.root.tag=="dog_player" || col.transform.root.tag == "Player" || col.transform.root.tag == "K9_Dog"))
		{
			once = true;
			StartCoroutine(fail_call_delayed());
			
		}
	}


	IEnumerator fail_call_delayed()
	{
		// Slows time to 0.75 and stops the camera follow, and the one-second wait is scaled too.
		Time.timeScale = 0.75f;
		GameObject.Find ("Main Camera").SendMessage ("disableSmooth_follow");
		yield return new WaitForSeconds(1f);

		GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().level_fail_dailoug();
	}
}
