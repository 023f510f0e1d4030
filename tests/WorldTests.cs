// Pedestrians and traffic, the enemy car's health, the bus, the plane, the water, the sounds and the layout helpers.
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : SceneTest
{
	/// <summary>
	/// One waypoint 100 units ahead on z, so a mover that starts sees its z rise above 0, which the
	/// traffic test checks.
	/// </summary>
	static splineMove Mover(GameObject go)
	{
		splineMove move = go.With<splineMove>();
		move.waypoints.Add(Make("waypoint").transform);
		move.waypoints[0].position = new Vector3(0, 0, 100);
		return move;
	}

	/// <summary>
	/// Entering makes the walker run at speed 5, leaving drops it to speed 2 and walking, and a hit
	/// by the car sets killed and shows the fail dialog between 1.9 and 2.1 seconds later.
	/// </summary>
	[Fact]
	public void Walkers_run_near_the_car_walk_when_it_leaves_and_a_hit_fails_the_level()
	{
		Play("Level5");
		GameObject walker = Make("Walker");
		Animator animator = walker.With<Animator>();
		splineMove move = walker.With<splineMove>();
		walker.With<Car_Collided_Persons>();
		Enter(walker, car);
		Assert.True(move.speed == 5 && animator.GetBool("run_now"));
		Enter(walker, car, "OnTriggerExit");
		Assert.True(move.speed == 2 && animator.GetBool("now_walk") && !animator.GetBool("run_now"));
		Hit(walker, car);
		Assert.True(animator.GetBool("killed"));
		Engine.Run(1.9f);
		Assert.False(fail.activeSelf);
		Engine.Run(0.2f);
		Assert.True(fail.activeSelf);
	}

	/// <summary>
	/// The stop lasts while anything is in front. The walker leaves at 1 s but the car is still
	/// there, so the 2-second wait starts from the car's exit: 1.9 s after it the traffic has not
	/// moved, and by 2.1 s it has. Had the wait started at the walker's exit, the 2.1 s run would
	/// already have moved it.
	/// </summary>
	[Fact]
	public void Traffic_waits_while_someone_is_in_front_and_goes_on_2_seconds_after_they_leave()
	{
		Play("Level5");
		GameObject traffic = Make("Traffic"), walker = Make("Pedestrian", null, true, "Predestrians");
		splineMove move = Mover(traffic);
		traffic.With<Stop_Before_Colliding>();
		walker.With<BoxCollider>();
		Enter(traffic, walker);
		Enter(traffic, car);
		Enter(traffic, walker, "OnTriggerStay");
		Engine.Run(1);
		Enter(traffic, walker, "OnTriggerExit");
		Engine.Run(2.1f);
		Enter(traffic, car, "OnTriggerExit");
		Engine.Run(1.9f);
		Assert.Equal(Vector3.zero, traffic.transform.position);
		Engine.Run(0.2f);
		Assert.True(traffic.transform.position.z > 0);
	}

	/// <summary>
	/// Degrees turned per frame: 8 in Level5 and 240 in Level3. turned(n) expects the forward axis
	/// after n steps about x, (0, -sin, cos) of n times that angle; for Level3, one frame gives
	/// about (0, 0.866, -0.5).
	/// </summary>
	[Theory]
	[InlineData("Level5", 8)]
	[InlineData("Level3", 240)]
	public void Wheels_spin_each_frame_unless_someone_is_in_front(string level, double degrees)
	{
		Level(level);
		Traffic_Car_Tire_Rotation wheel = Make("Wheel").With<Traffic_Car_Tire_Rotation>();
		System.Action<int> turned = frames => Assert.Equal(new Vector3(0, (float)-System.Math.Sin(frames * degrees * System.Math.PI / 180), (float)System.Math.Cos(frames * degrees * System.Math.PI / 180)), wheel.transform.forward);
		Engine.Run();
		turned(1);
		// While someone is in front, the next frame adds no turn, so the angle holds at one step;
		// after resuming, one more frame makes two.
		wheel.Some_One_In_Front();
		Engine.Run();
		turned(1);
		wheel.Some_One_Left_Resume();
		Engine.Run();
		turned(2);
	}

	/// <summary>
	/// Each hit costs three times the car's speed. At speed 10 the health goes from 100 to 70,
	/// damage of 35 leaves 35, and the next hit leaves 5 with no smoke. A hit at speed 2 then takes
	/// 6 more, to -1, which shows the smoke.
	/// </summary>
	[Fact]
	public void Each_hit_takes_three_times_the_car_speed_from_the_enemy_car_and_smoke_shows_below_zero()
	{
		Play("Level3");
		Slider slider = Make("Enemy_Health").With<Slider>();
		GameObject enemy = Make("Enemy car");
		Enemy_Car_Health_System health = enemy.With<Enemy_Car_Health_System>();
		health.damage_smoke = Make("Smoke", null, false);
		Engine.Run();
		Assert.Equal(100f, slider.value);
		car.rigidbody.velocity = new Vector3(0, 0, 10);
		Hit(enemy, car);
		Assert.True(Playing("car_collision"));
		Engine.Run();
		Assert.Equal(70f, health.get_health(), 3);
		health.take_Damage(35);
		Engine.Run();
		Assert.Equal(35f, slider.value, 3);
		Hit(enemy, car);
		Engine.Run();
		Assert.False(health.damage_smoke.activeSelf);
		car.rigidbody.velocity = new Vector3(0, 0, 2);
		Hit(enemy, car);
		Engine.Run();
		Assert.True(health.damage_smoke.activeSelf);
	}

	/// <summary>
	/// The bus carries the same Police_Car tag as the car; the arrow is later found by name to
	/// check its target.
	/// </summary>
	GameObject Bus()
	{
		GameObject bus = Make("Police Bus", null, true, "Police_Car");
		bus.With<Rigidbody>();
		bus.With<BoxCollider>();
		Make("police_light").With<Animator>();
		Make("Arrow").With<Simple_Objective_LookAt>();
		return bus;
	}

	/// <summary>
	/// The bus entering parks it at bus_obj's (3, 0, 9), makes it kinematic and swaps gp_1 for the
	/// door button. The first press switches to camera3, and 3.1 s later the prisoners get
	/// bus_reached. The stay message keeps the button hidden until all nine have entered the
	/// transport; after that, the second press restores the controls and retargets the objective
	/// 3.1 s later.
	/// </summary>
	[Fact]
	public void The_bus_stop_loads_nine_prisoners_then_sends_the_bus_to_the_station()
	{
		Play("Level5");
		GameObject bus = Bus(), transport = Make("Criminal_Transport"), prisoners = Make("Caught in Level 4", null, true, "Criminals");
		transport.With<Criminal_Detector>();
		transport.transform.position = new Vector3(0, 0, 10);
		for (int i = 0; i < 9; i++)
		{
			GameObject prisoner = Make("Prisoner", prisoners);
			prisoner.With<Animator>();
			prisoner.With<BoxCollider>();
			prisoner.With<Now_Transport_Bus>().Off().speed = 5;
			prisoner.transform.position = new Vector3(i, 0, 0);
		}
		Make("Bus_parker_police_station");
		Make("bus_obj").transform.position = new Vector3(3, 0, 9);
		Make("Dog").With<Animation>();
		GameObject stop = Make("Bus stop");
		stop.With<Renderer>();
		Bus_For_Criminals loading = stop.With<Bus_For_Criminals>();
		loading.door_open_button = Make("Door button", null, false);
		loading.camera1 = Make("Camera 1", null, false);
		loading.camera2 = Make("Camera 2", null, false);
		loading.camera3 = Make("Camera 3", null, false);
		Engine.Run();
		Enter(stop, bus);
		Assert.Equal(new Vector3(3, 0, 9), bus.transform.position);
		Assert.True(bus.rigidbody.isKinematic && loading.door_open_button.activeSelf && !gp_buttons[1].activeSelf);
		loading.button_pressed();
		Assert.True(loading.camera3.activeSelf && !loading.door_open_button.activeSelf);
		Engine.Run(3.1f);
		Assert.True(prisoners.transform.GetChild(0).GetComponent<Animator>().GetBool("bus_reached"));
		Enter(stop, bus, "OnTriggerStay");
		Assert.False(loading.door_open_button.activeSelf);
		Engine.Run(3);
		for (int i = 0; i < 9; i++)
		{
			GameObject prisoner = prisoners.transform.GetChild(i).gameObject;
			Assert.Equal(transport.transform.position, prisoner.transform.position);
			Enter(transport, prisoner);
			Assert.False(prisoner.activeSelf);
		}
		Enter(stop, bus, "OnTriggerStay");
		Assert.True(loading.door_open_button.activeSelf && loading.camera3.activeSelf && !loading.camera2.activeSelf);
		loading.button_pressed();
		Engine.Run(3.1f);
		Assert.True(gp_buttons[1].activeSelf && objective.activeSelf && !stop.activeSelf);
		Assert.Equal("Take the bus to the police station to drop the criminals off for booking", TextOf(objective));
		Assert.Equal("Bus_parker_police_station", GameObject.Find("Arrow").GetComponent<Simple_Objective_LookAt>().target.name);
	}

	/// <summary>
	/// Passengers come out one every 2 s: the first by 5.2 s after the press, the second by 7.2 s
	/// and the sixth by 15.7 s, after which the door button returns. The next press frees the bus
	/// and moves the objective to parking after 3.1 s.
	/// </summary>
	[Fact]
	public void At_the_station_six_passengers_get_off_2_seconds_apart_then_the_bus_goes_to_park()
	{
		Play("Level5");
		GameObject bus = Bus(), station = Make("Station");
		station.With<Renderer>();
		Police_Station_Reached unloading = station.With<Police_Station_Reached>();
		unloading.getting_off_camaera = Make("Door camera", null, false);
		unloading.getting_off_button = Make("Door button", null, false);
		unloading.bus_parker_object = Make("Bus_parker_object", null, false);
		unloading.insider_person_man = new GameObject[6];
		unloading.outside_person_man = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			unloading.insider_person_man[i] = Make("Inside " + i);
			unloading.outside_person_man[i] = Make("Outside " + i, null, false);
		}
		Engine.Run();
		Enter(station, bus);
		Assert.True(unloading.getting_off_button.activeSelf && !gp_buttons[1].activeSelf);
		Engine.Run(2.1f);
		Assert.True(bus.rigidbody.isKinematic);
		unloading.button_pressed();
		Assert.False(unloading.getting_off_button.activeSelf);
		Engine.Run(5.2f);
		Assert.True(unloading.outside_person_man[0].activeSelf && !unloading.insider_person_man[0].activeSelf);
		Assert.False(unloading.outside_person_man[1].activeSelf);
		Engine.Run(2);
		Assert.True(unloading.outside_person_man[1].activeSelf);
		Engine.Run(8.5f);
		Assert.True(unloading.outside_person_man[5].activeSelf && unloading.getting_off_button.activeSelf);
		unloading.button_pressed();
		Engine.Run(3.1f);
		Assert.False(station.activeSelf || bus.rigidbody.isKinematic);
		Assert.True(gp_buttons[1].activeSelf && unloading.bus_parker_object.activeSelf);
		Assert.Equal("Park the bus in the parking bay of the bus station", TextOf(objective));
		Assert.Equal("Bus_parker_object", GameObject.Find("Arrow").GetComponent<Simple_Objective_LookAt>().target.name);
	}

	/// <summary>
	/// The countdown text starts at 3 and reads 2 after 1.1 s. The controls stay hidden at 2.1 s
	/// and appear by 3.1 s, when the calibration object deactivates and the x tilt of 0.25 has
	/// reached the plane once; 2 more seconds leave the text unchanged.
	/// </summary>
	[Fact]
	public void Calibration_counts_down_then_takes_the_tilt_and_shows_the_controls()
	{
		Play("Level6");
		// Adds a recorder to the Level6 AircraftPropeller, the object the calibration value is
		// sent to.
		Messages plane = GameObject.Find("AircraftPropeller").With<Messages>();
		InputSetupScript setup = Make("Calibration").With<InputSetupScript>();
		setup.controls = Make("Plane controls");
		GameObject button = Make("Calibrate button"), label = Make("Label", button);
		Text countdown = Make("Countdown", button, false).With<Text>();
		countdown.text = "3";
		Engine.Run();
		Assert.False(setup.controls.activeSelf);
		Input.acceleration = new Vector3(0.25f, 0, 0);
		setup.CallibrateInput(button.transform);
		Assert.False(label.activeSelf);
		Engine.Run(1.1f);
		Assert.Equal("2", countdown.text);
		Engine.Run(1);
		Assert.False(setup.controls.activeSelf);
		Engine.Run(1);
		Assert.True(setup.controls.activeSelf);
		Assert.False(setup.gameObject.activeSelf);
		Assert.Equal(new[] { "SetInitialAccelValue 0.25" }, plane.got);
		string last = countdown.text;
		Engine.Run(2);
		Assert.Equal(last, countdown.text);
	}

	/// <summary>
	/// The ocean sends PlaneDestroyed to the camera rig at once and shows the plane's fail dialog
	/// between 0.7 and 0.8 s. The parking spot makes the plane kinematic, shows the animation by
	/// 1.1 s and shows the complete dialog only by 4.6 s. A City-tagged object hitting
	/// ari_plane_fail shows gp's fail dialog at once.
	/// </summary>
	[Fact]
	public void The_plane_fails_in_the_ocean_or_the_city_and_completes_on_the_parking_spot()
	{
		Play("Level6");
		Messages rig = Make("Propellor Plane Camera Rig").With<Messages>();
		// Only the city carries a tag; the ocean and the parking spot differ here by name alone.
		GameObject plane = Make("Plane"), ocean = Make("Ocean Water"), parking = Make("ParkingSpot"), city = Make("Tower", null, true, "City");
		plane.With<Rigidbody>();
		PlaneCollisionDetection landing = plane.With<PlaneCollisionDetection>();
		landing.levelFailDialog = Make("Plane fail", null, false);
		landing.levelCompleteDialog = Make("Plane complete", null, false);
		landing.levelCompleteAnimation = Make("Plane complete animation", null, false);
		foreach (GameObject place in new[] { ocean, parking, city })
			place.With<BoxCollider>();
		Enter(plane, ocean);
		Assert.Equal(new[] { "PlaneDestroyed" }, rig.got);
		Engine.Run(0.7f);
		Assert.False(landing.levelFailDialog.activeSelf);
		Engine.Run(0.1f);
		Assert.True(landing.levelFailDialog.activeSelf);
		Enter(plane, parking);
		Assert.True(plane.rigidbody.isKinematic);
		Engine.Run(1.1f);
		Assert.True(landing.levelCompleteAnimation.activeSelf && !landing.levelCompleteDialog.activeSelf);
		Engine.Run(3.5f);
		Assert.True(landing.levelCompleteDialog.activeSelf);
		GameObject body = Make("Plane body");
		body.With<ari_plane_fail>();
		Enter(body, city);
		Assert.True(fail.activeSelf);
	}

	/// <summary>
	/// The wait runs in scaled time: one second at scale 0.75 takes 1 / 0.75 ≈ 1.33 s of engine
	/// time, which the 1.3 and 1.4 s checks bracket.
	/// </summary>
	[Fact]
	public void Falling_in_the_water_slows_time_and_fails_the_level_a_scaled_second_later()
	{
		Play("Level2");
		GameObject water = Make("Water");
		water.With<Fell_In_Water_Fail>();
		Enter(water, dog);
		Assert.Equal(0.75f, Time.timeScale);
		Assert.Contains("disableSmooth_follow", cameraMessages.got);
		Engine.Run(1.3f);
		Assert.False(fail.activeSelf);
		Engine.Run(0.1f);
		Assert.True(fail.activeSelf);
	}

	/// <summary>
	/// AudioScript adds 17 sources in its first frame, the first looping at half volume as music.
	/// Both clips last 1 s, so at 1.2 s the attack source has ended while the eating source still
	/// plays.
	/// </summary>
	[Fact]
	public void Each_sound_code_plays_its_own_source_once_and_sounds_off_only_stops_the_music()
	{
		Level("Level1");
		AudioScript audio = GameObject.Find("HudCamera").GetComponent<AudioScript>();
		audio.tigerAttackClip = new AudioClip { length = 1 };
		audio.eatingClip = new AudioClip { length = 1 };
		Engine.Run();
		AudioSource[] sources = audio.gameObject.GetComponents<AudioSource>();
		Assert.Equal(17, sources.Length);
		Assert.True(sources[0].loop && sources[0].volume == 0.5f);
		AudioSource music = sources[0], attack = sources[1], eating = sources[5], run = sources[8], crash = sources[9], click = sources[16];
		audio.playMusic(0);
		audio.playMusic(2);
		Engine.Run(0.6f);
		audio.playMusic(0);
		audio.playMusic(2);
		Engine.Run(0.6f);
		Assert.False(attack.isPlaying);
		Assert.True(eating.isPlaying);
		// Codes 7 and -1, together with the click, leave the music, the running source and the
		// click playing together; stopWalkingSound then stops the running one.
		audio.playMusic(9);
		Assert.True(crash.isPlaying);
		audio.playMusic(7);
		audio.playMusic(-1);
		audio.playButtonClickSound();
		Assert.True(music.isPlaying && run.isPlaying && click.isPlaying);
		audio.stopWalkingSound();
		Assert.False(run.isPlaying);
		// With sounds off, code 0 does not start the attack source and the music stops. The flag
		// is set back before the asserts, so a failing assert cannot leave the static off for
		// later tests.
		StaticVariables.soundsEnabled = false;
		audio.playMusic(0);
		audio.playMusic(-2);
		StaticVariables.soundsEnabled = true;
		Assert.False(attack.isPlaying || music.isPlaying);
	}

	/// <summary>
	/// At 1920 by 960, getX and percX give 960 for 400 and 720 for 300, both 2.4 times the input;
	/// getY and percY give 240 for 120 and 480 for 240, both twice the input; getVector3 takes x
	/// from 10 to 12.
	/// </summary>
	[Fact]
	public void Layout_helpers_follow_the_screen_and_resetValues_restores_the_play_state()
	{
		Engine.Reset();
		Screen.width = 1920;
		Screen.height = 960;
		Assert.Equal(960, Utils.getX(400), 3);
		Assert.Equal(720, Utils.percX(300), 3);
		Assert.Equal(240, Utils.getY(120), 3);
		Assert.Equal(480, Utils.percY(240), 3);
		Assert.Equal(12, Utils.getVector3(new Vector3(10, 1, 1)).x, 3);
		Transform panel = Make("Panel").transform;
		panel.localScale = new Vector3(3, 2, 1);
		panel.localPosition = new Vector3(6, 0, 0);
		Assert.Equal(4, Utils.getMultiObjectX(panel), 3);
		Assert.Equal(6, Utils.getMultiObjectY(panel), 3);
		Assert.Equal(8, Utils.getMultiObjPosX(6), 3);
		// makeMultiresObject sets the x scale to getMultiObjectX's 4 and the x position to
		// getMultiObjPosX's 8, while the y scale stays 2 rather than taking getMultiObjectY's 6.
		Utils.makeMultiresObject(panel);
		Assert.Equal(new Vector3(4, 2, 1), panel.localScale);
		Assert.Equal(new Vector3(8, 0, 0), panel.localPosition);
		Assert.False(new Utils().isBackKeyPressed());
		Input.SetKey(KeyCode.Escape, true);
		Assert.True(new Utils().isBackKeyPressed());
		// After Engine.Reset the network counts as reachable.
		Assert.True(Utils.isInternetConnected());
		Application.internetReachability = NetworkReachability.NotReachable;
		Assert.False(Utils.isInternetConnected());
		StaticVariables.mHealth = 5;
		StaticVariables.timeFloat = 3;
		StaticVariables.game_Pause = StaticVariables.isDeathAppear = true;
		StaticVariables.mScore = 7;
		StaticVariables.resetValues();
		Assert.True(StaticVariables.mHealth == 100 && StaticVariables.timeFloat == 60 && !StaticVariables.game_Pause && !StaticVariables.isDeathAppear);
		Assert.Equal(7, StaticVariables.mScore);
	}
}
