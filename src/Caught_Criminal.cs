/*
 * Keeps a caught-criminal count through set and get. Update shows the level-complete dialogue in
 * the first frame the count equals total_criminals, and call_once limits that to one call.
 */
using UnityEngine;

public class Caught_Criminal : MonoBehaviour
{
	private int caught_criminals;
	public int total_criminals;
	private bool call_once;
	// Use this for initialization
	void Start () {
		caught_criminals = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(caught_criminals==total_criminals  && !call_once){
			call_once=true;
			GameObject.Find("Gameplay Script").GetComponent<GamePlay_Script>().level_complete_dailoug();
		}
	}
	
	public void set_caught_criminals(int caught){
		// This stores an absolute count, not an increment, so callers pass the new total.
		caught_criminals=caught;
	}
	
	public int get_caught_criminals(){
		return caught_criminals;
	}
}
