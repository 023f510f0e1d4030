/*
 * On the first entry by an object whose root is tagged K9_Dog, sets the parent Animator's
 * walk_move flag, raises the parent spline mover's speed to 6 and disables this sphere collider.
 * Ten seconds later it shows the in-app prompt unless player_boosted is 1.
 */
using UnityEngine;
using System.Collections;

public class Run_Trigger : MonoBehaviour {

	bool once;

	void Start () {
		print ("player_boosted : " + PlayerPrefs.GetInt ("player_boosted"));
	}

	void Update () {
	
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.transform.root.tag == "K9_Dog" && !once)
		{
			once = true;
			gameObject.transform.GetComponentInParent<Animator>().SetBool("walk_move",true);
			gameObject.transform.GetComponentInParent<SWS.splineMove>().ChangeSpeed(6);
			gameObject.GetComponent<SphereCollider>().enabled = false;
			StartCoroutine(trigger_in_app());
		}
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
