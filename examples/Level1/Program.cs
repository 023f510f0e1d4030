// The start: plays Unity's part for Level1. It builds the objects the Level1 scene holds, runs frames, delivers the
// police car's contacts and presses the buttons a player would press. What it prints is read from the scripts' objects.
using System;
using UnityEngine;
using UnityEngine.UI;

// The scripts' log (the ad stand-in's calls, the messages to the car controller, which is not among the scripts)
// is left out of the output.
Application.RegisterLogCallback((message, stackTrace, type) => { });
// Loading only takes effect at the start of the next frame, and that frame clears the scene, so
// one frame runs here before any object is built; objects made earlier would be marked removed and
// never run.
Application.LoadLevel("Level1");
Engine.Run();

// Scripts reach these by GameObject.Find, which returns active objects only, so each is made
// active; an AudioSource without a clip counts as playing from Play until Stop.
foreach (string sound in new[] { "GP", "Button", "Dog_woof", "ding", "flip_2", "Level_complete", "Level_fail", "police_siren" })
	Make(sound).AddComponent<AudioSource>();
Make("HB").AddComponent<Image>();
Make("MAIN");
GameObject car = Make("Police Car");
car.tag = "Police_Car";
car.AddComponent<Rigidbody>();
Collider carCollider = car.AddComponent<BoxCollider>();
for (int i = 0; i < 8; i++)
	Make("Car part " + i, car);
Make("1st fail");

GameObject system = Make("Checkpoint System");
GameObject counter = Make("Contact counter", system, false);
Make("Text", counter).AddComponent<Text>();
GameObject warning = Make("Warning", system, false);
GameObject checkpoint = Make("Checkpoint 1", system);
Make("Coin", checkpoint).AddComponent<Animator>().enabled = false;
checkpoint.AddComponent<Checkpoint_Save>();
// Engine.objects keeps creation order and Awake, Start and Update follow it, so Checkpoint_System,
// on an object made before Checkpoint 1, gets Start before Checkpoint_Save; every Awake of a frame
// runs before any Start.
Checkpoint_System checkpoints = system.AddComponent<Checkpoint_System>();
checkpoints.cone_identifier = counter;
checkpoints.warning_cone = warning;
checkpoints.trigger_inapp = Make("Cone offer", system, false);

GameObject entrance = Make("Car_Enterence_Course");
entrance.AddComponent<BoxCollider>();
Make("Course view", entrance, false);
entrance.AddComponent<Car_Enterance_Cam_Angle_Modify>();
GameObject cone = Make("Cone");
cone.AddComponent<BoxCollider>();
cone.AddComponent<Cone_Rash_Driver>();
GameObject ending = Make("Trainig Course Ending");
Make("Finish view", ending, false);
ending.AddComponent<Traning_Course_Ending>();
Simple_Objective_LookAt arrow = Make("Arrow").AddComponent<Simple_Objective_LookAt>();

// The fields below are set before any frame runs, so the script's Awake and Start, first called in
// the next Run, already see them.
GamePlay_Script gp = Make("Gameplay Script").AddComponent<GamePlay_Script>();
gp.objective_dailoug = Make("Objective", null, false);
// The objective text is the Text under Panel under the dialog, which the print below reaches with
// GetChild(0).GetChild(0).
Make("Text", Make("Panel", gp.objective_dailoug)).AddComponent<Text>();
gp.gp_1 = Make("Steer"); gp.gp_2 = Make("Pedals"); gp.gp_3 = Make("Camera button");
gp.gp_8 = Make("Siren button");
gp.gp_8.AddComponent<Image>();
gp.main_camera = Make("Main Camera");
gp.second_camera = Make("Second Camera", null, false);
gp.third_camera = Make("Third Camera", null, false);
gp.loading_screen = Make("Loading screen", null, false);
gp.pause_dailoug = Make("Pause", null, false);
gp.level_fail = Make("Level failed", null, false);
gp.level_complete = Make("Level complete", null, false);
gp.police_vehicle_lights = Make("Siren lights", null, false);
gp.HB_down = new Sprite(); gp.HB_up = new Sprite(); gp.siren_on = new Sprite(); gp.siren_off = new Sprite();

// Run counts unscaled seconds in 0.02 s frames: 0.5 s is 25 frames, and the 2.5 s below is 125
// more, 3 s in all since the scene was built.
Engine.Run(0.5f);
Console.WriteLine("Loading screen shown: " + gp.loading_screen.activeSelf);
Engine.Run(2.5f);
Console.WriteLine("Objective: " + gp.objective_dailoug.transform.GetChild(0).GetChild(0).GetComponent<Text>().text);
gp.Ok_dailoug_pressed();
Engine.Run();
// Find only sees active objects, and isPlaying is false on an inactive one, so this reads true
// only while the sound object stays active.
Console.WriteLine("OK pressed: siren playing " + GameObject.Find("police_siren").GetComponent<AudioSource>().isPlaying + ", controls shown " + gp.gp_1.activeSelf);

// SendMessage calls OnTriggerEnter at once on every behaviour of the entrance, with the car's
// BoxCollider, as a physics contact would; the print after it runs no frame.
entrance.SendMessage("OnTriggerEnter", carCollider);
Console.WriteLine("Course entrance: car held " + car.rigidbody.isKinematic + ", arrow points at " + arrow.target.name + ", controls shown " + gp.gp_1.activeSelf);
// Eight seconds is 400 frames.
Engine.Run(8);
Console.WriteLine("Course view over: car held " + car.rigidbody.isKinematic + ", 1st_objective_clear " + PlayerPrefs.GetString("1st_objective_clear"));

cone.SendMessage("OnCollisionEnter", new Collision(carCollider));
Engine.Run();
Console.WriteLine("Cone hit: " + counter.transform.GetChild(0).GetComponent<Text>().text);

checkpoint.SendMessage("OnTriggerEnter", carCollider);
// 1.1 s rounds to 55 frames.
Engine.Run(1.1f);
Console.WriteLine("Checkpoint passed: check_point_system " + PlayerPrefs.GetInt("check_point_system") + ", checkpoint still shown " + checkpoint.activeSelf);
Console.WriteLine("Level complete dialog before the course end: " + gp.level_complete.activeSelf);

ending.SendMessage("OnTriggerExit", carCollider);
// 175 frames, then 50 more below; these are unscaled seconds, so a script's WaitForSeconds, which
// counts scaled time, matches them only while Time.timeScale stays 1.
Engine.Run(3.5f);
Console.WriteLine("Course end left 3.5 s ago: level complete dialog " + gp.level_complete.activeSelf);
Engine.Run(1);
Console.WriteLine("Course end left 4.5 s ago: level complete dialog " + gp.level_complete.activeSelf + ", unlockLevel " + PlayerPrefs.GetInt("unlockLevel"));

// Each object starts at the origin with unit scale; made inactive, or put under an inactive
// parent, it gets no Awake, Start, Update or message until it and its parents are active.
static GameObject Make(string name, GameObject parent = null, bool active = true)
{
	GameObject go = new GameObject(name);
	if (parent != null)
		go.transform.parent = parent.transform;
	go.SetActive(active);
	return go;
}
