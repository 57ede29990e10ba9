// The start: does the engine's part. It builds the game's three scenes out of the real scripts, loads the menu and
// runs the lines typed on its input, one frame after each line (see README.md).
using System.Globalization;
using CompleteProject;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.ImageEffects;

public static class Host
{
	/// <summary>
	/// LoadScene only marks index 0 as pending; the first Engine.Frame clears the scene, builds the
	/// menu, wakes it and runs Start. The loop stops at the end of input or once Application.Quit
	/// has set Engine.quit.
	/// </summary>
	public static void Main()
	{
		Register();
		SceneManager.LoadScene(0);
		Engine.Frame();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Do(line);
	}

	/// <summary>
	/// Each build index gets the method that builds its objects. SceneManager clears the scene and
	/// calls that method when a load of the index or name comes due. Tests call this too, in place
	/// of Main.
	/// </summary>
	public static void Register()
	{
		SceneManager.Register(0, "Menu", Menu);
		SceneManager.Register(1, "Game", Game);
		SceneManager.Register(2, "End", End);
	}

	// One line of input: what the engine or the player does, then the frames that it takes.
	public static void Do(string line)
	{
		// Runs of spaces are dropped. An empty or blank line therefore has no words,
		// FirstOrDefault gives null, and the line ends in the default case as unknown.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Looks up by exact name and takes the first match in scene order. With several copies of
		// one prefab, the oldest one still in the scene is used.
		GameObject Named(int i) => Engine.Find(words[i]) ?? throw new ArgumentException("no object named " + words[i] + " in the scene");
		// Invariant culture, so 0.5 parses with a dot on any machine. A malformed number throws
		// FormatException, which the catch below reports.
		float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
		Vector3 Numbers() => new Vector3(Number(2), Number(3), Number(4));
		int frames = 1;
		try {
			switch (words.FirstOrDefault()) {
			// The fixed verbs are tried first, and each needs its exact word count. Any other
			// two-word line falls to the catch-all below, so "touch Player" sends a message named
			// Player to an object named touch.
			case "touch" or "leave" or "hit" when words.Length == 3:
				// touch and leave send the trigger messages with the other object's collider. hit
				// sends OnCollisionEnter, which Engine.Contact pairs with a Collision instead.
				var message = words[0] == "touch" ? "OnTriggerEnter" : words[0] == "leave" ? "OnTriggerExit" : "OnCollisionEnter";
				if (!Engine.Contact(message, Named(1), Named(2)))
					Engine.Out.WriteLine(words[1] + " and " + words[2] + " cannot meet: one is hidden or has no collider on");
				break;
			case "press" when words.Length == 2:
				Input.Press(words[1]);
				break;
			case "wait" when words.Length == 2:
				// Seconds become whole frames of 1/64 s: wait 0.5 runs 32 frames and wait 0.1 runs
				// 6 (6.4 rounded). A zero wait, or one under half a frame, runs none, because the
				// loop below needs frames above 0.
				frames = (int)MathF.Round(Number(1) / Engine.frameTime);
				break;
			case "move" when words.Length == 5:
				Named(1).transform.position = Numbers();
				break;
			case "turn" when words.Length == 5:
				Named(1).transform.eulerAngles = Numbers();
				break;
			case "show" when words.Length == 2:
				var t = Named(1).transform;
				Engine.Out.WriteLine(words[1] + ": at " + t.position + ", angles " + t.eulerAngles + (t.gameObject.activeSelf ? ", active" : ", inactive"));
				break;
			// Any other two-word line is OBJECT METHOD. The method runs on every script of that
			// object that has it, and the engine writes a no-receiver line if none does.
			case not null when words.Length == 2:
				Named(0).SendMessage(words[1]);
				break;
			default:
				throw new ArgumentException("unknown line: " + line);
			}
		} catch (Exception e) when (e is ArgumentException or FormatException) {
			Engine.Out.WriteLine(e.Message);
			return;
		}
		for (; frames > 0; frames--)
			Engine.Frame();
	}

	/// <summary>
	/// T is added after the listed types, so the components are Transform, then the others in
	/// order, then T. Messages reach the scripts in this order.
	/// </summary>
	static T Add<T>(string name, params Type[] others) where T : Component => new GameObject(name, others).AddComponent<T>();

	static GameObject Thing(string name, string tag = "Untagged") => new GameObject(name, typeof(BoxCollider)) { tag = tag };

	static T Art<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

	static void Menu()
	{
		var menu = Add<MenuScene>("Menu", typeof(AudioSource));
		menu.menuPanel = new GameObject("MenuPanel");
		menu.optionsPanel = new GameObject("OptionsPanel");
		menu.continueButton = new GameObject("ContinueButton");
		menu.buttonSound = Art<AudioClip>("button");
		var store = Add<Purchaser>("Store");
		store.RemoveAdsButton = new GameObject("RemoveAdsButton");
		store.purchaseRestoreButton = new GameObject("RestoreButton");
		Add<RateUs>("RateUs").gameInstall = new GameObject("InstallPopup");
	}

