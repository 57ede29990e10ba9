// One test for each thing the game does, played through the scenes that host/ builds and the lines that it runs,
// and the rules that those rest on.
using System.Reflection;
using CompleteProject;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.ImageEffects;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for each test and disposes it after the test. Tests run one at a
/// time because Engine, Time, the preferences file and the static fields reset below are shared by
/// all of them.
/// </summary>
public class GameTests : IDisposable
{
	const string prefsFile = "PlayerPrefs.txt";
	/// <summary>
	/// The working folder's real preferences are read before the constructor deletes them, and
	/// Dispose writes them back. If there were none, Dispose leaves no file.
	/// </summary>
	readonly string savedPrefs = File.Exists(prefsFile) ? File.ReadAllText(prefsFile) : null;
	readonly RuntimePlatform platform = Application.platform;
	/// <summary>
	/// Collects every engine line of the test. Run returns only the slice added by its own lines.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	// Each test starts as the game does: no saved preferences, time running, no health items and the store not yet up.
	public GameTests()
	{
		File.Delete(prefsFile);
		Engine.Out = output;
		Engine.quit = false;
		Time.timeScale = 1;
		// Static fields outlive scene loads, since a load only clears the object list, so each one
		// is put back by hand.
		healthUp.healthCount = 0;
		StandInStore.approves = false;
		// Clearing Purchaser's private static controller by reflection makes every test start with
		// the store not yet initialized.
		typeof(Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Host.Register();
	}

	public void Dispose()
	{
		Application.platform = platform;
		File.Delete(prefsFile);
		if (savedPrefs != null)
			File.WriteAllText(prefsFile, savedPrefs);
	}

	/// <summary>
	/// LoadScene only sets the pending index. This frame clears, builds and wakes the scene and
	/// runs Start.
	/// </summary>
	static void Load(int scene)
	{
		SceneManager.LoadScene(scene);
		Engine.Frame();
	}

	// Runs host lines and returns what the stand-in wrote meanwhile.
	string Run(params string[] lines)
	{
		int from = output.GetStringBuilder().Length;
		foreach (var line in lines)
			Host.Do(line);
		// Host.Do runs the frames itself, so the slice also covers each line's frames.
		return output.ToString()[from..];
	}

	static GameObject Find(string name) => Engine.Find(name);
	static T Get<T>(string name) => Find(name).GetComponent<T>();
	static bool Shown(string name) => Find(name).activeSelf;
	static bool Anim(string name, string parameter) => Get<Animator>(name).GetBool(parameter);
	static float Fill(string name) => Get<Image>(name).fillAmount;
	static string Scene() => SceneManager.GetActiveScene().name;
	static string[] LevelsShown() => Enumerable.Range(0, 5).Where(i => Shown("Level" + i)).Select(i => "Level" + i).ToArray();
	/// <summary>
	/// Split yields one more piece than there are matches: two matches give three pieces, so the
	/// count is 2.
	/// </summary>
	static int Count(string text, string line) => text.Split(line).Length - 1;

	[Fact]
	public void Menu_swaps_panels_quits_and_Play_forgets_the_checkpoint()
	{
		PlayerPrefs.SetInt("checkPointPref", 2);
		Load(0);
		Assert.True(Shown("MenuPanel") && !Shown("OptionsPanel") && Shown("ContinueButton"));
		Assert.Contains("Menu: plays button", Run("Menu OnOptionsButton"));
		Assert.True(!Shown("MenuPanel") && Shown("OptionsPanel"));
		Run("Menu OnOptionsBackButton");
		Assert.True(Shown("MenuPanel") && !Shown("OptionsPanel"));
		Assert.Contains("Application: quits", Run("Menu OnQuitButton"));
		// Quit only sets the flag. Do still runs lines, so the test can go on to Play.
		Assert.True(Engine.quit);
		Run("Menu OnPlayButton");
		Assert.Equal("Game", Scene());
		Assert.False(PlayerPrefs.HasKey("checkPointPref"));
		Assert.Equal(new[] { "Level0" }, LevelsShown());
	}

	[Fact]
	public void Menu_shows_Continue_only_with_a_checkpoint_and_Continue_keeps_it()
	{
		Load(0);
		Assert.False(Shown("ContinueButton"));
		PlayerPrefs.SetInt("checkPointPref", 3);
		Load(0);
		Run("Menu OnContinueButton");
		Assert.Equal("Game", Scene());
		Assert.Equal(new[] { "Level3" }, LevelsShown());
	}

	[Fact]
	public void The_last_checkpoint_touched_is_saved_and_shown_and_the_game_starts_there()
	{
		Load(1);
		// Touching CheckPoint3 saves 3 and shows Level3 alone. Touching 4 and then 2 shows that
		// the last checkpoint touched wins, not the highest.
		Run("touch Player CheckPoint3");
		Assert.Equal(3, PlayerPrefs.GetInt("checkPointPref"));
		Assert.Equal(new[] { "Level3" }, LevelsShown());
		Run("touch Player CheckPoint4", "touch Player CheckPoint2");
		Assert.Equal(2, PlayerPrefs.GetInt("checkPointPref"));
		Assert.Equal(new[] { "Level2" }, LevelsShown());
		Run("touch Player CheckPoint4");
		// Reloading starts at the saved checkpoint 4. CheckPoint4 stands at (0, 0, 200) turned to
		// y 270, as the host placed it.
		Load(1);
		Assert.Equal(new[] { "Level4" }, LevelsShown());
		Assert.Equal(Find("CheckPoint4").transform.position, Find("Player").transform.position);
		Assert.Equal(Find("CheckPoint4").transform.eulerAngles, Find("Player").transform.eulerAngles);
		Run("touch Player GameOver");
		Assert.Equal("End", Scene());
	}

	[Fact]
	public void Shooting_aims_with_the_camera_while_standing_and_fires_along_the_bullet_point()
	{
		Load(1);
		Run("press Fire1");
		Assert.True(Anim("Player", "attack"));
		// One frame after the camera turns to y 90, the standing player copies it. The bullet
		// point takes the pivot's pitch of 30.
		Run("turn Camera 0 90 0", "turn Pivot 30 0 0");
		Assert.Equal(new Vector3(0, 90, 0), Find("Player").transform.eulerAngles);
		Assert.Equal(new Vector3(30, 90, 0), Find("BulletPoint").transform.eulerAngles);
		var shot = Run("Player Bullet");
		Assert.Contains("Player: plays spell", shot);
		Assert.Contains("Bullet(Clone): made at (0, 1.5, 0.5)", shot);
		// The force is the bullet point's forward for angles (30, 90, 0), which is (cos 30, -sin
		// 30, 0) = (0.866, -0.5, 0), scaled by 300 and rounded to two places by Vector3.ToString.
		Assert.Contains("Bullet(Clone): force (259.81, -150, 0)", shot);
		Find("Camera").transform.eulerAngles = new Vector3(0, 180, 0);
		// The move makes ThirdPersonCharacter.moving true in that frame's Update. That Update runs
		// ahead of PlayerAttack's because it was added to Player first. The camera's y 180, set
		// with no frame, is then not copied, and the player keeps 90.
		Run("move Player 0 0 5");
		Assert.Equal(90, Find("Player").transform.eulerAngles.y);
	}

	[Fact]
	public void A_bullet_is_removed_after_2_s_or_on_a_hit_leaving_a_hit_effect()
	{
		Load(1);
		// wait 1.9 runs 122 frames (121.6 rounded) and wait 0.1 runs another 6. The two checks
		// therefore fall on either side of 2 s after the shot.
		Run("Player Bullet", "wait 1.9");
		Assert.NotNull(Find("Bullet(Clone)"));
		Run("wait 0.1");
		Assert.Null(Find("Bullet(Clone)"));
		// The bullet is moved first, so the hit effect's position, (3, 1, 4), shows that the
		// effect is made where the bullet was.
		Run("Player Bullet", "move Bullet(Clone) 3 1 4", "hit Enemy Bullet(Clone)");
		Assert.Null(Find("Bullet(Clone)"));
		Assert.Equal(new Vector3(3, 1, 4), Find("HitEffect(Clone)").transform.position);
	}

	[Fact]
	public void The_tenth_enemy_bullet_that_hits_ends_the_game_through_the_clamp()
	{
		Load(1);
		Run("Enemy BulletAttack");
		for (int i = 0; i < 9; i++)
			Run("hit Player EnemyBullet(Clone)");
		Assert.True(Fill("HealthBar") > 0.09f && Time.timeScale == 1 && Shown("PauseButton"));
		Run("hit Player EnemyBullet(Clone)");
		Assert.True(Time.timeScale == 0 && !Shown("PauseButton") && Shown("GameOverPanel") && !Get<Image>("JoyStick").enabled);
	}

	[Fact]
	public void An_entering_enemy_bullet_shows_blood_and_the_last_one_shows_an_ad()
	{
		Load(1);
		Assert.Contains("BloodEffect: animator trigger show", Run("Enemy BulletAttack", "touch Player EnemyBullet(Clone)"));
		Assert.Equal(0.9f, Fill("HealthBar"));
		Assert.DoesNotContain("video ad", output.ToString());
		// Setting the bar to 0.1 by hand makes the next touch the last one without nine more
		// touches.
		Get<Image>("HealthBar").fillAmount = 0.1f;
		Assert.Contains("Advertisement: shows a video ad", Run("touch Player EnemyBullet(Clone)"));
		Assert.True(Time.timeScale == 0 && Shown("GameOverPanel"));
	}

	[Fact]
	public void The_enemy_fights_inside_its_trigger_and_dies_when_its_bar_empties()
	{
		Load(1);
		Run("touch Enemy Player");
		Assert.True(Anim("Enemy", "idle_combat") && Anim("Enemy", "attack_short_001") && !Anim("Enemy", "idle_normal"));
		// The enemy at (10, 0, 20) faces the player at the origin. atan2(-10, -20) is -153.4
		// degrees, which eulerAngles gives as 206.6 in [0, 360).
		Assert.Equal(206.6, Find("Enemy").transform.eulerAngles.y, 1);
		var spell = Run("Enemy BulletAttack");
		Assert.Contains("Enemy: plays enemySpell", spell);
		Assert.Contains("EnemyBullet(Clone): made at (10, 1.5, 19.5)", spell);
		Run("leave Enemy Player");
		Assert.True(!Anim("Enemy", "idle_combat") && !Anim("Enemy", "attack_short_001") && Anim("Enemy", "idle_normal"));
		for (int i = 0; i < 3; i++)
			Run("Player Bullet", "hit Enemy Bullet(Clone)");
		// The host set bulletHit to 4, so three hits leave exactly 0.25 and the fourth kills.
		Assert.True(Fill("EnemyHealthBar") == 0.25f && !Anim("Enemy", "dead"));
		Assert.Contains("Enemy: plays enemyDeath", Run("Player Bullet", "hit Enemy Bullet(Clone)"));
		Assert.True(Anim("Enemy", "dead") && !Get<CapsuleCollider>("Enemy").enabled);
		// wait 5.9 is 378 frames and wait 0.1 adds 6, so the checks bracket the removal 6 s after
		// the death.
		Run("wait 5.9");
		Assert.NotNull(Find("Enemy"));
		Run("wait 0.1");
		Assert.Null(Find("Enemy"));
	}

	[Fact]
	public void The_zombie_idles_walks_and_attacks_by_the_players_distance()
	{
		Load(1);
		Assert.True(Anim("Zombie", "isIdle"));
		// At (-10, 0, 35) the player is 5 away from the zombie at (-10, 0, 30), inside hitDist 10,
		// so the zombie walks. Half a second brings it to under 4 away.
		Run("move Player -10 0 35", "wait 0.5");
		Assert.True(Anim("Zombie", "isWalking") && !Anim("Zombie", "isIdle"));
		Assert.True(Vector3.Distance(Find("Zombie").transform.position, Find("Player").transform.position) < 4);
		Run("move Player -10 0 33");
		Assert.True(Anim("Zombie", "isAttacking") && !Anim("Zombie", "isWalking"));
		// At (0, 0, -20) the player is over 50 away, beyond hitDist, so the zombie idles again.
		Run("move Player 0 0 -20");
		Assert.True(Anim("Zombie", "isIdle") && !Anim("Zombie", "isAttacking"));
	}

	[Fact]
	public void The_zombie_chases_once_hit_strikes_and_dies_on_the_last_bullet()
	{
		Load(1);
		// The player at the origin is about 31.6 from the zombie (sqrt(10² + 30²)), beyond hitDist
		// 10, so the walking comes from the hit alone.
		Run("Player Bullet", "hit Zombie Bullet(Clone)");
		Assert.True(Anim("Zombie", "hit") && Anim("Zombie", "isWalking"));
		Assert.Contains("Zombie: plays zombieAttack", Run("Zombie kill"));
		Assert.True(Get<BoxCollider>("ZombieKillCollider").enabled);
		Run("Zombie killOff");
		Assert.False(Get<BoxCollider>("ZombieKillCollider").enabled);
		Assert.Contains("Zombie: plays zombieStep", Run("Zombie step"));
		Assert.Contains("Zombie: animator trigger hit", Run("Player Bullet", "hit Zombie Bullet(Clone)"));
		// BulletsHits is 3, so the third hit is the death, which plays no hit trigger.
		var death = Run("Player Bullet", "hit Zombie Bullet(Clone)");
		Assert.Contains("Zombie: plays zombieDeath", death);
		Assert.DoesNotContain("trigger hit", death);
		Assert.True(Anim("Zombie", "dead") && !Shown("ZombieKillCollider") && !Get<chase>("Zombie").enabled && !Get<CapsuleCollider>("Zombie").enabled);
		Run("wait 3");
		Assert.Null(Find("Zombie"));
	}

	[Fact]
	public void Health_items_are_counted_and_the_button_refills_the_bar_while_any_are_left()
	{
		Load(1);
		Get<Image>("HealthBar").fillAmount = 0.5f;
		Run("HealthButton OnHealthButton");
		// With the count at 0, as the constructor set it, the button leaves the bar at 0.5.
		Assert.Equal(0.5f, Fill("HealthBar"));
		var pick = Run("touch Player HealthItem");
		Assert.Contains("Player: plays pickup", pick);
		Assert.Contains("HealthItem: destroyed", pick);
		Assert.Contains("HealthCount: text 1", pick);
		Run("HealthButton OnHealthButton");
		Assert.Equal(1f, Fill("HealthBar"));
		Assert.Equal("0", Get<Text>("HealthCount").text);
	}

	[Fact]
	public void The_gate_stays_shut_until_the_key_is_picked()
	{
		Load(1);
		Assert.DoesNotContain("Gate", Run("touch Player Gate"));
		var pick = Run("touch Player key");
		Assert.Contains("key: plays keyPick", pick);
		Assert.Contains("Player: plays pickup", pick);
		Assert.Null(Find("key"));
		Assert.Contains("Gate: plays door", Run("touch Player Gate"));
		Assert.True(Anim("Gate", "open") && !Get<BoxCollider>("Gate").enabled);
	}

	[Fact]
	public void Pause_stops_time_and_hides_the_controls_until_resumed_and_home_or_restart_run_it_again()
	{
		Load(1);
		Run("HUD PauseButton");
		Assert.True(Time.timeScale == 0 && !Shown("PauseButton") && Shown("PausePanel") && !Get<Image>("TouchRotate").enabled);
		Run("HUD ClosePauseButton");
		Assert.True(Time.timeScale == 1 && Shown("PauseButton") && !Shown("PausePanel") && Get<Image>("TouchRotate").enabled);
		Assert.Contains("scene 1 Game loaded", Run("HUD PauseButton", "HUD RestartButton"));
		Assert.Equal(1, Time.timeScale);
		Run("HUD PauseButton", "HUD HomeButton");
		Assert.True(Scene() == "Menu" && Time.timeScale == 1);
	}

	[Fact]
	public void The_camera_button_swaps_the_rigs_starting_on_free_look()
	{
		Load(1);
		bool FreeLook() => Get<FreeLookCam>("CameraRig").enabled && !Get<AutoCam>("CameraRig").enabled && Get<Image>("CameraButton").sprite.name == "freeLookCam";
		Assert.True(FreeLook());
		Run("CameraButton CamSwitch");
		Assert.True(!Get<FreeLookCam>("CameraRig").enabled && Get<AutoCam>("CameraRig").enabled && Get<Image>("CameraButton").sprite.name == "autoCam");
		Run("CameraButton CamSwitch");
		Assert.True(FreeLook());
	}

	[Fact]
	public void The_image_effects_are_on_only_when_the_saved_quality_is_not_0()
	{
		Load(1);
		Assert.False(Get<BloomOptimized>("Camera").enabled || Get<Antialiasing>("Camera").enabled);
		PlayerPrefs.SetFloat("qual", 1);
		Load(1);
		Assert.True(Get<BloomOptimized>("Camera").enabled && Get<Antialiasing>("Camera").enabled);
	}

	[Fact]
	public void The_crosshair_animates_every_5_s()
	{
		Load(1);
		// wait 4.9 is 314 frames, short of 5 s. Six more frames pass the mark, and the next 5 s
		// bring exactly one more trigger.
		Assert.Equal(0, Count(Run("wait 4.9"), "Crosshair: animator trigger anim"));
		Assert.Equal(1, Count(Run("wait 0.1"), "Crosshair: animator trigger anim"));
		Assert.Equal(1, Count(Run("wait 5"), "Crosshair: animator trigger anim"));
	}

	// Features that come down to one thing that the player sees or hears.
	[Theory]
	[InlineData(1, "Player Foot", "Player: plays footstep")]
	[InlineData(1, "FlyButton OnFlyButton", "Player: force (0, 500, 0)")]
	[InlineData(1, "wait 0.2", "Fps: label FPS :64")]
	[InlineData(1, "show Ads", "Advertisement: initialised")]
	[InlineData(1, "Ads showVideoAd", "Advertisement: shows a video ad")]
	[InlineData(2, "End OnRateUsButtonDown", "Application: opens market://details?id=")]
	[InlineData(2, "End OnMoreApps", "Application: opens market://details?id=")]
	public void A_line_is_seen_or_heard(int scene, string line, string seen)
	{
		Load(scene);
		Run(line);
		// The whole output since the constructor is searched, so lines written while loading count
		// too; show Ads only adds a frame. At 64 frames a second, the Fps label reads 64.
		Assert.Contains(seen, output.ToString());
	}

	[Fact]
	public void The_install_popup_shows_12_s_after_the_start_and_again_after_closing()
	{
		Load(0);
		Run("wait 11.9");
		Assert.False(Shown("InstallPopup"));
		Run("wait 0.1");
		Assert.True(Shown("InstallPopup"));
		Run("RateUs CloseButton");
		Assert.False(Shown("InstallPopup"));
		Run("wait 12");
		Assert.True(Shown("InstallPopup"));
		// Every public RateUs method whose name starts with Install, plus the two market buttons,
		// must open a market link.
		var buttons = typeof(RateUs).GetMethods().Where(m => m.Name.StartsWith("Install")).Select(m => m.Name).Append("OnRateUsButtonDown").Append("OnMoreApps");
		Assert.All(buttons, button => Assert.Contains("Application: opens market://details?id=", Run("RateUs " + button)));
	}

	[Fact]
	public void The_end_screen_forgets_the_checkpoint_and_goes_home()
	{
		PlayerPrefs.SetInt("checkPointPref", 2);
		Load(2);
		Assert.False(PlayerPrefs.HasKey("checkPointPref"));
		Run("End OnHomeButton");
		Assert.Equal("Menu", Scene());
	}

	[Fact]
	public void The_store_answers_unpaid_and_logs_buying_or_restoring_before_it_is_up()
	{
		Load(0);
		Assert.False(Shown("RestoreButton"));
		// SendMessage runs no frame, and the store answers one frame after Initialize, so both
		// calls meet a store that is not yet up.
		Find("Store").SendMessage("BuyRemoveAdsButton");
		Find("Store").SendMessage("RestorePurchases");
		Assert.Contains("BuyProductID FAIL. Not initialized.", output.ToString());
		Assert.Contains("RestorePurchases FAIL. Not initialized.", output.ToString());
		// show Store only spends a frame, in which the store answers. Every purchase after it is
		// declined, since approves is false.
		var bought = Run("show Store", "Store BuyRemoveAdsButton", "Store BuyConsumable", "Store BuyNonConsumable", "Store BuySubscription");
		Assert.Equal(4, Count(bought, "PurchaseFailureReason: PaymentDeclined"));
		Assert.Contains("Product: 'removeadsfantasyfight'", bought);
		Assert.True(Shown("RemoveAdsButton") && !PlayerPrefs.HasKey("Bought_"));
		// Restoring is refused on this platform. Once the platform is set to IPhonePlayer, the
		// store's callback reports true.
		Assert.Contains("Not supported on this platform", Run("Store RestorePurchases"));
		Application.platform = RuntimePlatform.IPhonePlayer;
		Assert.Contains("RestorePurchases continuing: True", Run("Store RestorePurchases"));
	}

	[Fact]
	public void An_approved_remove_ads_purchase_hides_the_button_now_and_at_the_next_start()
	{
		Load(0);
		StandInStore.approves = true;
		Run("show Store", "Store BuyRemoveAdsButton");
		Assert.False(Shown("RemoveAdsButton"));
		Load(0);
		Assert.False(Shown("RemoveAdsButton"));
	}
}
