// Test helpers: they play Unity's part, building the objects a level's scene holds and delivering contacts.
using System.Collections.Generic;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Stands for the car controller on "MAIN" and the camera scripts: records the messages they get.</summary>
public class Messages : MonoBehaviour
{
	/// <summary>
	/// Names of received messages in arrival order; SetInitialAccelValue also appends its argument,
	/// so a tilt of 0.25 is recorded as "SetInitialAccelValue 0.25", the exact string the
	/// calibration test compares.
	/// </summary>
	public readonly List<string> got = new List<string>();
	/// <summary>
	/// These methods are reached by name through SendMessage, so each name must match the sent
	/// message exactly, case included.
	/// </summary>
	void AcceleratorUp() { got.Add("AcceleratorUp"); }
	void ReverseUp() { got.Add("ReverseUp"); }
	void HandBrakeDown() { got.Add("HandBrakeDown"); }
	void HandBrakeUp() { got.Add("HandBrakeUp"); }
	void SteerLeftUp() { got.Add("SteerLeftUp"); }
	void SteerRightUp() { got.Add("SteerRightUp"); }
	void SteerRightDown() { got.Add("SteerRightDown"); }
	void changeCar() { got.Add("changeCar"); }
	void changeCars() { got.Add("changeCars"); }
	void training_center_enter() { got.Add("training_center_enter"); }
	void disableSmooth_follow() { got.Add("disableSmooth_follow"); }
	void level3_dog_change() { got.Add("level3_dog_change"); }
	void PlaneDestroyed() { got.Add("PlaneDestroyed"); }
	void SetInitialAccelValue(float value) { got.Add("SetInitialAccelValue " + value); }
}

static class Build
{
	/// <summary>
	/// Adds a new component on every call and returns it; calling it twice gives the object two
	/// components of that type.
	/// </summary>
	public static T With<T>(this GameObject go) where T : Component, new() { return go.AddComponent<T>(); }
	/// <summary>
	/// Disables the behaviour and returns it, so With&lt;T&gt;().Off() leaves a component present
	/// but not enabled.
	/// </summary>
	public static T Off<T>(this T behaviour) where T : Behaviour { behaviour.enabled = false; return behaviour; }
}

/// <summary>Level(name) loads the level and builds the HUD with "Gameplay Script", the objects its scripts find by
/// name, the police car and the checkpoint system, as the level scenes hold them.</summary>
public abstract class SceneTest
{
	protected readonly List<string> log = new List<string>();
	protected GamePlay_Script gp;
	/// <summary>
	/// Ten slots so that indexes 1 to 9 match the gp_1 to gp_9 names; slot 0 stays null.
	/// </summary>
	protected readonly GameObject[] gp_buttons = new GameObject[10];
	protected GameObject objective, loading, pause, fail, complete, offer, show_button, mainCam, lights, car, dog, cone_counter, warning, cone_offer;
	protected Messages main, cameraMessages;
	protected Checkpoint_System checkpoints;
	protected PlayerJoyStick stick;
	protected Behaviour cut_scene;
	protected Sprite siren_on = new Sprite(), siren_off = new Sprite(), HB_down = new Sprite(), HB_up = new Sprite();

	/// <summary>
	/// Each call makes a new object even if another one already has the name, so setups must keep
	/// names distinct wherever code looks objects up by name.
	/// </summary>
	protected static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		if (parent != null)
			go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Builds a hidden dialog nested as dialog, Panel, Text; TextOf reads the text through exactly
	/// this shape.
	/// </summary>
	protected static GameObject Dialog(string name)
	{
		GameObject dialog = Make(name, null, false);
		Make("Text", Make("Panel", dialog)).With<Text>();
		return dialog;
	}

