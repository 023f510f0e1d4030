using UnityEngine;
using System.Collections;
using SWS;
using UnityEngine.UI;
using TorlaRa;



//This script disables the interactions of the user (excluding ads).To avoid a black screen some waiting may be involved
public class GamePlay_Script : MonoBehaviour, IinAppPurchaseEvents {

	public GameObject objective_dailoug, gp_1, gp_2, gp_3, gp_4, gp_5, gp_6, gp_7, gp_8, gp_9,jump_mouse,jump_touch,attack_mouse,attack_touch,new_camera1,new_camera2,new_camera3 ;
	public GameObject main_camera, second_camera, third_camera, loading_screen, pause_dailoug, level_fail, level_complete;
	private GameObject GP_sound,dog_sound,joyStick_controller;
	private float buttons_delay;
	public bool level_complete_or_fail_event;
	public bool displayAdsOnce;
	private int breakCounter;
	public Sprite HB_down,HB_up,siren_on,siren_off;
	private int siren_counter, change_car_counter;
	public GameObject police_vehicle_lights;

	//Imp variables for different levels mostly for handling special cut scenes
	private GameObject level_2_cut_scene,fp_camera_cut_scene,sec_camera_cut_scene,cctv_cam,level_3_camera_1,level_3_camera_2,level_3_camera_3,level_3_camera_4,level_4_camera_1,level_4_camera_2,Camera_CCTV,level_7_cut_scene,level_6_cut_scene_camera;

	void Awake () {
		PlayerPrefs.SetInt ("ChartBoastPart", 1);
		//Global Initializers 
		siren_counter=0;
		//for all levels
		dog_sound = GameObject.Find ("Dog_woof").gameObject;

		//Specific Initializers
		if (Application.loadedLevelName == "Level7") {
			// GameObject.Find skips inactive objects, so the cut-scene roots looked up in Awake
			// must be active when the scene loads.
			level_7_cut_scene=GameObject.Find("Cut_scene_level_7").gameObject;
		}

		if (Application.loadedLevelName == "Level2")
			joyStick_controller= GameObject.Find("Joystick_Controller").gameObject;
		//logs the screen to activity analysis tool
		SelteMex.MelrovikAds.logScreen ("User started playing : " + Application.loadedLevelName);
		//When level is started banner should be destroyed
		SelteMex.MelrovikAds.destroyBanners ();
		// Fail, complete and pause leave timeScale near zero, and next_button_pressed loads the
		// next scene without restoring it. timeScale carries across scene loads, so it must be
		// reset here or the new level would start frozen.
		Time.timeScale = 1f;
		//Fetch game play sound
		GP_sound = GameObject.Find ("GP").gameObject;

		//Fetching Cut scene related objs for all levels
		if (Application.loadedLevelName == "Level2") {
			level_2_cut_scene = GameObject.Find ("Level_2_Cut_Scene").gameObject;
		}

		if (Application.loadedLevelName == "Level6") {
			spline_parent = GameObject.Find("Prisoners").gameObject;
			level_6_cut_scene_camera=GameObject.Find("level_6_cut_scene_camera").gameObject;
		}
			
		StartCoroutine (loadingScreen ());//All game play related stuff starts when loading screen finishes
	}

	void Start(){
		change_car_counter = 0;
		SelteMex.MelrovikAds.destroyBanners ();
	}

	public void skip_button(){
		gp_7.SetActive (false);
		// Every cut-scene WaitForSeconds runs three times faster from here. For example, the 8 s
		// Level6 wait passes in about 2.7 s. Each cut-scene coroutine sets timeScale back to 1
		// before showing the objective.
		Time.timeScale = 3f;
	}

	// Update is called once per frame
	void Update () {//For pc testing

		// Only while the play buttons show: loading, cut scenes, dialogs and a finished level hide
		// them, and resuming would bring them back and unfreeze the game there.
		if (Input.GetKeyDown (KeyCode.Escape) && gp_1.activeSelf) {//Escape Key
			pause_game_play();//Pauses as soon as ScapeBtn is pressed
		}
	}

	//Changing the selected cars right now(some overrides there)
	public void changeSelectedCar(){
		change_car_counter++;
		// Both branches send the same pair of messages, so every call sends them once. The counter
		// only cycles through 1, 2 and back to 0.
		if (change_car_counter == 1) {
						GameObject.Find ("MAIN").SendMessage ("changeCar");//So the lights may affect
						GameObject.Find ("Main Camera").SendMessage ("changeCars");//Changes car
				} if (change_car_counter == 2) {
			GameObject.Find ("MAIN").SendMessage ("changeCar");//So the lights may affect
			GameObject.Find ("Main Camera").SendMessage ("changeCars");//Changes car
			change_car_counter = 0;
		}
	}

