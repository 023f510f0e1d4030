// Level1's training course (entrance, checkpoints, cones, course end) and the pointers and views.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds the level pieces it needs on the SceneTest fixture, advances time with
/// Engine.Run and checks objects, PlayerPrefs keys and recorded messages; xUnit makes a new
/// instance for every test, so these fields never carry over between tests.
/// </summary>
public class CourseTests : SceneTest
{
	GameObject entrance, ending, firstFail, checkpoint1, checkpoint2;
	Simple_Objective_LookAt arrow;

	/// <summary>
	/// Course builds the training course that every course test relies on: an entrance and an
	/// ending, each with an inactive view child, the arrow, two checkpoints that each hold a coin,
	/// and one spawn point for each checkpoint.
	/// </summary>
	void Course()
	{
		Level("Level1");
		firstFail = Make("1st fail");
		entrance = Make("Car_Enterence_Course");
		entrance.With<BoxCollider>();
		Make("Course view", entrance, false);
		entrance.With<Car_Enterance_Cam_Angle_Modify>();
		ending = Make("Trainig Course Ending");
		Make("Finish view", ending, false);
		ending.With<Traning_Course_Ending>();
		arrow = Make("Arrow").With<Simple_Objective_LookAt>();
		// The two checkpoints are picked by their position among the children of checkpoints, so
		// the level's child order decides which objects are used.
		checkpoint1 = checkpoints.transform.GetChild(2).gameObject;
		checkpoint2 = checkpoints.transform.GetChild(3).gameObject;
		foreach (GameObject checkpoint in new[] { checkpoint1, checkpoint2 })
		{
			// The coin is the checkpoint's child 0 and starts with its Animator off, so the
			// checkpoint test can see a pass switch it on.
			Make("Coin", checkpoint).With<Animator>().Off();
			checkpoint.With<Checkpoint_Save>();
		}
		// The spawn points at x = 50 and x = 90 are the positions the respawn theory expects after
		// one and two passed checkpoints.
		Make("check_point_1_spawn").transform.position = new Vector3(50, 0, 0);
		Make("check_point_2_spawn").transform.position = new Vector3(90, 0, 0);
	}

	/// <summary>
	/// Each cone carries a collider and a Cone_Rash_Driver, so that Hit from the car counts as a
	/// contact.
	/// </summary>
	GameObject Cone()
	{
		GameObject cone = Make("Cone");
		cone.With<BoxCollider>();
		cone.With<Cone_Rash_Driver>();
		return cone;
	}

