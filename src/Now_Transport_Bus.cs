using UnityEngine;

/// <summary>
/// Prisoner walking to the bus: Bus_For_Criminals enables it when the door opens, and Criminal_Detector ends
/// the walk when the prisoner reaches the bus.
/// </summary>
public class Now_Transport_Bus : MonoBehaviour {

	public float speed = 2f;
	private GameObject criminal_transport_obj;
	private bool reached;

	// Use this for initialization
	void Start () {
		criminal_transport_obj=GameObject.Find("Criminal_Transport").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if(!reached){
			transform.position=Vector3.MoveTowards(transform.position, criminal_transport_obj.transform.position, speed*Time.deltaTime);
		}
	}

	public void boy_has_reached_position(){
		reached=true;
	}
}
