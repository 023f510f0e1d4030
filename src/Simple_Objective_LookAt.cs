/*
 * Turns this transform toward a target every frame, as an objective arrow. Start picks the target
 * by scene name, and the public methods retarget it by finding scene objects by name. level_3 is
 * read only in Start, so level_3_culp_change changes the target only if it is called before Start.
 */
using UnityEngine;

public class Simple_Objective_LookAt : MonoBehaviour {

	public Transform target;
	bool level_3;

	void Start () 
	{
		if (Application.loadedLevelName == "Level1") 
		{
			target = GameObject.Find ("Car_Enterence_Course").transform;
		}
		if (Application.loadedLevelName == "Level3" && ! level_3) 
		{
			target = GameObject.Find ("Run Away Car").transform;
		}
		if (Application.loadedLevelName == "Level3" && level_3) 
		{
			target = GameObject.Find ("Runner_Boy").transform;
		}
	}
	
	void Update () 
	{
		// With no target the rotation is left unchanged.
		if(target != null)
		{
			transform.LookAt (target);
		}
	}

	public void change_Objective_Run_Time(int level_number_objective)
	{
		if(level_number_objective == 1)
		{
			target = GameObject.Find ("Trainig Course Ending").transform;
		}
	}

	public void level_3_culp_change()
	{
		level_3 = true;
	}

	public void change_level_target_5()
	{
		target = GameObject.Find ("Bus_parker_police_station").transform;
	}

	public void change_level_target_5_2()
	{
		target = GameObject.Find ("Bus_parker_object").transform;
	}
}