	[Fact]
	public void The_first_entry_holds_the_car_for_the_course_view_then_stores_the_objective()
	{
		Course();
		// The entrance is entered 3 seconds into the level.
		Engine.Run(3);
		Enter(entrance, car);
		// The order of this list is checked too: all five driving inputs are released, and the
		// handbrake is among them.
		Assert.Equal(new[] { "AcceleratorUp", "ReverseUp", "HandBrakeUp", "SteerLeftUp", "SteerRightUp" }, main.got);
		Assert.Contains("training_center_enter", cameraMessages.got);
		Assert.True(car.rigidbody.isKinematic);
		Assert.Equal("Trainig Course Ending", arrow.target.name);
		Assert.True(entrance.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(gp_buttons[1].activeSelf);
		// The car is held for between 7.4 and 7.6 seconds after the entry: it is still kinematic
		// at 7.4 and free at 7.6.
		Engine.Run(7.4f);
		Assert.True(car.rigidbody.isKinematic);
		Engine.Run(0.2f);
		Assert.False(car.rigidbody.isKinematic);
		Assert.True(gp_buttons[1].activeSelf && cone_counter.activeSelf);
		Assert.Equal("true", PlayerPrefs.GetString("1st_objective_clear"));
		// Clearing the recorded messages lets the second entry show that nothing is sent again
		// once the objective is stored.
		main.got.Clear();
		Enter(entrance, car);
		Assert.Empty(main.got);
	}

	[Fact]
	public void A_start_after_the_first_objective_puts_the_car_at_1st_fail()
	{
		Course();
		// A position and rotation other than zero make the copy onto the car visible.
		firstFail.transform.position = new Vector3(10, 0, 20);
		firstFail.transform.eulerAngles = new Vector3(0, 90, 0);
		// The key is set before the first Engine.Run, so the level finds it already stored when it
		// starts.
		PlayerPrefs.SetString("1st_objective_clear", "true");
		Engine.Run();
		Assert.Equal(firstFail.transform.position, car.transform.position);
		Assert.Equal(firstFail.transform.eulerAngles, car.transform.eulerAngles);
		Assert.False(entrance.GetComponent<BoxCollider>().enabled);
		Assert.True(cone_counter.activeSelf);
	}

	[Fact]
	public void Each_checkpoint_counts_once_rings_and_hides_a_second_later()
	{
		Course();
		Engine.Run();
		Enter(checkpoint1, car);
		// The second entry into the same checkpoint must not raise the count, which stays at 1.
		Enter(checkpoint1, car);
		Assert.Equal(1, PlayerPrefs.GetInt("check_point_system"));
		Assert.True(Playing("ding"));
		Assert.True(checkpoint1.transform.GetChild(0).GetComponent<Animator>().enabled);
		// The checkpoint hides between 0.9 and 1.1 seconds after the pass.
		Engine.Run(0.9f);
		Assert.True(checkpoint1.activeSelf);
		Engine.Run(0.2f);
		Assert.False(checkpoint1.activeSelf);
		Enter(checkpoint2, car);
		// Passing the second checkpoint raises the stored count to 2.
		Assert.Equal(2, PlayerPrefs.GetInt("check_point_system"));
	}

	[Theory]
	[InlineData(1, 50)]
	[InlineData(2, 90)]
	public void A_start_after_a_checkpoint_respawns_the_car_there(int passed, float x)
	{
		Course();
		PlayerPrefs.SetInt("check_point_system", passed);
		Engine.Run();
		Assert.Equal(new Vector3(x, 0, 0), car.transform.position);
		Assert.False(checkpoint1.activeSelf);
		// With one passed checkpoint the car starts at x = 50 and the second checkpoint stays
		// open; with two it starts at x = 90 and both checkpoints are hidden.
		Assert.Equal(passed == 1, checkpoint2.activeSelf);
		Assert.True(cone_counter.activeSelf);
		Assert.False(car.transform.GetChild(7).gameObject.activeSelf);
	}

	[Fact]
	public void Cone_contacts_count_once_each_warn_offer_and_fail()
	{
		Course();
		GameObject[] cones = { Cone(), Cone(), Cone(), Cone(), Cone() };
		Engine.Run();
		checkpoints.turn_cone_identifier();
		Hit(cones[0], car);
		// The repeated hit on cones[0] counts once, so the label reads 1 / 5.
		Hit(cones[0], car);
		Engine.Run();
		Assert.Equal("Contact : 1 / 5", cone_counter.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
		Assert.True(Playing("flip_2"));
		Assert.False(warning.activeSelf);
		Hit(cones[1], car);
		Hit(cones[2], car);
		Engine.Run();
		Assert.True(warning.activeSelf);
		// A velocity other than zero makes it visible that the fourth contact stops the car.
		car.rigidbody.velocity = new Vector3(0, 0, 9);
		// The fourth contact opens the offer and freezes time at once, without an Engine.Run.
		Hit(cones[3], car);
		Assert.True(cone_offer.activeSelf);
		Assert.True(Time.timeScale < 1e-6f);
		Assert.Equal(Vector3.zero, car.rigidbody.velocity);
		checkpoints.not_now();
		Assert.False(cone_offer.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(fail.activeSelf);
		// With the limit still 5, the fifth distinct contact brings up the fail dialog.
		Hit(cones[4], car);
		Assert.True(fail.activeSelf);
	}

	[Fact]
	public void The_cone_offer_gives_one_more_for_a_video_and_five_for_a_purchase_kept_for_later_scenes()
	{
		Course();
		Engine.Run();
		checkpoints.show_inapp_purchase();
		// The video adds one cone, 5 becomes 6, and the offer closes.
		checkpoints.show_video_ad();
		Assert.Equal(6, checkpoints.max_allowed_destroyed);
		Assert.False(cone_offer.activeSelf);
		// While the purchase is unpaid it is only logged, and the limit stays at 6.
		checkpoints.add_cone_counter();
		Assert.Contains("AndroidInAppPurchases.PurchaseItem: police.story.line.rest.cone.counter unpaid", log);
		Assert.Equal(6, checkpoints.max_allowed_destroyed);
		TorlaRa.AndroidInAppPurchases.paidForTest = true;
		checkpoints.show_inapp_purchase();
		// Once the purchase is paid it adds five: 6 + 5 = 11.
		checkpoints.add_cone_counter();
		Assert.Equal(11, checkpoints.max_allowed_destroyed);
		Assert.False(cone_offer.activeSelf);
		Level("Level1", true);
		GameObject[] cones = { Cone(), Cone(), Cone(), Cone(), Cone(), Cone(), Cone(), Cone(), Cone() };
		Engine.Run();
		// After reloading with prefs kept, the limit is 10, which is 5 + 5: the purchase carries
		// over and the video's one extra cone does not.
		Assert.Equal(10, checkpoints.max_allowed_destroyed);
		// Nine contacts stay below the limit of 10, so no offer opens and time keeps running.
		foreach (GameObject cone in cones)
			Hit(cone, car);
		Assert.False(cone_offer.activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Leaving_the_course_end_completes_the_level_4_seconds_later()
	{
		Course();
		Engine.Run(3);
		Enter(ending, car, "OnTriggerExit");
		// A second exit must not add a second set of inputs to the list.
		Enter(ending, car, "OnTriggerExit");
		Assert.False(gp_buttons[1].activeSelf);
		Assert.Equal(new[] { "HandBrakeDown", "SteerRightDown" }, main.got);
		Assert.True(ending.transform.GetChild(0).gameObject.activeSelf);
		// The level completes between 3.9 and 4.1 seconds after the exit.
		Engine.Run(3.9f);
		Assert.False(complete.activeSelf);
		Engine.Run(0.2f);
		Assert.True(complete.activeSelf);
	}

	[Fact]
	public void The_arrow_faces_the_course_entrance_then_the_course_end()
	{
		Course();
		entrance.transform.position = new Vector3(10, 0, 0);
		ending.transform.position = new Vector3(0, 0, -10);
		Engine.Run();
		// For an arrow at the origin, a target at (10, 0, 0) gives yaw 90 and one at (0, 0, -10)
		// gives yaw 180.
		Assert.Equal(90, arrow.transform.eulerAngles.y, 2);
		arrow.change_Objective_Run_Time(1);
		// Moving the entrance after the switch checks that the arrow now follows the ending
		// instead.
		entrance.transform.position = new Vector3(0, 10, 0);
		Engine.Run();
		Assert.Equal(180, arrow.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void Level3_and_Level5_arrows_take_their_targets()
	{
		Level("Level3");
		Simple_Objective_LookAt car_arrow = Make("Arrow").With<Simple_Objective_LookAt>(), dog_arrow = Make("Dog arrow").With<Simple_Objective_LookAt>();
		dog_arrow.level_3_culp_change();
		Engine.Run();
		Assert.Equal("Run Away Car", car_arrow.target.name);
		Assert.Equal("Runner_Boy", dog_arrow.target.name);
		Level("Level5");
		Make("Bus_parker_police_station");
		Make("Bus_parker_object");
		car_arrow = Make("Arrow").With<Simple_Objective_LookAt>();
		car_arrow.change_level_target_5();
		Assert.Equal("Bus_parker_police_station", car_arrow.target.name);
		car_arrow.change_level_target_5_2();
		Assert.Equal("Bus_parker_object", car_arrow.target.name);
	}

	[Fact]
	public void The_culprit_camera_faces_its_target_each_frame()
	{
		Level("Level3");
		Culp_Camera_Look_At look = Make("Culp camera").With<Culp_Camera_Look_At>();
		look.looking_At = Make("Culprit").transform;
		look.looking_At.position = new Vector3(-5, 0, 0);
		Engine.Run();
		// For a camera at the origin, (-5, 0, 0) gives yaw 270 and (0, 0, 5) gives yaw 0,
		// recomputed on each run.
		Assert.Equal(270, look.transform.eulerAngles.y, 2);
		look.looking_At.position = new Vector3(0, 0, 5);
		Engine.Run();
		Assert.Equal(0, look.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void The_look_at_view_hides_the_HUD_and_cameras_and_skip_brings_them_back()
	{
		Play("Level7");
		Boy_Look look = Make("Look").With<Boy_Look>();
		look.look_at_my_boy = Make("Look view", null, false);
		look.skip = Make("Skip look", null, false);
		look.look_at_my_boy_function();
		Assert.True(look.look_at_my_boy.activeSelf && look.skip.activeSelf);
		// While the look view is shown, the HUD button and the main camera are off; skip_button
		// brings both back.
		Assert.False(gp_buttons[1].activeSelf || mainCam.activeSelf);
		look.skip_button();
		Assert.False(look.look_at_my_boy.activeSelf || look.skip.activeSelf);
		Assert.True(gp_buttons[1].activeSelf && mainCam.activeSelf);
	}
}