	static void Game()
	{
		var player = Add<ThirdPersonCharacter>("Player", typeof(Animator), typeof(AudioSource), typeof(Rigidbody), typeof(CapsuleCollider)).gameObject;
		player.tag = "Player";
		var attack = player.AddComponent<PlayerAttack>();
		player.AddComponent<PlayerGameFinish>();
		player.AddComponent<FootSteps>().FootSound = Art<AudioClip>("footstep");
		attack.BulletPoint = new GameObject("BulletPoint").transform;
		attack.BulletPoint.position = new Vector3(0, 1.5f, 0.5f);
		// Prefab takes the bullet out of the scene, so Find and the frame loop never reach the
		// template. Only its Instantiate copies, named Bullet(Clone), act.
		var bullet = Engine.Prefab(Add<Bullet>("Bullet", typeof(Rigidbody), typeof(BoxCollider)).gameObject);
		bullet.tag = "Bullet";
		bullet.GetComponent<Bullet>().Hitpref = Engine.Prefab(new GameObject("HitEffect"));
		attack.Bulletprefab = bullet.GetComponent<Rigidbody>();
		var rig = new GameObject("CameraRig", typeof(AutoCam), typeof(FreeLookCam));
		attack.camPivot = new GameObject("Pivot").transform;
		attack.Cam = Add<camQuality>("Camera", typeof(BloomOptimized), typeof(Antialiasing)).transform;
		attack.healthBar = Add<Image>("HealthBar");
		attack.spell = Art<AudioClip>("spell");
		attack.healthPick = Art<AudioClip>("pickup");
		attack.bloodAnim = Add<Animator>("BloodEffect");

		var levels = Add<levelmanage>("LevelManager");
		levels.Player = player.transform;
		// There are five levels, Level0 to Level4, but four checkpoints, CheckPoint1 to
		// CheckPoint4, so checkPoints[i] is CheckPoint(i + 1).
		levels.levels = Enumerable.Range(0, 5).Select(i => new GameObject("Level" + i)).ToArray();
		levels.checkPoints = Enumerable.Range(1, 4).Select(i => Thing("CheckPoint" + i).transform).ToArray();
		for (int i = 0; i < 4; i++) {
			// CheckPoint(i + 1) stands at z = 50(i + 1), turned 90·i degrees about y. CheckPoint4
			// is therefore at (0, 0, 200) facing y 270.
			levels.checkPoints[i].position = new Vector3(0, 0, 50 * (i + 1));
			levels.checkPoints[i].eulerAngles = new Vector3(0, 90 * i, 0);
		}
		Thing("GameOver").transform.position = new Vector3(0, 0, 250);

		var enemy = Add<Enemy>("Enemy", typeof(Animator), typeof(AudioSource), typeof(CapsuleCollider));
		enemy.gameObject.tag = "Enemy";
		enemy.transform.position = new Vector3(10, 0, 20);
		enemy.healthBar = Add<Image>("EnemyHealthBar");
		enemy.bulletHit = 4;
		enemy.enemyBulletPoint = new GameObject("EnemyBulletPoint").transform;
		enemy.enemyBulletPoint.position = new Vector3(10, 1.5f, 19.5f);
		var enemyBullet = Engine.Prefab(Thing("EnemyBullet", "EnemyBullet"));
		enemy.enemyBulletprefab = enemyBullet.AddComponent<Rigidbody>();
		enemy.fireSpell = Art<AudioClip>("enemySpell");
		enemy.dead = Art<AudioClip>("enemyDeath");

		var zombie = Add<chase>("Zombie", typeof(Animator), typeof(AudioSource), typeof(CapsuleCollider));
		zombie.transform.position = new Vector3(-10, 0, 30);
		zombie.player = player.transform;
		zombie.hitDist = 10;
		zombie.BulletsHits = 3;
		zombie.killCollider = Thing("ZombieKillCollider");
		zombie.attack = Art<AudioClip>("zombieAttack");
		zombie.footStep = Art<AudioClip>("zombieStep");
		zombie.die = Art<AudioClip>("zombieDeath");

		Thing("HealthItem", "health").transform.position = new Vector3(5, 0, 10);
		var gate = Add<GateOpen>("Gate", typeof(Animator), typeof(BoxCollider), typeof(AudioSource));
		gate.doorOpenSound = Art<AudioClip>("door");
		var key = Add<keyPick>("key", typeof(AudioSource), typeof(BoxCollider));
		key.gate = gate;
		key.KeyPickSound = Art<AudioClip>("keyPick");

		var pause = Add<Pause>("HUD");
		pause.pause = new GameObject("PauseButton");
		pause.pausePanel = new GameObject("PausePanel");
		pause.gameoverPanel = new GameObject("GameOverPanel");
		var controls = Add<PlayerUI_ControlsHide>("TouchControls");
		controls.JoyStickBG = Add<Image>("JoyStickBG");
		controls.JoyStick = Add<Image>("JoyStick");
		controls.Jump = Add<Image>("Jump");
		controls.TouchRotate = Add<Image>("TouchRotate");
		Add<healthUp>("HealthButton").healthCounttxt = Add<Text>("HealthCount");
		var cameraSwitch = Add<CameraSwitch>("CameraButton", typeof(Image));
		cameraSwitch.Camera = Art<Sprite>("autoCam");
		cameraSwitch.Camera2 = Art<Sprite>("freeLookCam");
		cameraSwitch.CamButton = cameraSwitch.GetComponent<Image>();
		cameraSwitch.MainCamParent = rig;
		cameraSwitch.Switch = true;
		Add<Fly>("FlyButton");
		Add<Fps>("Fps");
		Add<crossHairAnim>("Crosshair", typeof(Animator));
		Add<UnityAds>("Ads");
	}

	static void End() => Add<GameOverScene>("End");
}
