using UnityEngine;

/// <summary>
/// Turns this object toward the target every frame.
/// </summary>
public class Culp_Camera_Look_At : MonoBehaviour {

	public Transform looking_At;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		gameObject.transform.LookAt(looking_At);
	}
}
