/*
 * Counts criminals that reach this trigger. Each collider whose root is tagged Criminals raises
 * the counter, is told through its Now_Transport_Bus component that it has arrived, and is then
 * deactivated.
 */
using UnityEngine;

public class Criminal_Detector : MonoBehaviour {
	
	private int criminal_counter;

	public void set_criminal_counter(int counter)
	{
		criminal_counter = counter;
	}

	public int get_criminal_counter()
	{
		return criminal_counter;
	}
	
	// Use this for initialization
	void Start () {
		criminal_counter = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.transform.root.tag == "Criminals")
		{
			set_criminal_counter(get_criminal_counter()+1);
			col.transform.gameObject.GetComponent<Now_Transport_Bus>().boy_has_reached_position();
			col.transform.gameObject.SetActive(false);
		}
	}
}
