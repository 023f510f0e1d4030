// The thief, the dog let out of the car and van, the runner, the guard, caught criminals, the dog's sense and the
// player joystick.
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DogTests : SceneTest
{
	/// <summary>
	/// Buttons makes the four dog buttons, all set not interactable. GameObject.Find only returns
	/// active objects, so a later null from Find means the scene script removed or hid that button.
	/// </summary>
	static GameObject Buttons()
	{
		foreach (string name in new[] { "attack_Touch", "Jump_Touch", "Jump_Mouse", "attack_Mouse" })
			Make(name).With<Button>().interactable = false;
		return GameObject.Find("attack_Mouse");
	}

	[Fact]
	public void The_dog_attacking_in_contact_catches_the_thief_and_the_level_completes_3_seconds_later()
	{
		Play("Level2");
		GameObject attack = Buttons(), thief = GameObject.Find("Thief");
		thief.With<Animator>();
		// Ten inactive children let the test see index 9 switched on when the thief is caught.
		for (int i = 0; i < 10; i++)
			Make("part " + i, thief, false);
		thief.With<Thief_Runner_Script>();
		Engine.Run();
		Enter(thief, dog);
		Assert.True(attack.GetComponent<Button>().interactable);
		// Contact alone only enables the attack button; a stay catches the thief only while the
		// dog's attack clip is playing.
		Enter(thief, dog, "OnTriggerStay");
		Assert.False(thief.GetComponent<Animator>().GetBool("caught_theif"));
		dog.animation.Play("attack");
		Enter(thief, dog, "OnTriggerStay");
		Assert.True(thief.GetComponent<Animator>().GetBool("caught_theif"));
		Assert.True(thief.transform.GetChild(9).gameObject.activeSelf);
		// The level completes between 2.9 and 3.1 seconds after the catch.
		Engine.Run(2.9f);
		Assert.False(complete.activeSelf);
		Engine.Run(0.2f);
		Assert.True(complete.activeSelf);
	}

	Car_Stop_Start_Enemy_Running path;
	GameObject enemy, runner;

	/// <summary>
	/// DogOutOfTheCar wires every field of the Level3 start path, crashes the enemy car into it and
	/// waits until the dog is out. keepPrefs is passed on to Play, so a stored boost can survive
	/// the reload.
	/// </summary>
	void DogOutOfTheCar(bool keepPrefs = false)
	{
		Play("Level3", keepPrefs);
		Buttons();
		path = GameObject.Find("Start_Running_Path").GetComponent<Car_Stop_Start_Enemy_Running>();
		path.enabled = true;
		path.enemy_car = enemy = Make("Run Away Car body", null, true, "Enemy_Bad_Car");
		enemy.With<BoxCollider>();
		path.crashed_car = Make("Crashed car", null, false);
		path.culp_camera = Make("Culprit camera", null, false);
		runner = GameObject.Find("Runner_Boy");
		runner.With<Thief_Runner_Script>();
		runner.SetActive(false);
		path.person_runner = runner;
		path.dog_out = Make("Dog out button", null, false);
		path.main_camera = mainCam;
		path.dog_joy = Make("Dog joystick", null, false);
		path.dog_buttons = Make("Dog buttons", null, false);
		path.car_controls = Make("Car controls");
		path.police_car_original = car;
		path.police_dog_1 = Make("Dog leaving the car", null, false);
		// The dog_out clip is given a length of 2 seconds; the final 2.1-second wait outlasts it.
		path.police_dog_1.With<Animation>()["dog_out"].length = 2;
		Make("Arrow", dog).With<Simple_Objective_LookAt>().Off();
		GameObject spawn = Make("Dog_Spawn");
		// The spawn at (7, 0, 3) with yaw 45 is where the dog is expected to appear.
		spawn.transform.position = new Vector3(7, 0, 3);
		spawn.transform.eulerAngles = new Vector3(0, 45, 0);
		Engine.Run();
		// The enemy car entering the path's trigger starts the sequence: 4.1 seconds, then
		// culp_camera_follow, then 2.1 seconds more.
		Enter(path.gameObject, enemy);
		Engine.Run(4.1f);
		path.culp_camera_follow();
		Engine.Run(2.1f);
	}

	[Fact]
	public void Crashing_the_enemy_car_lets_the_dog_out_at_Dog_Spawn_to_chase_the_runner()
	{
		DogOutOfTheCar();
		Assert.False(enemy.activeSelf);
		Assert.True(path.crashed_car.activeSelf);
		// The order is checked: four inputs are released, and the handbrake is pulled last.
		Assert.Equal(new[] { "AcceleratorUp", "ReverseUp", "SteerLeftUp", "SteerRightUp", "HandBrakeDown" }, main.got);
		Assert.True(runner.activeSelf);
		Assert.False(path.culp_camera.activeSelf || path.dog_out.activeSelf || path.police_dog_1.activeSelf || mainCam.activeSelf);
		Assert.Equal(new Vector3(7, 0, 3), dog.transform.position);
		Assert.Equal(45, dog.transform.eulerAngles.y, 2);
		Engine.Run();
		Assert.Equal("Runner_Boy", dog.transform.GetChild(0).GetComponent<Simple_Objective_LookAt>().target.name);
		Assert.True(path.dog_joy.activeSelf && path.dog_buttons.activeSelf && car.activeSelf);
		// The platform is not set to Android here, so the mouse buttons stay findable and
		// attack_Touch does not.
		Assert.True(GameObject.Find("attack_Mouse") != null && GameObject.Find("attack_Touch") == null && GameObject.Find("Jump_Mouse") != null);
		Assert.True(Playing("Dog_woof"));
		Assert.True(runner.GetComponent<Thief_Runner_Script>().enabled);
		Assert.False(gp_buttons[8].activeSelf);
		// The offer appears between 9.7 and 10.0 seconds after the extra frame.
		Engine.Run(9.7f);
		Assert.False(offer.activeSelf);
		Engine.Run(0.3f);
		Assert.True(offer.activeSelf);
	}

	[Fact]
	public void A_boost_bought_before_or_meanwhile_keeps_the_offer_away()
	{
		DogOutOfTheCar();
		// The boost key is set after the dog is out, and the offer still stays away over the next
		// 10 seconds.
		PlayerPrefs.SetInt("player_boosted", 1);
		Engine.Run(10);
		Assert.False(offer.activeSelf);
		DogOutOfTheCar(true);
		// The second run keeps the stored key, so the dog starts at speed 3.
		Assert.Equal(3f, stick.playerSpeed);
	}

	[Fact]
	public void Level3_and_Level7_attack_buttons_follow_the_platform_and_the_dog_contact()
	{
		Play("Level3");
		// The platform is set after Play and before Buttons and level3_button_enabler, so the
		// enabler sees Android.
		Application.platform = RuntimePlatform.Android;
		Buttons();
		Thief_Runner_Script thief = GameObject.Find("Runner_Boy").With<Thief_Runner_Script>();
		thief.level3_button_enabler();
		GameObject touch = GameObject.Find("attack_Touch");
		Assert.Null(GameObject.Find("attack_Mouse"));
		Assert.Null(GameObject.Find("Jump_Mouse"));
		Enter(thief.gameObject, dog);
		Assert.True(touch.GetComponent<Button>().interactable);
		// Attack on the touch button is interactable only while the dog is in contact; leaving
		// switches it off again.
		Enter(thief.gameObject, dog, "OnTriggerExit");
		Assert.False(touch.GetComponent<Button>().interactable);
		Play("Level7");
		Application.platform = RuntimePlatform.Android;
		Buttons();
		GameObject convict = Make("Convict");
		convict.With<Thief_Runner_Script>();
		Engine.Run();
		Enter(convict, dog);
		Assert.True(GameObject.Find("attack_Touch").GetComponent<Button>().interactable);
	}

	/// <summary>
	/// Van builds the Level4 van stop with its door, cameras, dog buttons and a dog_out point at
	/// (4, 0, 4). The clip for the dog leaving the van is 1.5 seconds long.
	/// </summary>
	Van_Parking_Stopper Van()
	{
		Play("Level4");
		GameObject stop = Make("Van stop");
		stop.With<Renderer>();
		Make("dog_out").transform.position = new Vector3(4, 0, 4);
		Van_Parking_Stopper van = stop.With<Van_Parking_Stopper>();
		van.dog_joystick = Make("Dog joystick", null, false);
		van.dog_button_1 = Make("Attack", null, false);
		van.dog_button_2 = Make("Jump", null, false);
		van.main_dog_object = dog;
		van.main_camera = mainCam;
		van.animtion_door = Make("Van door");
		van.animtion_door.With<Animator>().Off();
		van.camera_van_upper = Make("Van camera", null, false);
		van.animtion_dog_out = Make("Dog leaving the van", null, false);
		van.animtion_dog_out.With<Animation>()["dog_out"].length = 1.5f;
		van.dog_out_button = Make("Dog out button", null, false);
		van.car_controls = Make("Car controls");
		Engine.Run();
		return van;
	}

	[Fact]
	public void The_van_stop_holds_the_car_and_lets_the_dog_out_at_dog_out()
	{
		Van_Parking_Stopper van = Van();
		Enter(van.gameObject, car);
		// A second entry adds no second set of releases, and the handbrake is not pulled at entry.
		Enter(van.gameObject, car);
		Assert.Equal(new[] { "AcceleratorUp", "ReverseUp", "SteerLeftUp", "SteerRightUp" }, main.got);
		Assert.True(van.dog_out_button.activeSelf);
		Assert.False(van.car_controls.activeSelf || gp_buttons[1].activeSelf);
		Engine.Run(2.1f);
		Assert.True(car.rigidbody.isKinematic);
		// Over the next 2.1 seconds the car turns kinematic and the handbrake is pulled more than
		// 100 times.
		Assert.True(main.got.FindAll(m => m == "HandBrakeDown").Count > 100);
		van.let_dog_out_buttton();
		Assert.True(van.animtion_door.GetComponent<Animator>().enabled && van.camera_van_upper.activeSelf && van.animtion_dog_out.activeSelf);
		// 1.6 seconds outlasts the 1.5-second clip, so the dog is out at dog_out with its controls
		// on.
		Engine.Run(1.6f);
		Assert.True(van.animtion_door.GetComponent<Animator>().GetBool("dog_left"));
		Assert.Equal(new Vector3(4, 0, 4), dog.transform.position);
		Assert.True(van.dog_joystick.activeSelf && van.dog_button_1.activeSelf && van.dog_button_2.activeSelf && mainCam.activeSelf);
		Assert.False(van.dog_out_button.activeSelf || van.animtion_dog_out.activeSelf);
		Assert.Contains("level3_dog_change", cameraMessages.got);
		Assert.True(Playing("Dog_woof"));
		// An unboosted dog walks at 0.5, and the offer shows within the next 10 seconds.
		Assert.Equal(0.5f, stick.playerSpeed);
		Engine.Run(10);
		Assert.True(offer.activeSelf);
	}

	[Fact]
	public void A_boosted_dog_leaves_the_van_at_speed_3_with_no_offer()
	{
		Van_Parking_Stopper van = Van();
		PlayerPrefs.SetInt("player_boosted", 1);
		Enter(van.gameObject, car);
		van.let_dog_out_buttton();
		// The boost key is set before the entry; 12 seconds later the speed is 3 and no offer has
		// shown.
		Engine.Run(12);
		Assert.Equal(3f, stick.playerSpeed);
		Assert.False(offer.activeSelf);
	}

	/// <summary>
	/// Runner puts a run trigger under a runner that has an Animator and a disabled splineMove,
	/// fills the camera and dog fields, and has the dog enter the trigger before returning.
	/// </summary>
	Run_It_Boy_Run_it Runner(string level)
	{
		Play(level);
		GameObject runner = Make("Runner");
		runner.With<Animator>();
		runner.With<splineMove>().Off();
		GameObject trigger = Make("Run trigger", runner);
		trigger.With<SphereCollider>();
		Run_It_Boy_Run_it run = trigger.With<Run_It_Boy_Run_it>();
		run.camera_GO = Make("Door camera", null, false);
		run.door_bark_camera = Make("Bark camera", null, false);
		run.run_camera = Make("Run camera", null, false);
		run.dog = Make("Dog at the door");
		// The attack_stance clip is given a length of 1 second.
		run.dog.With<Animation>()["attack_stance"].length = 1;
		Enter(trigger, dog);
		return run;
	}

	[Fact]
	public void The_dog_at_the_door_sets_the_runner_off_and_the_offer_follows_10_seconds_later()
	{
		Run_It_Boy_Run_it run = Runner("Level2");
		Assert.False(gp_buttons[1].activeSelf || mainCam.activeSelf);
		Assert.True(run.camera_GO.activeSelf);
		// The bark camera and the attack stance show by 3.1 seconds; by 4.2 seconds the dog is
		// idle, the trigger is off and the runner is moving.
		Engine.Run(3.1f);
		Assert.True(run.door_bark_camera.activeSelf && run.dog.animation.IsPlaying("attack_stance"));
		Engine.Run(1.1f);
		Assert.True(run.dog.animation.IsPlaying("idle"));
		Assert.False(run.GetComponent<SphereCollider>().enabled);
		Assert.True(run.run_camera.activeSelf);
		Assert.True(run.transform.parent.GetComponent<Animator>().GetBool("dog_saw_run_it"));
		Assert.True(run.transform.parent.GetComponent<splineMove>().enabled);
		// By 6.2 seconds after the entry the HUD button and the main camera are back; the offer
		// follows between 15.9 and 16.3 seconds.
		Engine.Run(2);
		Assert.True(gp_buttons[1].activeSelf && mainCam.activeSelf);
		Engine.Run(9.7f);
		Assert.False(offer.activeSelf);
		Engine.Run(0.4f);
		Assert.True(offer.activeSelf);
	}

	[Fact]
	public void On_Level7_a_boosted_player_gets_no_offer()
	{
		Runner("Level7");
		// The key is stored for the first 7 seconds only and then deleted, yet no offer shows by
		// 22 seconds.
		PlayerPrefs.SetInt("player_boosted", 1);
		Engine.Run(7);
		PlayerPrefs.DeleteKey("player_boosted");
		Engine.Run(15);
		Assert.False(offer.activeSelf);
	}

	[Fact]
	public void The_run_trigger_speeds_the_runner_up_once_and_offers_the_boost()
	{
		Play("Level7");
		GameObject runner = Make("Runner");
		runner.With<Animator>();
		splineMove move = runner.With<splineMove>();
		GameObject trigger = Make("Run trigger", runner);
		trigger.With<SphereCollider>();
		trigger.With<Run_Trigger>();
		Engine.Run();
		Enter(trigger, dog);
		Assert.True(runner.GetComponent<Animator>().GetBool("walk_move"));
		// Entering the trigger sets the runner's speed to 6 and switches its collider off.
		Assert.Equal(6f, move.speed);
		Assert.False(trigger.GetComponent<SphereCollider>().enabled);
		// After the speed is reset to 1, a second entry leaves it at 1, so the speed-up happens
		// once.
		move.speed = 1;
		Enter(trigger, dog);
		Assert.Equal(1f, move.speed);
		// Without a boost, the offer shows by 10.1 seconds after the first entry.
		Engine.Run(10.1f);
		Assert.True(offer.activeSelf);
	}

	[Fact]
	public void The_guard_warns_yellow_first_then_red_fails_the_level_and_city_resets_to_green()
	{
		Play("Level7");
		GameObject guard = Make("Guard"), eye = Make("Eye", guard);
		guard.With<Animator>();
		guard.With<splineMove>();
		Renderer lamp = Make("Lamp", Make("Light", eye)).With<Renderer>();
		GameObject gun = Make("Gun camera", eye, false);
		Detection_Script guard_sight = eye.With<Detection_Script>();
		guard_sight.parent_object = guard;
		// The dog at (0, 0, 5) is 5 units from the eye and within an eye_sight_factor of 10; the
		// wall is set at z = 8, past the dog.
		guard_sight.eye_sight_factor = 10;
		GameObject city = Make("Wall", null, true, "City");
		city.With<BoxCollider>();
		city.transform.position = new Vector3(0, 0, 8);
		dog.transform.position = new Vector3(0, 0, 5);
		Engine.Run();
		// The first frame of sight turns the lamp yellow and sets saw_something.
		Assert.Equal(Color.yellow, lamp.material.color);
		Assert.True(guard.GetComponent<Animator>().GetBool("saw_something"));
		dog.transform.position = new Vector3(50, 0, 0);
		// With the dog out of sight, within 3.1 seconds the guard gives up: it_was_nothing, green
		// and counter 0.
		Engine.Run(3.1f);
		Assert.True(guard.GetComponent<Animator>().GetBool("it_was_nothing"));
		Assert.Equal(Color.green, lamp.material.color);
		Assert.Equal(0, guard_sight.counter);
		dog.transform.position = new Vector3(0, 0, 5);
		Engine.Run();
		Assert.Equal(Color.yellow, lamp.material.color);
		// Staying in sight for 3.1 seconds turns yellow into red; 1.1 seconds later the gun camera
		// replaces the main camera, and 2 seconds after that the fail dialog shows.
		Engine.Run(3.1f);
		Assert.Equal(Color.red, lamp.material.color);
		Assert.True(guard.GetComponent<Animator>().GetBool("i_kill_you"));
		Engine.Run(1.1f);
		Assert.False(lamp.enabled || mainCam.activeSelf || guard.GetComponent<Animator>().GetBool("it_was_nothing"));
		Assert.True(gun.activeSelf);
		Engine.Run(2);
		Assert.True(fail.activeSelf);
	}

	[Fact]
	public void The_level_completes_when_the_caught_count_reaches_the_total()
	{
		Play("Level4");
		Caught_Criminal caught = Make("Criminals").With<Caught_Criminal>();
		caught.total_criminals = 3;
		Engine.Run();
		// A count of 2 out of 3 does not complete the level; reaching 3 does, on the next frame.
		caught.set_caught_criminals(2);
		Engine.Run();
		Assert.False(complete.activeSelf);
		caught.set_caught_criminals(3);
		Engine.Run();
		Assert.True(complete.activeSelf);
	}

	[Fact]
	public void Dog_sense_darkens_the_scene_while_the_button_drains_and_refills_after_every_use()
	{
		Play("Level7");
		Light sun = Make("Directional light").With<Light>();
		Dog_Sense_Script sense = Make("Dog sense").With<Dog_Sense_Script>();
		sense.dog_sense_button = Make("Sense button");
		Image fill = sense.dog_sense_button.With<Image>();
		Button button = sense.dog_sense_button.With<Button>();
		sense.footsteps = Make("Footsteps", null, false);
		sense.multiplying_factor_used = 0.5f;
		sense.multiplying_factor_filling = 0.25f;
		Engine.Run();
		// The three rounds check that the sense can be used again after each refill, not just
		// once.
		for (int use = 0; use < 3; use++)
		{
			sense.dog_sense_used();
			Engine.Run(1);
			// One second into a use the footsteps show, the light is off and the ambient is grey.
			Assert.True(sense.footsteps.activeSelf && !sun.enabled && sense.is_in_dog_sense());
			Assert.Equal(Color.grey, RenderSettings.ambientLight);
			// By 2.1 seconds the scene is back to normal and the button is locked; 4 seconds later
			// it is full and interactable again.
			Engine.Run(1.1f);
			Assert.True(!sense.footsteps.activeSelf && sun.enabled && !button.interactable);
			Assert.Equal(Color.white, RenderSettings.ambientLight);
			Engine.Run(4);
			Assert.Equal(1f, fill.fillAmount);
			Assert.True(button.interactable);
		}
	}

	[Fact]
	public void Dragging_the_joystick_walks_the_player_and_a_move_returns_to_the_clip_before_it()
	{
		Play("Level2");
		dog.animation["attack"].length = 0.5f;
		dog.animation["Jump"].length = 0.5f;
		stick.transform.position = new Vector3(0.1f, 0.1f, 0);
		// The inset is 80 by 80, centred on the stick at (0.1, 0.1).
		stick.gameObject.With<GUITexture>().pixelInset = new Rect(-40, -40, 80, 80);
		stick.enabled = true;
		Engine.Run();
		Input.mousePosition = new Vector3(80, 48, 0);
		Input.SetMouseButton(0, true);
		Engine.Run();
		// Dragging from (80, 48) to (100, 72) for 2 seconds walks the dog forward and turns it
		// right.
		Input.mousePosition = new Vector3(100, 72, 0);
		Engine.Run(2);
		Assert.True(dog.animation.IsPlaying("walk"));
		Assert.True(dog.transform.eulerAngles.y > 10 && dog.transform.position.z > 0.5f);
		// D plays the 0.5-second attack, and 0.6 seconds later the dog is back to walking, the
		// clip it was playing before.
		Input.SetKey(KeyCode.D, true);
		Engine.Run();
		Input.SetKey(KeyCode.D, false);
		Assert.True(dog.animation.IsPlaying("attack"));
		Engine.Run(0.6f);
		Assert.True(dog.animation.IsPlaying("walk"));
		Input.SetMouseButton(0, false);
		// Letting go returns the stick to its start and the dog to idle.
		Engine.Run();
		Assert.Equal(new Vector3(0.1f, 0.1f, 0), stick.transform.position);
		Assert.True(dog.animation.IsPlaying("idle"));
		float y = dog.transform.position.y;
		Input.SetKey(KeyCode.Space, true);
		Engine.Run(0.1f);
		Input.SetKey(KeyCode.Space, false);
		Assert.True(dog.animation.IsPlaying("Jump"));
		// Space plays the 0.5-second Jump; after 0.6 seconds the dog stands 0.67 higher, and it is
		// idle 0.5 seconds later.
		Engine.Run(0.6f);
		Assert.Equal(y + 0.67f, dog.transform.position.y, 3);
		Engine.Run(0.5f);
		Assert.True(dog.animation.IsPlaying("idle"));
		Application.platform = RuntimePlatform.Android;
		Input.touches = new[] { new Touch { position = new Vector2(100, 72) } };
		Vector3 at = dog.transform.position;
		// On Android, with a touch held and D pressed for 0.3 seconds, the dog stays where it was.
		Input.SetKey(KeyCode.D, true);
		Engine.Run(0.3f);
		Assert.Equal(at, dog.transform.position);
	}
}
