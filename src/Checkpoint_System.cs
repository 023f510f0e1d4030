/*
 * Tracks how many cones the player car has hit against an allowed limit, shows that count and a
 * warning on screen, and places the car at a saved checkpoint when the level starts.
 * Cone_Rash_Driver increments cone_destoryed and opens the purchase panel near the limit.
 * PurchaseSuccessful, show_video_ad and not_now raise the limit or close that panel, and each sets
 * Time.timeScale back to 1. Awake sets the limit from the saved purchase flag before Start resets
 * the count and respawns.
 */
using UnityEngine;

public class Checkpoint_System : MonoBehaviour ,TorlaRa.IinAppPurchaseEvents ,SelteMex.IuserInIcentivizedCallback{

	public int cone_destoryed;
	public int max_allowed_destroyed;
	public GameObject cone_identifier;
	public GameObject warning_cone;
	public GameObject trigger_inapp;

	void Awake()
	{
		print ("Awake was called");
		// A saved purchase gives a limit of 10 instead of 5.
		if(PlayerPrefs.GetInt("in_app_cone") == 1)
		{
			max_allowed_destroyed = 10;
		}else
			max_allowed_destroyed = 5;
	}
	// Use this for initialization
	void Start () {
		cone_destoryed = 0;


		//Checkpoint respawn
		if(PlayerPrefs.GetInt("check_point_system")>0)
		{
			respawn_from_check_point(PlayerPrefs.GetInt("check_point_system"));
		}



	}
	
	// Update is called once per frame
	void Update () {
		if(cone_identifier.activeSelf)
		{
			cone_identifier.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "Contact : "+cone_destoryed+" / "+max_allowed_destroyed;
			
			
			// With a limit of 5 the warning shows from 3 hits onward; with 10, from 8.
			if(cone_destoryed>=(max_allowed_destroyed-2))
			{
				warning_cone.SetActive(true);
			}else
			{
				warning_cone.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Only checkpoint values 1 and 2 move the car to a spawn point. Any other positive value just
	/// shows the counter and sends training_center_enter to the camera. Checkpoint 2 turns off
	/// child 3 as well as child 2 of this object.
	/// </summary>
	public void respawn_from_check_point(int check_point)
	{
		turn_cone_identifier();
		GameObject.Find("Main Camera").SendMessage("training_center_enter");

		if(check_point==1)
		{
			gameObject.transform.GetChild(2).gameObject.SetActive(false);
			
			GameObject.Find("Police Car").transform.position = GameObject.Find("check_point_1_spawn").transform.position;
			GameObject.Find("Police Car").transform.eulerAngles = GameObject.Find("check_point_1_spawn").transform.eulerAngles;
			
			
			// Child 7 of the car is switched off on both respawn paths.
			GameObject.Find("Police Car").transform.GetChild(7).gameObject.SetActive(false);
			
			
			GameObject.Find("Main Camera").SendMessage("training_center_enter");
			
		
			
			
			GameObject.Find("Checkpoint System").GetComponent<Checkpoint_System>().turn_cone_identifier();
			
		}

		if(check_point==2)
		{
			gameObject.transform.GetChild(2).gameObject.SetActive(false);
			gameObject.transform.GetChild(3).gameObject.SetActive(false);


			GameObject.Find("Police Car").transform.position = GameObject.Find("check_point_2_spawn").transform.position;
			GameObject.Find("Police Car").transform.eulerAngles = GameObject.Find("check_point_2_spawn").transform.eulerAngles;
			
			GameObject.Find("Police Car").transform.GetChild(7).gameObject.SetActive(false);
			
			
			GameObject.Find("Main Camera").SendMessage("training_center_enter");
			
										

			
			GameObject.Find("Checkpoint System").GetComponent<Checkpoint_System>().turn_cone_identifier();
		}

	}

	public void reset_cone_destory_counter()
	{
		cone_destoryed = 0;
	}

	public void turn_cone_identifier()
	{
		cone_identifier.SetActive(true);
		
	}



	public void show_inapp_purchase()
	{
		trigger_inapp.SetActive(true);
	}
	
	public void not_now()
	{
		trigger_inapp.SetActive(false);
		Time.timeScale = 1 ; 
	}
	
	public void PurchaseSuccessful(string Id)
	{
		SelteMex.MelrovikAds.logScreen("In App For Adding Cone Counter PurchaseSuccessful");
		// Adding 5 to the current limit, for example 5 to 10, gives the same value Awake sets from
		// the saved flag on the next load.
		max_allowed_destroyed = max_allowed_destroyed + 5;
		PlayerPrefs.SetInt("in_app_cone",1);
		
		not_now();
	}
	
	public void show_video_ad()
	{
		SelteMex.MelrovikAds.logScreen("User Selected video ad for cone addition ");
		SelteMex.MelrovikAds.showVideoAd(null);
		// Raising the limit by one moves Cone_Rash_Driver's fail check, which tests for equality
		// with the limit, one hit further away.
		max_allowed_destroyed = max_allowed_destroyed+1;
		GameObject.Find("Police Car").rigidbody.velocity = Vector3.zero;
		Time.timeScale = 1 ; 
		not_now();
	}
	
	
	public void incentivizeUsers (){
		
	}
	
	
	
	
	/// <summary>
	/// This object implements the purchase events interface and is passed as the listener for the
	/// purchase result.
	/// </summary>
	public void handlerIAPItem(string id){
		TorlaRa.AndroidInAppPurchases.PurchaseItem(id, this);		
	}

	/// <summary>
	/// Starts the purchase whose success handler raises the cone limit by 5 and saves the flag.
	/// </summary>
	public void add_cone_counter()
	{
		SelteMex.MelrovikAds.logScreen("Add Cones Counter button pressed");
		handlerIAPItem("police.story.line.rest.cone.counter");
	}



}