	//Helper Functions
	 // turn off cameras
	public void turn_off_all_cameras(){
		main_camera.SetActive(false);
		second_camera.SetActive (false);
		third_camera.SetActive (false);
	}

	 // turn on default camera
	public void turn_on_single_cameras(){
		main_camera.SetActive (true);
		second_camera.SetActive (false);
		third_camera.SetActive (false);
	}

	public void hide_all_game_play_buttons(){
		//Shut off specific buttons for levels to ensure there is no button interactions occuring
		if (Application.loadedLevelName == "Level1") {
			gp_1.SetActive (false);
			gp_2.SetActive (false);
			gp_3.SetActive (false);
			gp_8.SetActive (false);
		}
		
		if (Application.loadedLevelName == "Level2") {
			gp_1.SetActive (false);
			gp_2.SetActive (false);
			gp_3.SetActive (false);
			gp_4.SetActive (false);
			gp_5.SetActive (false);
			gp_6.SetActive (false);
			gp_9.SetActive (false);
		}
		
		if (Application.loadedLevelName == "Level3") {
			gp_1.SetActive (false);
			gp_2.SetActive (false);
			gp_3.SetActive (false);
			gp_4.SetActive (false);
			gp_8.SetActive (false);
		}
		
		if (Application.loadedLevelName == "Level4") {
			gp_1.SetActive (false);
			gp_2.SetActive (false);
			gp_3.SetActive (false);
			gp_8.SetActive (false);
		}
		
		if (Application.loadedLevelName == "Level5") {
			gp_1.SetActive (false);
			gp_2.SetActive (false);
			gp_3.SetActive (false);
			gp_8.SetActive (false);
		}
		
		if (Application.loadedLevelName == "Level6") {
			gp_1.SetActive (false);
			gp_2.SetActive (false);
		}
		
		if (Application.loadedLevelName == "Level7") {
			gp_1.SetActive (false);
			gp_2.SetActive (false);
			gp_3.SetActive (false);
			gp_4.SetActive (false);
			gp_5.SetActive (false);
			gp_6.SetActive (false);
		}
	}

	public void show_all_game_play_buttons(){
		//Turn on specific buttons for levels
		if (Application.loadedLevelName == "Level1") {
			gp_1.SetActive (true);
			gp_2.SetActive (true);
			gp_3.SetActive (true);
			gp_8.SetActive (true);
		}
		
		if (Application.loadedLevelName == "Level2") {
			gp_1.SetActive (true);
			gp_2.SetActive (true);
			gp_3.SetActive (true);
			gp_4.SetActive (true);
			gp_5.SetActive (true);
			gp_6.SetActive (true);
		}
		
		if (Application.loadedLevelName == "Level3") {
			gp_1.SetActive (true);
			gp_2.SetActive (true);
			gp_3.SetActive (true);
			gp_4.SetActive (true);
			gp_8.SetActive (true);
		}
		
		if (Application.loadedLevelName == "Level4") {
			gp_1.SetActive (true);
			gp_2.SetActive (true);
			gp_3.SetActive (true);
			gp_8.SetActive (true);
		}
		
		if (Application.loadedLevelName == "Level5") {
			gp_1.SetActive (true);
			gp_2.SetActive (true);
			gp_3.SetActive (true);
			gp_8.SetActive (true);
		}
		
		if (Application.loadedLevelName == "Level6") {
			gp_1.SetActive (true);
			gp_2.SetActive (true);
		}
		
		if (Application.loadedLevelName == "Level7") {
			gp_1.SetActive (true);
			gp_2.SetActive (true);
			gp_3.SetActive (true);
			gp_4.SetActive (true);
			gp_5.SetActive (true);
			gp_6.SetActive (true);
		}

		// Reapplies a bought boost each time the buttons come back. The joystick prefab is rebuilt
		// on every scene load, so its playerSpeed would otherwise be back at its default.
		if (Application.loadedLevelName == "Level2" && PlayerPrefs.GetInt("player_boosted") == 1) {
			GameObject.Find("Joystick_Controller").transform.GetChild(0).GetChild(0).GetComponent<PlayerJoyStick>().playerSpeed=3f;
		}

		if(Application.loadedLevelName == "Level7" && PlayerPrefs.GetInt("player_boosted") == 1) {
			GameObject.Find("Joystick_Controller").transform.GetChild(0).GetChild(0).GetComponent<PlayerJoyStick>().playerSpeed=3f;
		}
	}

