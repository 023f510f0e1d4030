using UnityEngine;

/// <summary>
/// Spins a wheel around its local X axis each frame unless something in front has stopped it.
/// </summary>
public class Traffic_Car_Tire_Rotation : MonoBehaviour {

	float speed;

	bool stopRotation;

	// Use this for initialization
	void Start () {
		if (Application.loadedLevelName != "Level3") {
			speed = 400f;
		}
		else
		{
			// Level3 spins at 12000 degrees per second; other levels use 400.
			speed = 12000f;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(!stopRotation)
		this.gameObject.transform.Rotate(Time.deltaTime *speed,0,0);

	}


	public void Some_One_In_Front()
	{
		stopRotation = true;
	}
	
	public void Some_One_Left_Resume()
	{
		stopRotation = false;
	}


}
