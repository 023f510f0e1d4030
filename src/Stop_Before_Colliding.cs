using UnityEngine;
using System.Collections;

public class Stop_Before_Colliding : MonoBehaviour {

	bool once_horn;
	int in_front;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	void OnTriggerEnter(Collider col)
	{
		// The root tag is compared, so child colliders count, and "Predestrians" must match the
		// scene tag exactly. The path pauses on entry, and OnTriggerExit resumes it 2 s after the
		// last object leaves.
		if(col.transform.root.tag == "Police_Car" || col.transform.root.tag == "Predestrians" || col.transform.root.tag == "K9_Dog")
		{
			in_front ++;
			gameObject.GetComponent<SWS.splineMove>().Pause();
		}
	}

	void OnTriggerStay(Collider col)
	{
		// Pedestrians are gated by once_horn to one coroutine per 2 s. The police car and the dog
		// start a new one every physics step they stay.
		if(col.transform.root.tag == "Police_Car" ||( col.transform.root.tag == "Predestrians" && ! once_horn) || col.transform.root.tag == "K9_Dog")
		{
			StartCoroutine(horn_sound(col.transform.root.tag));
		}
	}

	IEnumerator horn_sound(string tag_name)
	{
		once_horn = true;
		yield return new WaitForSeconds(2);
		print ("sound horn it");
		once_horn = false;
	}

	void OnTriggerExit(Collider col)
	{
		if(col.transform.root.tag == "Police_Car" || col.transform.root.tag == "Predestrians" || col.transform.root.tag == "K9_Dog")
		{
			in_front --;
			StartCoroutine(start_car_move_path());
		}
	}

	IEnumerator start_car_move_path()
	{
		yield return new WaitForSeconds(2);
		// Stays paused while anything is still, or again, in front.
		if(in_front == 0)
			gameObject.GetComponent<SWS.splineMove>().Resume();
	}
}