	//IAP

	public void boost_dog_player(){
		GameObject.Find("Joystick_Controller").transform.GetChild(0).GetChild(0).GetComponent<PlayerJoyStick>().playerSpeed=3f;
	}
	
	public void new_cameras_are_active(){
		// Only the references are swapped. The old cameras keep their current state, and later
		// camera calls affect only the new set.
		main_camera = new_camera1;
		second_camera = new_camera2;
		third_camera = new_camera3;
	}
	
	public void buttons_again_for_dog(){
		gp_1.SetActive (true);
		gp_2.SetActive (true);
	}

	//Controls Loading Screen binary switch?
	IEnumerator loadingScreen(){
		hide_all_game_play_buttons ();//So the user can't intervene with planning while loading screen is active
		loading_screen.SetActive (true);
		// The buttons were hidden first, so nothing can be pressed during these 2.5 s. Level1 and
		// Level5 have no cut scene and go straight to the objective.
		yield return new WaitForSeconds (2.5f);
		loading_screen.SetActive (false);

		//Begin Level!!
		if (Application.loadedLevelName == "Level2") {//Play cut scene for it
			play_cut_scene_level_2();
		} else if (Application.loadedLevelName == "Level3") {//Play cut scene for it
			play_cut_scene_level_3();
		} else if (Application.loadedLevelName == "Level4") {//Play cut scene for it
			play_cut_scene_level_4();
		} else if (Application.loadedLevelName == "Level6") {
			StartCoroutine(cut_scene_delay_level6());
		}else if (Application.loadedLevelName == "Level7") {
			StartCoroutine (cut_scene_delay_level7());
		}else {
			display_objective_dailoug ();
		}
	}
	
	public void sound_siren(){
		// Odd calls turn the siren, sprite and lights on; even calls turn them off. The ==2 check
		// runs first and resets to 0, so one call makes exactly one change.
		siren_counter++;
		if (siren_counter == 2) {
			gp_8.GetComponent<Image>().sprite=siren_off;
			GameObject.Find("police_siren").GetComponent<AudioSource>().Stop();//Stop Siren Sound
			police_vehicle_lights.SetActive(false);
			siren_counter=0;
		}
		if (siren_counter == 1) {
			gp_8.GetComponent<Image>().sprite=siren_on;
			GameObject.Find("police_siren").GetComponent<AudioSource>().Play();//Start Siren Sound
			police_vehicle_lights.SetActive(true);
		}
	}

	private GameObject spline_parent;
	private int child_count;
	IEnumerator cut_scene_delay_level6(){
		main_camera.SetActive (false);
		// The Prisoners object needs at least four children, each carrying a splineMove.
		spline_parent.transform.GetChild (0).gameObject.GetComponent<splineMove> ().enabled = true;
		spline_parent.transform.GetChild (1).gameObject.GetComponent<splineMove> ().enabled = true;
		spline_parent.transform.GetChild (2).gameObject.GetComponent<splineMove> ().enabled = true;
		spline_parent.transform.GetChild (3).gameObject.GetComponent<splineMove> ().enabled = true;
		yield return new WaitForSeconds (8f);
		spline_parent.SetActive (false);
		level_6_cut_scene_camera.SetActive (false);
		main_camera.SetActive (true);
		// Undoes a skip speed-up before play starts. The same reset closes every cut-scene
		// coroutine.
		Time.timeScale = 1f;
		display_objective_dailoug();
	}

	IEnumerator cut_scene_delay_level7(){
		main_camera.SetActive (false);
		level_7_cut_scene.transform.GetChild (1).GetComponent<SWS.splineMove> ().enabled = true;
		yield return new WaitForSeconds (8f);
		level_7_cut_scene.SetActive (false);
		Time.timeScale = 1f;
		main_camera.SetActive (true);
		display_objective_dailoug ();
	}

	void play_cut_scene_level_2(){
		// GameObject.Find only returns active objects. The references are kept so these cameras
		// can be switched back on after being deactivated. A missing object throws here.
		cctv_cam = GameObject.Find ("Camera_CCTV").gameObject;
		cctv_cam.SetActive (false);
		fp_camera_cut_scene = GameObject.Find ("thief_fp_camera").gameObject;
		sec_camera_cut_scene = GameObject.Find ("thief_Monitor_camera").gameObject;
		sec_camera_cut_scene.SetActive (false);
		fp_camera_cut_scene.SetActive (true);
		StartCoroutine (delayed_level_Objective_Dialouh_Display ());
	}