	/// <summary>
	/// Reads the first child of the first child, so it only works on objects built by Dialog.
	/// </summary>
	protected static string TextOf(GameObject dialog) { return dialog.transform.GetChild(0).GetChild(0).GetComponent<Text>().text; }
	/// <summary>
	/// Finds the source by name, so the name must be one that Level created with an AudioSource,
	/// such as "car_collision".
	/// </summary>
	protected static bool Playing(string name) { return GameObject.Find(name).GetComponent<AudioSource>().isPlaying; }
	/// <summary>
	/// The other object needs a Collider, or the message carries null; the message parameter lets
	/// the same helper send OnTriggerStay or OnTriggerExit.
	/// </summary>
	protected static void Enter(GameObject trigger, GameObject other, string message = "OnTriggerEnter") { trigger.SendMessage(message, other.GetComponent<Collider>()); }
	protected static void Hit(GameObject target, GameObject other) { target.SendMessage("OnCollisionEnter", new Collision(other.GetComponent<Collider>())); }

	/// <summary>A new run starts from an empty engine; keepPrefs loads the level the way the game moves on.</summary>
	protected void Level(string level, bool keepPrefs = false)
	{
		// On a fresh run the engine is reset, the purchase flag is cleared and the log callback is
		// registered; keepPrefs skips all three, so state left by the previous level stays.
		if (!keepPrefs)
		{
			Engine.Reset();
			TorlaRa.AndroidInAppPurchases.paidForTest = false;
			Application.RegisterLogCallback((message, stack, type) => log.Add(message));
		}
		Application.LoadLevel(level);
		Engine.Run();
		// One object with an AudioSource for each sound name; Playing looks these up by the same
		// names.
		foreach (string sound in new[] { "Dog_woof", "GP", "Button", "Level_fail", "Level_complete", "police_siren", "ding", "flip_2", "car_collision" })
			Make(sound).With<AudioSource>();
		Make("HB").With<Image>();
		main = Make("MAIN").With<Messages>();
		// The Rigidbody lets tests set the car's velocity, and the BoxCollider is what Enter and
		// Hit hand over.
		car = Make("Police Car", null, true, "Police_Car");
		car.With<Rigidbody>();
		car.With<BoxCollider>();
		for (int i = 0; i < 8; i++)
			Make("car part " + i, car);
		// Joystick sits under Stick under Joystick_Controller; its PlayerJoyStick starts disabled
		// and has the dog as its player.
		GameObject stickObject = Make("Joystick", Make("Stick", Make("Joystick_Controller")));
		stick = stickObject.With<PlayerJoyStick>().Off();
		dog = Make("Dog_K9", null, true, "K9_Dog");
		dog.With<BoxCollider>();
		dog.With<Animation>();
		stick.player = dog.transform;
		dog.With<CharacterController>();
		Make("HudCamera").With<AudioScript>();

		// Children of the checkpoint system, in order: cone counter, warning, two checkpoints and
		// cone offer; the three hidden ones are also set as its fields.
		GameObject system = Make("Checkpoint System");
		cone_counter = Make("Cone counter", system, false);
		Make("Text", cone_counter).With<Text>();
		warning = Make("Warning", system, false);
		Make("Checkpoint 1", system);
		Make("Checkpoint 2", system);
		cone_offer = Make("Cone offer", system, false);
		checkpoints = system.With<Checkpoint_System>();
		checkpoints.cone_identifier = cone_counter;
		checkpoints.warning_cone = warning;
		checkpoints.trigger_inapp = cone_offer;

		// Each level branch builds the objects that level looks up by name and points cut_scene at
		// one of their behaviours; levels without a branch, such as Level1 and Level5, leave
		// cut_scene null.
		if (level == "Level2")
		{
			Make("Level_2_Cut_Scene");
			foreach (string name in new[] { "Camera_CCTV", "thief_fp_camera", "thief_Monitor_camera", "Shulf", "Thief_cut_scene" })
				Make(name).With<Animator>().Off();
			// Find succeeds because the loop above left this object active and only turned its
			// Animator off; the splineMove added here is a second component on it.
			cut_scene = GameObject.Find("Thief_cut_scene").With<splineMove>().Off();
			Make("Camera_detection").With<AudioSource>();
			Make("police_siren-2").With<AudioSource>();
			Make("Thief").With<splineMove>().Off();
			Make("Culp_look_Camera").With<Camera>().Off();
		}
		if (level == "Level3")
		{
			cut_scene = Make("Run Away Car").With<splineMove>().Off();
			for (int i = 1; i <= 4; i++)
				Make("level_Start_Camera_" + i);
			Make("Start_Running_Path").With<Car_Stop_Start_Enemy_Running>().Off();
			Make("Runner_Boy").With<splineMove>();
		}
		if (level == "Level4")
		{
			cut_scene = Make("Cut_scene_Camera_1").With<Animator>().Off();
			Make("Cut_scene_Camera_2").With<Animator>().Off();
			Make("Camera_CCTV");
		}
		if (level == "Level6")
		{
			GameObject prisoners = Make("Prisoners");
			for (int i = 0; i < 4; i++)
				Make("Prisoner " + i, prisoners).With<splineMove>().Off();
			cut_scene = prisoners.transform.GetChild(3).GetComponent<splineMove>();
			Make("level_6_cut_scene_camera");
			Make("Cargo_Plane").With<Animator>();
			Make("AircraftPropeller").With<RadarSystem>().Off();
		}
		if (level == "Level7")
		{
			GameObject cut = Make("Cut_scene_level_7");
			Make("Camera", cut);
			cut_scene = Make("Convict", cut).With<splineMove>().Off();
		}

		// The hidden dialogs made below can be reached only through these fields and the test's
		// own copies of them.
		gp = Make("Gameplay Script").With<GamePlay_Script>();
		gp.objective_dailoug = objective = Dialog("Objective");
		for (int i = 1; i <= 9; i++)
			gp_buttons[i] = Make("gp_" + i);
		gp.gp_1 = gp_buttons[1]; gp.gp_2 = gp_buttons[2]; gp.gp_3 = gp_buttons[3]; gp.gp_4 = gp_buttons[4]; gp.gp_5 = gp_buttons[5];
		gp.gp_6 = gp_buttons[6]; gp.gp_7 = gp_buttons[7]; gp.gp_8 = gp_buttons[8]; gp.gp_9 = gp_buttons[9];
		gp.gp_8.With<Image>();
		cameraMessages = Make("Main Camera").With<Messages>();
		// The main camera object is also a Messages recorder, so messages sent to it collect in
		// cameraMessages.got.
		gp.main_camera = mainCam = cameraMessages.gameObject;
		gp.second_camera = Make("Second Camera", null, false);
		gp.third_camera = Make("Third Camera", null, false);
		gp.new_camera1 = Make("Dog Camera");
		gp.new_camera2 = Make("Dog Camera 2", null, false);
		gp.new_camera3 = Make("Dog Camera 3", null, false);
		gp.loading_screen = loading = Make("Loading", null, false);
		gp.pause_dailoug = pause = Make("Pause", null, false);
		gp.level_fail = fail = Make("Fail", null, false);
		gp.level_complete = complete = Make("Complete", null, false);
		gp.police_vehicle_lights = lights = Make("Lights", null, false);
		gp.trigger_inapp = offer = Make("Boost offer", null, false);
		gp.show_button = show_button = Make("Boost button");
		gp.siren_on = siren_on; gp.siren_off = siren_off; gp.HB_down = HB_down; gp.HB_up = HB_up;
	}

	/// <summary>Runs the level past its loading screen and cut scene and accepts the objective.</summary>
	protected void Play(string level, bool keepPrefs = false)
	{
		Level(level, keepPrefs);
		Engine.Run(21);
		gp.Ok_dailoug_pressed();
		Engine.Run(3.1f);
	}
}
