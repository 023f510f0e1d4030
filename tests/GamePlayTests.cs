// GamePlay_Script, the level controller, on the HUD the levels hold.
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// These tests drive GamePlay_Script through gp and check the HUD objects, cameras, time scale,
/// PlayerPrefs keys and the logged ad and purchase calls.
/// </summary>
public class GamePlayTests : SceneTest
{
	[Fact]
	public void Level1_shows_its_objective_after_the_loading_screen_and_not_before()
	{
		Level("Level1");
		// The loading screen lasts between 2.4 and 2.6 seconds, and the objective appears only
		// after it.
		Engine.Run(2.4f);
		Assert.True(loading.activeSelf);
		Assert.False(gp_buttons[1].activeSelf);
		Assert.False(objective.activeSelf);
		Engine.Run(0.2f);
		Assert.False(loading.activeSelf);
		Assert.True(objective.activeSelf);
		Assert.Equal("Hurry to the obstacle course for your first test.", TextOf(objective));
	}

	[Theory]
	[InlineData("Level2", 18, "The camera has caught a person stealing stuff.")]
	[InlineData("Level3", 14, "Chase down the criminals")]
	[InlineData("Level4", 8, "You are to rescue all hostages")]
	[InlineData("Level6", 8, "Take the criminals to the next prison")]
	[InlineData("Level7", 8, "Catch the convict")]
	public void A_cut_scene_runs_between_the_loading_screen_and_the_objective(string level, float seconds, string text)
	{
		Level(level);
		Engine.Run(2.6f);
		Assert.True(cut_scene.enabled);
		Assert.False(mainCam.activeSelf);
		// The objective appears between 2.6 + seconds - 0.3 and 2.6 + seconds + 0.1; for Level2
		// that is between 20.3 and 20.7 seconds.
		Engine.Run(seconds - 0.3f);
		Assert.False(objective.activeSelf);
		Engine.Run(0.4f);
		Assert.True(objective.activeSelf);
		Assert.StartsWith(text, TextOf(objective));
		Assert.True(mainCam.activeSelf);
		Assert.False(gp_buttons[7].activeSelf);
	}

	[Fact]
	public void Level3_cut_scene_switches_its_cameras_at_4_8_and_10_seconds()
	{
		Level("Level3");
		GameObject[] cameras = { null, GameObject.Find("level_Start_Camera_1"), GameObject.Find("level_Start_Camera_2"), GameObject.Find("level_Start_Camera_3"), GameObject.Find("level_Start_Camera_4") };
		Engine.Run(2.6f);
		foreach (int on in new[] { 1, 2, 3, 4 })
		{
			for (int i = 1; i <= 4; i++)
				Assert.Equal(i == on, cameras[i].activeSelf);
			// Waits of 4, 4, 2 and 4 seconds switch cameras at 4, 8 and 10 seconds after 2.6; the
			// objective shows at 16.6, which is 2.6 + 14.
			Engine.Run(on == 3 ? 2 : 4);
		}
		Assert.True(objective.activeSelf);
		gp.Ok_dailoug_pressed();
		Assert.False(cameras[4].activeSelf);
	}