	void play_cut_scene_level_3(){
		main_camera.SetActive (false);
		GameObject.Find ("Run Away Car").GetComponent<SWS.splineMove> ().enabled = true;
		//First camera of four start
		level_3_camera_1=GameObject.Find("level_Start_Camera_1").gameObject;
		level_3_camera_2=GameObject.Find("level_Start_Camera_2").gameObject;
		level_3_camera_3=GameObject.Find("level_Start_Camera_3").gameObject;
		level_3_camera_4=GameObject.Find("level_Start_Camera_4").gameObject;
		level_3_camera_1.SetActive (true);
		level_3_camera_2.SetActive (false);
		level_3_camera_3.SetActive (false);
		level_3_camera_4.SetActive (false);
		//first camera will be active
		StartCoroutine (cut_scene_delay_level3 ());
	}

	void play_cut_scene_level_4(){
		main_camera.SetActive (false);
		level_4_camera_1=GameObject.Find("Cut_scene_Camera_1").gameObject;
		level_4_camera_1.GetComponent<Animator> ().enabled = true;
		Camera_CCTV = GameObject.Find ("Camera_CCTV").gameObject;
		level_4_camera_2=GameObject.Find("Cut_scene_Camera_2").gameObject;
		level_4_camera_2.GetComponent<Animator> ().enabled = true;

		level_4_camera_1.SetActive (true);
		level_4_camera_2.SetActive (false);
		StartCoroutine (cut_scene_delay_level4 ());
	}

	/// <summary>
	/// The timeline is 8 + 1 + 1 + 4 + 2 + 2 = 18 s scaled, or about 6 s after a skip. The thief is
	/// paused on its spline while the shelf animates, then resumed at speed 3.
	/// </summary>
	IEnumerator delayed_level_Objective_Dialouh_Display(){
		main_camera.SetActive (false);
		GameObject.Find ("Thief_cut_scene").GetComponent<SWS.splineMove> ().enabled = true;
		yield return new WaitForSeconds (8f);
		GameObject.Find ("Shulf").GetComponent<Animator>().enabled= true;
		GameObject.Find ("Thief_cut_scene").GetComponent<Animator> ().SetBool ("walk_casual", true);
		GameObject.Find ("Thief_cut_scene").GetComponent<SWS.splineMove> ().Pause ();
		yield return new WaitForSeconds (1f);
		GameObject.Find ("Camera_detection").GetComponent<AudioSource>().Play ();
		cctv_cam.SetActive (true);
		sec_camera_cut_scene.SetActive (true);
		fp_camera_cut_scene.SetActive (false);
		yield return new WaitForSeconds (1f);
		GameObject.Find ("police_siren-2").GetComponent<AudioSource>().Play ();
		sec_camera_cut_scene.GetComponent<Animator> ().enabled=true;
		yield return new WaitForSeconds (4f);
		GameObject.Find ("Thief_cut_scene").GetComponent<Animator> ().SetBool ("run_it", true);
		GameObject.Find ("Thief_cut_scene").GetComponent<SWS.splineMove> ().ChangeSpeed (3f);
		GameObject.Find ("Thief_cut_scene").GetComponent<SWS.splineMove> ().Resume ();
		yield return new WaitForSeconds (2f);
		GameObject.Find ("Thief_cut_scene").GetComponent<SWS.splineMove> ().Stop ();
		yield return new WaitForSeconds (2f);
		level_2_cut_scene.SetActive (false);
		cctv_cam.SetActive (false);
		main_camera.SetActive (true);
		GameObject.Find ("police_siren-2").GetComponent<AudioSource>().Stop ();
		Time.timeScale = 1f;
		display_objective_dailoug ();
	}

	//Change the value of camera as the time changes
	IEnumerator cut_scene_delay_level3(){
		// The cameras switch at 4, 8 and 10 s, and play starts at 14 s. Camera 4 stays on until
		// the objective is accepted, when disable_game_play_buttons_on_start turns it off.
		yield return new WaitForSeconds (4f);
		level_3_camera_1.SetActive (false);
		level_3_camera_2.SetActive (true);
		level_3_camera_3.SetActive (false);
		level_3_camera_4.SetActive (false);
		yield return new WaitForSeconds (4f);
		level_3_camera_1.SetActive (false);
		level_3_camera_2.SetActive (false);
		level_3_camera_3.SetActive (true);
		level_3_camera_4.SetActive (false);
		yield return new WaitForSeconds (2f);
		level_3_camera_1.SetActive (false);
		level_3_camera_2.SetActive (false);
		level_3_camera_3.SetActive (false);
		level_3_camera_4.SetActive (true);
		yield return new WaitForSeconds (4f);
		Time.timeScale = 1f;
		main_camera.SetActive (true);
		display_objective_dailoug ();
	}

