/*
 * Fails the level through GamePlay_Script whenever a collider whose root is tagged City enters
 * this trigger.
 */
using UnityEngine;

public class ari_plane_fail : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnTriggerEnter (Collider col)
	{
		if(col.transform.root.tag=="City")
		{
			GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().level_fail_dailoug();
		}
	}
	
}