	[Fact]
	public void Skip_runs_the_cut_scene_three_times_faster_and_play_starts_at_normal_speed()
	{
		Level("Level6");
		Engine.Run(2.6f);
		gp.skip_button();
		Assert.False(gp_buttons[7].activeSelf);
		// At triple speed the 8-second cut scene takes 8 / 3, about 2.67 seconds; 0.1 is margin,
		// and the objective restores a time scale of 1.
		Engine.Run(8f / 3 + 0.1f);
		Assert.True(objective.activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Ok_on_Level2_starts_barking_and_the_thief_and_brings_the_buttons_back_after_3_seconds()
	{
		Level("Level2");
		// 21 seconds is past the objective's 20.3 to 20.7 window on Level2, so Ok closes an open
		// dialog.
		Engine.Run(21);
		gp.Ok_dailoug_pressed();
		Assert.False(objective.activeSelf);
		Assert.True(Playing("Dog_woof"));
		Assert.True(GameObject.Find("Thief").GetComponent<splineMove>().enabled);
		Assert.True(GameObject.Find("Culp_look_Camera").GetComponent<Camera>().enabled);
		// The buttons come back between 2.9 and 3.1 seconds after Ok, and the culprit camera turns
		// off with them.
		Engine.Run(2.9f);
		Assert.False(gp_buttons[1].activeSelf);
		Engine.Run(0.2f);
		Assert.True(gp_buttons[1].activeSelf);
		Assert.False(GameObject.Find("Culp_look_Camera").GetComponent<Camera>().enabled);
		gp.newDailoug_appear("Next objective");
		Assert.True(objective.activeSelf);
		Assert.Equal("Next objective", TextOf(objective));
	}

	[Fact]
	public void Ok_on_Level6_closes_the_cargo_door_and_starts_the_radar()
	{
		Level("Level6");
		Engine.Run(11);
		gp.Ok_dailoug_pressed();
		Assert.True(GameObject.Find("Cargo_Plane").GetComponent<Animator>().GetBool("close_cargo_door"));
		Assert.True(GameObject.Find("AircraftPropeller").GetComponent<RadarSystem>().enabled);
		// On Level6 the buttons come back between 0.9 and 1.1 seconds after Ok.
		Engine.Run(0.9f);
		Assert.False(gp_buttons[1].activeSelf);
		Engine.Run(0.2f);
		Assert.True(gp_buttons[1].activeSelf);
	}

	[Fact]
	public void Levels_without_a_delay_bring_their_buttons_back_the_next_frame()
	{
		Level("Level4");
		Engine.Run(11);
		gp.Ok_dailoug_pressed();
		Assert.True(Playing("police_siren"));
		Engine.Run();
		Assert.True(gp_buttons[8].activeSelf);
	}

	[Fact]
	public void Escape_pauses_and_resume_undoes_it()
	{
		Play("Level6");
		Input.SetKey(KeyCode.Escape, true);
		Engine.Run();
		Assert.True(pause.activeSelf);
		// GP being unfindable shows that pause hides it, since Find skips inactive objects.
		Assert.Null(GameObject.Find("GP"));
		Assert.False(gp_buttons[1].activeSelf);
		Assert.True(Time.timeScale < 1e-6f);
		Assert.False(GameObject.Find("AircraftPropeller").GetComponent<RadarSystem>().enabled);
		gp.resume_game_play();
		Assert.False(pause.activeSelf);
		Assert.True(GameObject.Find("GP").activeSelf);
		Assert.True(gp_buttons[1].activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(GameObject.Find("AircraftPropeller").GetComponent<RadarSystem>().enabled);
	}

	[Fact]
	public void Pause_stalls_waits_and_the_thief_until_resumed()
	{
		Level("Level2");
		Engine.Run(21);
		splineMove thief = GameObject.Find("Thief").GetComponent<splineMove>();
		// A waypoint at z = 100 gives the thief somewhere to go, so a standing thief shows the
		// pause holds it.
		thief.waypoints.Add(Make("waypoint").transform);
		thief.waypoints[0].position = new Vector3(0, 0, 100);
		gp.Ok_dailoug_pressed();
		gp.pause_game_play();
		// Ten seconds of pause, well past the 3-second return, still leave the buttons off and the
		// thief at the origin.
		Engine.Run(10);
		Assert.False(gp_buttons[1].activeSelf);
		Assert.True(Playing("Dog_woof"));
		Assert.Equal(Vector3.zero, thief.transform.position);
		gp.resume_game_play();
		Engine.Run(1);
		// One second after resume the thief has moved more than 4 units.
		Assert.True(thief.transform.position.z > 4);
	}

	[Fact]
	public void Completing_Level1_shows_one_dialog_unlocks_the_next_level_once_and_clears_the_checkpoint()
	{
		Play("Level1");
		PlayerPrefs.SetInt("check_point_system", 2);
		checkpoints.cone_destoryed = 3;
		gp.level_complete_dailoug();
		// A fail after a complete is ignored, so only the complete dialog and its sound appear.
		gp.level_fail_dailoug();
		Assert.True(complete.activeSelf);
		Assert.False(fail.activeSelf);
		Assert.True(Playing("Level_complete"));
		Assert.False(Playing("Level_fail"));
		Assert.Equal(2, PlayerPrefs.GetInt("unlockLevel"));
		Assert.False(PlayerPrefs.HasKey("check_point_system"));
		Assert.Equal(0, checkpoints.cone_destoryed);
		// One interstitial request is logged, and the Ads counter goes from unset to 1.
		Assert.Equal(new[] { "MelrovikAds.getInterestitial: AppLovinTag" }, log.FindAll(l => l.Contains("getInterestitial")));
		Assert.Equal(1, PlayerPrefs.GetInt("Ads"));
		Play("Level1", true);
		// Completing Level1 again with prefs kept leaves unlockLevel at 2.
		gp.level_complete_dailoug();
		Assert.Equal(2, PlayerPrefs.GetInt("unlockLevel"));
	}

	[Theory]
	[InlineData(5, "AppLovinTag")]
	[InlineData(1, "GamePlay")]
	[InlineData(7, "GamePlay1")]
	[InlineData(3, "GamePlay2")]
	[InlineData(9, "GamePlay3")]
	public void A_fail_shows_its_dialog_ignores_a_later_complete_and_Escape_and_the_Ads_counter_picks_the_interstitial(int ads, string tag)
	{
		Play("Level3");
		PlayerPrefs.SetInt("Ads", ads);
		gp.level_fail_dailoug();
		gp.level_complete_dailoug();
		Assert.True(fail.activeSelf && !complete.activeSelf && Playing("Level_fail") && Time.timeScale < 1e-6f);
		Assert.False(PlayerPrefs.HasKey("unlockLevel"));
		Assert.Contains("MelrovikAds.getInterestitial: " + tag, log);
		Assert.Equal(ads + 1, PlayerPrefs.GetInt("Ads"));
		Input.SetKey(KeyCode.Escape, true);
		Engine.Run();
		Assert.False(pause.activeSelf);
	}

	[Theory]
	[InlineData("Level1", true, false)]
	[InlineData("Level2", false, false)]
	[InlineData("Level3", false, true)]
	public void Restart_clears_the_keys_as_written_and_reloads_the_level(string level, bool checkpointKept, bool dogKept)
	{
		Play(level);
		PlayerPrefs.SetInt("check_point_system", 1);
		PlayerPrefs.SetString("1st_objective_clear", "true");
		PlayerPrefs.SetInt("dog_is_out", 1);
		checkpoints.max_allowed_destroyed = 6;
		gp.pause_game_play();
		gp.restart_game_play();
		Engine.Run();
		Assert.Equal(checkpointKept, PlayerPrefs.HasKey("check_point_system"));
		Assert.Equal(checkpointKept, PlayerPrefs.HasKey("1st_objective_clear"));
		Assert.Equal(dogKept, PlayerPrefs.HasKey("dog_is_out"));
		Assert.Equal(checkpointKept ? 6 : 5, checkpoints.max_allowed_destroyed);
		Assert.Equal(level, Application.loadedLevelName);
		Assert.Null(GameObject.Find("Gameplay Script"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Home_clears_all_keys_and_loads_the_main_menu()
	{
		Play("Level1");
		PlayerPrefs.SetInt("check_point_system", 1);
		PlayerPrefs.SetString("1st_objective_clear", "true");
		PlayerPrefs.SetInt("dog_is_out", 1);
		gp.pause_game_play();
		gp.home();
		Engine.Run();
		// Home removes all three keys regardless of level and restores normal time after pause.
		Assert.False(PlayerPrefs.HasKey("check_point_system") || PlayerPrefs.HasKey("1st_objective_clear") || PlayerPrefs.HasKey("dog_is_out"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Theory]
	[InlineData("Level1", "Level2")]
	[InlineData("Level2", "Level4")]
	[InlineData("Level4", "Level5")]
	[InlineData("Level5", "Level6")]
	[InlineData("Level6", "Level7")]
	[InlineData("Level7", "Level3")]
	[InlineData("Level3", "MainMenu")]
	public void Next_follows_the_level_order(string level, string next)
	{
		Level(level);
		gp.next_button_pressed();
		Engine.Run();
		Assert.Equal(next, Application.loadedLevelName);
	}

	[Fact]
	public void Next_loads_a_level_that_starts_at_normal_speed()
	{
		Play("Level1");
		gp.level_complete_dailoug();
		gp.next_button_pressed();
		Level("Level2", true);
		GameObject.Find("HudCamera").GetComponent<AudioScript>().enabled = false;
		// Time stays frozen from the complete dialog until the first frame of the loaded level.
		Assert.True(Time.timeScale < 1e-6f);
		Engine.Run();
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Siren_handbrake_and_camera_buttons_toggle_and_cycle()
	{
		Play("Level1");
		Assert.Same(siren_on, gp_buttons[8].GetComponent<Image>().sprite);
		gp.sound_siren();
		Assert.Same(siren_off, gp_buttons[8].GetComponent<Image>().sprite);
		Assert.False(Playing("police_siren"));
		Assert.False(lights.activeSelf);
		gp.sound_siren();
		Assert.True(Playing("police_siren"));
		Assert.True(lights.activeSelf);

		gp.handBrake();
		Assert.Same(HB_down, GameObject.Find("HB").GetComponent<Image>().sprite);
		gp.handBrake();
		Assert.Same(HB_up, GameObject.Find("HB").GetComponent<Image>().sprite);
		Assert.Equal(new[] { "HandBrakeDown", "HandBrakeUp" }, main.got);

		GameObject second = gp.second_camera, third = gp.third_camera;
		// The camera button cycles main, second, third, then main again.
		gp.change_camera_prespective();
		Assert.True(second.activeSelf && !mainCam.activeSelf);
		gp.change_camera_prespective();
		Assert.True(third.activeSelf && !second.activeSelf);
		gp.change_camera_prespective();
		Assert.True(mainCam.activeSelf && !third.activeSelf);

		gp.changeSelectedCar();
		gp.changeSelectedCar();
		// Each car change sends changeCar to the car and changeCars to the camera.
		Assert.Equal(new[] { "HandBrakeDown", "HandBrakeUp", "changeCar", "changeCar" }, main.got);
		Assert.Equal(2, cameraMessages.got.FindAll(m => m == "changeCars").Count);

		// Once the new cameras are active, the cycle reaches new_camera2 while the main camera
		// stays on.
		gp.new_cameras_are_active();
		gp.change_camera_prespective();
		Assert.True(gp.new_camera2.activeSelf);
		Assert.True(mainCam.activeSelf);
	}

	[Fact]
	public void The_boost_offer_freezes_play_and_unpaid_gives_nothing()
	{
		Play("Level2");
		gp.Show_inapp();
		Assert.True(offer.activeSelf);
		Assert.False(show_button.activeSelf);
		Assert.True(Time.timeScale < 1e-6f);
		// An unpaid purchase is only logged; the offer stays open, the speed stays 0.5 and no key
		// is stored.
		gp.boost_the_dog_in_app();
		Assert.Contains("AndroidInAppPurchases.PurchaseItem: police.story.line.dog.speed.increase unpaid", log);
		Assert.True(offer.activeSelf);
		Assert.Equal(0.5f, stick.playerSpeed);
		Assert.False(PlayerPrefs.HasKey("player_boosted"));
		gp.not_now();
		Assert.False(offer.activeSelf);
		Assert.True(show_button.activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void A_bought_boost_is_stored_and_applied_again_on_a_later_scene()
	{
		Play("Level2");
		gp.Show_inapp();
		TorlaRa.AndroidInAppPurchases.paidForTest = true;
		gp.boost_the_dog_in_app();
		// A paid boost is stored as 1, sets speed 3, closes the offer and unfreezes time; a later
		// scene applies it again.
		Assert.Equal(1, PlayerPrefs.GetInt("player_boosted"));
		Assert.Equal(3f, stick.playerSpeed);
		Assert.False(offer.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Play("Level7", true);
		Assert.Equal(3f, stick.playerSpeed);
	}

	[Fact]
	public void A_video_ad_boosts_this_scene_only()
	{
		Play("Level2");
		gp.Show_inapp();
		// The video sets speed 3 and stores nothing, so reloading Level2 with prefs kept brings
		// back 0.5.
		gp.show_video_ad();
		Assert.Equal(3f, stick.playerSpeed);
		Assert.False(offer.activeSelf || show_button.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Play("Level2", true);
		Assert.Equal(0.5f, stick.playerSpeed);
	}
}