	//Change the value of camera as the time changes
	IEnumerator cut_scene_delay_level4(){
		yield return new WaitForSeconds (4f);
		level_4_camera_1.SetActive (false);
		level_4_camera_2.SetActive (true);
		yield return new WaitForSeconds (4f);
		level_4_camera_1.SetActive (false);
		level_4_camera_2.SetActive (false);
		Camera_CCTV.SetActive(false);
		Time.timeScale = 1f;
		main_camera.SetActive (true);
		display_objective_dailoug ();
	}

	//Controls Dialoug
	void display_objective_dailoug(){
		//Ensure there is no user input when dailoug is being read
		if (Application.loadedLevelName == "Level2" || Application.loadedLevelName == "Level3" || Application.loadedLevelName == "Level7" || Application.loadedLevelName == "Level4" || Application.loadedLevelName == "Level6") {
			// gp_7 is the button skip_button also hides. It is only shown in levels that open with
			// a cut scene, and it must be gone before the objective so timeScale is not pushed to
			// 3 during play.
			gp_7.SetActive (false);
		}
		objective_dailoug.SetActive (true);
		//Fetch objective from character
		objective_text();//displays objective
	}
	
	//Helper method to compile and display text
	void objective_text(){
		if (Application.loadedLevelName == "Level1") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text>().text="Hurry to the obstacle course for your first test.";
		}
		if (Application.loadedLevelName == "Level2") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text>().text="The camera has caught a person stealing stuff. Chase him down!";
		}
		if (Application.loadedLevelName == "Level3") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text>().text="Chase down the criminals that are trying to get away!";
		}
		if (Application.loadedLevelName == "Level4") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text>().text="You are to rescue all hostages that are present in the Mall.";
		}
		if (Application.loadedLevelName == "Level5") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text>().text="Transport all criminals to the police station.";
		}
		if (Application.loadedLevelName == "Level6") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text>().text="Take the criminals to the next prison compound by air.";
		}
		if (Application.loadedLevelName == "Level7") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text>().text="Catch the convict that has escaped the compound and also donot forget to use your dog vision to see the footprints of the convict.";
		}
	}
	
	public void Ok_dailoug_pressed(){
		//Text Dialough reads the message out
		objective_dailoug.SetActive (false);
		//Level specific stuff
		if (Application.loadedLevelName == "Level1") {
			buttons_delay = 0f;
			sound_siren ();
		}
		if (Application.loadedLevelName == "Level2") {
			buttons_delay = 3f;
			start_barking();
			GameObject.Find("Thief").GetComponent<splineMove>().enabled=true;
		}
		if (Application.loadedLevelName == "Level3") {
			sound_siren ();
		}
		if (Application.loadedLevelName == "Level4") {
			sound_siren ();
		}
		if (Application.loadedLevelName == "Level5") {
			sound_siren ();
		}
		if (Application.loadedLevelName == "Level6") {
			buttons_delay = 1;
			GameObject.Find("Cargo_Plane").GetComponent<Animator>().SetBool("close_cargo_door",true);
		}
		if (Application.loadedLevelName == "Level7") {
			start_barking();
		}
		// buttons_delay is set only for Level1, Level2 and Level6. The other levels use the field's
		// value on this fresh component, which is 0, so their buttons appear after a single frame.
		StartCoroutine (disable_game_play_buttons_on_start(buttons_delay));
		if (Application.loadedLevelName == "Level6") {
			GameObject.Find("AircraftPropeller").GetComponent<RadarSystem>().enabled=true;
		}
		//When Ok dailough is pressed button will be activate after waiting finishes
	}

	public void the_dog_is_out_level3(){
		gp_1.SetActive (true);
		gp_2.SetActive (true);
		// Once the dog is out, the siren button is hidden and the dog controls are shown.
		gp_8.SetActive (false);
	}

	public void start_barking(){
		StartCoroutine (bark_dog ());
	}
	
	//WErk by olding boolean value which gets changed and when level fails/complete as mostly secenarios are triggered
	IEnumerator bark_dog(){
		// The flag is checked only once per 7 s cycle, so barking can run up to one more cycle
		// after a fail or complete. Each start_barking call starts a separate loop.
		while (!level_complete_or_fail_event) {
			dog_sound.GetComponent<AudioSource>().Play ();
			yield return new WaitForSeconds (7f);
			dog_sound.GetComponent<AudioSource>().Stop ();
		}
	}

	//method to display new objective
	public void newDailoug_appear(string message){
		// Only replaces the text. The game-play buttons are not hidden.
		objective_dailoug.SetActive (true);
		//Fetch objective from character
		objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text>().text=message;
	}

	IEnumerator disable_game_play_buttons_on_start(float disable_time){
		//For Level2 CCTV int place
		if (Application.loadedLevelName == "Level2") {
			// The Level2 culprit camera renders only for buttons_delay (3 s) before the controls
			// return.
			GameObject.Find("Culp_look_Camera").GetComponent<Camera>().enabled=true;
		}

		if (Application.loadedLevelName == "Level3") {
			level_3_camera_4.SetActive(false);
		}

		yield return new WaitForSeconds (disable_time);

		if (Application.loadedLevelName == "Level2") {
			GameObject.Find("Culp_look_Camera").GetComponent<Camera>().enabled=false;
		}

		show_all_game_play_buttons ();
	}
	
	//All methods associated with Interactive game-play hereafter
	
	// change current camera
	public void change_camera_prespective(){
		GameObject.Find ("Button").GetComponent<AudioSource>().Play();
		// Cycles main, second, third, then back to main. If none of the three is active, nothing
		// changes.
		if (main_camera.activeSelf) {
			main_camera.SetActive (false);
			second_camera.SetActive (true);
			third_camera.SetActive (false);
		} else if (second_camera.activeSelf) {
			main_camera.SetActive (false);
			second_camera.SetActive (false);
			third_camera.SetActive (true);
		} else if (third_camera.activeSelf) {
			main_camera.SetActive (true);
			second_camera.SetActive (false);
			third_camera.SetActive (false);
		}
	}

	public void handBrake(){
		// Same two-state toggle as the siren: odd calls lower the brake, even calls raise it.
		breakCounter++;
		if (breakCounter == 1) {
			GameObject.Find("HB").GetComponent<Image>().sprite=HB_down;
			GameObject.Find ("MAIN").SendMessage ("HandBrakeDown");//Messages the main script to switch on hand brake
		}
		if (breakCounter == 2) {
			GameObject.Find("HB").GetComponent<Image>().sprite=HB_up;
			GameObject.Find ("MAIN").SendMessage ("HandBrakeUp");//Messages the main script to switch off the hand brake
			breakCounter = 0; 
		}
	}

	public void pause_game_play(){
		GameObject.Find ("Button").GetComponent<AudioSource>().Play();
		GP_sound.SetActive (false);//Turn off the game level audio :)
		//Evil trick to stop the cars from moving!
		if (Application.loadedLevelName == "Level2") {
			GameObject.Find ("Thief").GetComponent<splineMove>().Pause();
		}
		hide_all_game_play_buttons ();
		// Coroutines waiting on WaitForSeconds use scaled time, so they all stall while this
		// holds. At this scale a 7 s bark wait would take about 7e7 real seconds.
		Time.timeScale = 0.0000001f;//just some small value so that update loop doesn't get affected
		pause_dailoug.SetActive (true);
		// The radar is switched off while paused and back on in resume_game_play, so the two must
		// stay paired.
		if (Application.loadedLevelName == "Level6" ) {
			GameObject.Find("AircraftPropeller").GetComponent<RadarSystem>().enabled=false;
		}
	}
	
	public void resume_game_play(){
		GameObject.Find ("Button").GetComponent<AudioSource>().Play();
		GP_sound.SetActive (true);
		if (Application.loadedLevelName == "Level2") {
			GameObject.Find ("Thief").GetComponent<splineMove>().Resume();
		}
		show_all_game_play_buttons ();
		Time.timeScale = 1f;
		pause_dailoug.SetActive (false);
		if (Application.loadedLevelName == "Level6" ) {
			GameObject.Find("AircraftPropeller").GetComponent<RadarSystem>().enabled=true;
		}
	}
	
	public void restart_game_play(){
		SelteMex.MelrovikAds.logScreen ("User restarted : " + Application.loadedLevelName);
		GameObject.Find ("Button").GetComponent<AudioSource>().Play();
		//Any play data associated with the level has to be deleted
		if (Application.loadedLevelName != "Level1") {
			PlayerPrefs.DeleteKey("check_point_system");
			PlayerPrefs.DeleteKey("1st_objective_clear");//finishes tutorial every now and then
			// The allowed count is restored to 5 only when in_app_cone is not 1.
			if(PlayerPrefs.GetInt("in_app_cone") != 1){
			GameObject.Find ("Checkpoint System").GetComponent<Checkpoint_System> ().max_allowed_destroyed = 5;//Only if player has not bought it playerprefs in game play script
			}
		}
		if (Application.loadedLevelName != "Level3"){
			PlayerPrefs.DeleteKey("dog_is_out");
		}
		// timeScale persists across LoadLevel, and restart can be pressed from the fail or pause
		// screen, where it is near zero.
		Time.timeScale = 1f;
		Application.LoadLevel (Application.loadedLevelName);
	}
	
	public void home(){
		SelteMex.MelrovikAds.logScreen ("User went on home screen");
		// Unlike restart, this clears all three keys whatever the level.
		PlayerPrefs.DeleteKey("check_point_system");
		PlayerPrefs.DeleteKey("1st_objective_clear");//finishes tutorial every now and then
		PlayerPrefs.DeleteKey("dog_is_out");
		GameObject.Find ("Button").GetComponent<AudioSource>().Play();
		Time.timeScale = 1f;
		Application.LoadLevel ("MainMenu");
	}
	
	public void level_fail_dailoug(){//When level fails dialouh will display and fail levels will be prefelled
		// Fail and complete share this flag, so whichever fires first wins and the other is
		// ignored. Setting it also ends the bark_dog loop at its next check.
		if (!level_complete_or_fail_event) {//executes only one time
			level_complete_or_fail_event=true;
			SelteMex.MelrovikAds.logScreen ("User Failed : " + Application.loadedLevelName);
			if(Application.loadedLevelName == "Level2"){
			GameObject.Find ("Thief").GetComponent<splineMove> ().Pause ();
			}
			if(Application.loadedLevelName == "Level3"){
			if(!GameObject.Find("Start_Running_Path").GetComponent<Car_Stop_Start_Enemy_Running>().car_has_stoppped){
			GameObject.Find ("Run Away Car").GetComponent<splineMove> ().Pause ();
			}else{
			GameObject.Find ("Runner_Boy").GetComponent<splineMove>().Pause ();
			}
			}
			GP_sound.SetActive (false);//Turn off the game level audio :)
			GameObject.Find ("Level_fail").GetComponent<AudioSource> ().Play ();
			//Evil trick to stop the cars from moving!
			hide_all_game_play_buttons ();
			Time.timeScale = 0.0000001f;
			level_fail.SetActive (true);
			showAds();
		}
	}
	
	public void level_complete_dailoug(){//When level completes dialouh will display
		if (!level_complete_or_fail_event) {//executes only one time
			level_complete_or_fail_event=true;
			// The checkpoint is cleared on completion so a later run of Level1 starts from the
			// beginning.
			if(Application.loadedLevelName == "Level1"){//Don't remove this will remove checkpoint from level 1
			PlayerPrefs.DeleteKey("check_point_system");
			GameObject.Find("Checkpoint System").GetComponent<Checkpoint_System>().reset_cone_destory_counter();
			}
			SelteMex.MelrovikAds.logScreen ("User Completed : " + Application.loadedLevelName);
			if(Application.loadedLevelName == "Level2"){
			GameObject.Find ("Thief").GetComponent<splineMove> ().Pause ();
			}
			// A missing key reads 1, so the first completion stores 2. Levels unlock in the order
			// next_button_pressed plays them, so a replay of a level already passed unlocks nothing.
			int level_number = System.Array.IndexOf(new string[] {"Level1", "Level2", "Level4", "Level5", "Level6", "Level7", "Level3"}, Application.loadedLevelName) + 1;
			if (PlayerPrefs.GetInt("unlockLevel",1) == level_number)
				PlayerPrefs.SetInt("unlockLevel",PlayerPrefs.GetInt("unlockLevel",1)+1);
			GP_sound.SetActive (false);//Turn off the game level audio :)
			GameObject.Find ("Level_complete").GetComponent<AudioSource> ().Play ();
			hide_all_game_play_buttons ();
			Time.timeScale = 0.0000001f;
			level_complete.SetActive (true);
			showAds();
		}
	}
	//Subslot strict to buttone levels after complete button is pressed
	public void next_button_pressed(){
		GameObject.Find ("Button").GetComponent<AudioSource>().Play();
		// Level order after a completion is 1, 2, 4, 5, 6, 7, 3, then the main menu.
		if (Application.loadedLevelName == "Level1") {
			Application.LoadLevel ("Level2");
		}
		if (Application.loadedLevelName == "Level2") {
			Application.LoadLevel ("Level4");
		}
		if (Application.loadedLevelName == "Level3") {
			Application.LoadLevel ("MainMenu");
		}
		if (Application.loadedLevelName == "Level4") {
			Application.LoadLevel ("Level5");
		}
		if (Application.loadedLevelName == "Level5") {
			Application.LoadLevel ("Level6");
		}
		if (Application.loadedLevelName == "Level6") {
			Application.LoadLevel ("Level7");
		}
		if (Application.loadedLevelName == "Level7") {
			Application.LoadLevel ("Level3");
		}
	}

	public GameObject trigger_inapp,show_button;

	public void Show_inapp(){
		trigger_inapp.SetActive (true);
		show_button.SetActive (false);
		// Freezes play while the purchase offer is open. not_now and a successful purchase set it
		// back to 1.
		Time.timeScale = 0.00000001f;
	}

	public void not_now(){
		trigger_inapp.SetActive (false);
		Time.timeScale = 1f;
		show_button.SetActive (true);
	}

	// Successful purchase successfully 
	public void PurchaseSuccessful(string Id)
	{
		SelteMex.MelrovikAds.logScreen("Buy dog speed PurchaseSuccessful");
		// Stored so the boost survives restarts and later levels.
		PlayerPrefs.SetInt("player_boosted",1);
		boost_dog_player ();
		trigger_inapp.SetActive (false);
		Time.timeScale = 1f;
		show_button.SetActive (false);
	}

	public bool test_fail,test_complete;


	public void show_video_ad(){
		SelteMex.MelrovikAds.logScreen("User Selected dog boost for dog");
		SelteMex.MelrovikAds.showVideoAd (null);
		trigger_inapp.SetActive (false);
		// Speed is raised here without writing player_boosted, so this boost ends with the current
		// scene. A bought boost is written to PlayerPrefs and is applied again by
		// show_all_game_play_buttons in Level2 and Level7.
		boost_dog_player ();
		Time.timeScale = 1f;
		show_button.SetActive (false);//One Time button for each level(Only on fail)
	}

	public void incentivizeUsers(){
	}

	// Request to purchase Item
		public void handlerIAPItem(string id)
	{
		// This component is passed as the listener, so PurchaseSuccessful is called back on it.
		AndroidInAppPurchases.PurchaseItem(id, this);
	}

	//On button pressed!!
	public void boost_the_dog_in_app(){
		SelteMex.MelrovikAds.logScreen("Buy dog speed pressed");
		handlerIAPItem("police.story.line.dog.speed.increase");
	}

	void showAds()
	{
		// Once set, this stays set for the life of this component, so a scene shows at most one
		// interstitial. A restart or level change loads a fresh component with the flag cleared.
		if(!displayAdsOnce)
		{
			displayAdsOnce=true;
			int i = PlayerPrefs.GetInt("Ads");
			// The stored counter picks one of five interstitial tags in turn and advances by one.
			// A missing key reads 0, so the first ad uses the first tag. Example: Ads = 7 gives 7
			// % 5 = 2, so "GamePlay1" is requested and 8 is saved. A negative stored value matches
			// no branch, so no ad is requested and the counter stays put.
			if(i%5 == 0){
				SelteMex.MelrovikAds.getInterestitial("AppLovinTag");
				SelteMex.MelrovikAds.logScreen("Applovin Interstitial");
				print("Applovin Interstitial");		
				i +=1;
				PlayerPrefs.SetInt("Ads",i);
			}else if(i%5 == 1){
				SelteMex.MelrovikAds.getInterestitial("GamePlay");
				print("Admob Interstitial");
				SelteMex.MelrovikAds.logScreen("Admob Interstitial");
				i +=1;
				PlayerPrefs.SetInt("Ads",i);
			}else if(i%5 == 2){
				SelteMex.MelrovikAds.getInterestitial("GamePlay1");
				SelteMex.MelrovikAds.logScreen("chartboost Interstitial");
				print("chartboost Interstitial");
				i +=1;
				PlayerPrefs.SetInt("Ads",i);
			}else if(i%5 == 3){
				SelteMex.MelrovikAds.getInterestitial("GamePlay2");
				SelteMex.MelrovikAds.logScreen("Admob Interstitial");
				print("Admob Interstitial");
				i +=1;
				PlayerPrefs.SetInt("Ads",i);
			}else if(i%5 == 4){
				SelteMex.MelrovikAds.getInterestitial("GamePlay3");
				SelteMex.MelrovikAds.logScreen("Heyzap Interstitial");
				print("Heyzap Interstitial");
				i +=1;
				PlayerPrefs.SetInt("Ads",i);
			}
		
		}
	}
}
