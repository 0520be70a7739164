/*
 * Builds the gameplay stage's objects for tests. Register puts the prefabs under their Resources
 * paths at once and registers three scenes by name and build index. It returns a GameplayScene
 * whose fields stay null until RBRGameplay is loaded and Build runs. Build makes the camera, HUD,
 * the Level Controller object with its scripts, the runner with its fire and animation parts, the
 * gauge, health icons and tutorial, and stores the objects tests inspect in public fields. The
 * optional callback runs after Build, so it can read and extend those fields. Hurt spawns an enemy
 * attack at the runner, so it needs the scene built first.
 */
using UnityEngine;

/// <summary>
/// The host's part for a stage: RBRLoading (the loading screen), and RBRGameplay, which it loads
/// additively, with the objects the stage's scripts touch as the scenes hold them, and the prefabs the
/// scripts load from Resources. RBRScore is left empty unless a test registers its own.
/// </summary>
public class GameplayScene
{
	/// <summary>
	/// All of these are null until RBRGameplay has been built, and a later load of that scene
	/// overwrites them with the new objects.
	/// </summary>
	public GameObject level, player, hud, ammo, currency, distanceLabel, portrait, pauseButton, pauseScreen;
	public GameObject tutorial, tutorialLabel, dreamBlack, melee, meleeCooldown;
	/// <summary>
	/// Each array holds three entries, one per power-up slot. Build hands these same array
	/// instances to PowerUpController, so the test and the controller see the same elements.
	/// </summary>
	public GameObject[] slotButtons = new GameObject[3], slotSprites = new GameObject[3];

	/// <summary>
	/// The component is looked up on every access; before Build runs, level is null and this throws
	/// NullReferenceException.
	/// </summary>
	public LevelController Level { get { return level.GetComponent<LevelController>(); } }
	public PlayerController Player { get { return player.GetComponent<PlayerController>(); } }

	/// <summary>Registers the scenes and prefabs; <paramref name="extra"/> adds objects to RBRGameplay.</summary>
	public static GameplayScene Register(System.Action<GameplayScene> extra = null)
	{
		// The instance exists before the scenes are registered so the RBRGameplay build lambda can
		// capture it and fill it in on load.
		GameplayScene scene = new GameplayScene();
		// Prefabs are registered now, not when a scene loads, so they exist before any scene
		// script asks for them.
		RegisterPrefabs();
		// The loader's screen list holds only the object named "loading screen".
		Engine.AddScene("RBRLoading", 2, () =>
		{
			GameObject screen = new GameObject("loading screen");
			new GameObject("loader").AddComponent<LoadingController>().objectsInScreen = new[] { screen };
		});
		// Build runs first so that extra sees every field already set.
		Engine.AddScene("RBRGameplay", 3, () =>
		{
			scene.Build();
			if (extra != null) extra(scene);
		});
		// RBRScore has an empty build; a test that needs score objects registers its own.
		Engine.AddScene("RBRScore", 4, () => { });
		return scene;
	}

	/// <summary>
	/// Adds a cube collider with equal edges; for example, a size of 2 gives a 2×2×2 box.
	/// </summary>
	static BoxCollider Box(GameObject go, float size)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(size, size, size);
		return box;
	}

	static void RegisterPrefabs()
	{
		// Two nested loops of four make 16 bullet prefabs, from projectile/bullet1_1 to
		// projectile/bullet4_4, each tagged "Player Bullet" with a 2-unit box.
		for (int w = 1; w <= 4; w++)
		{
			for (int l = 1; l <= 4; l++)
			{
				GameObject bullet = Host.Asset("projectile/bullet" + w + "_" + l, "Player Bullet");
				bullet.AddComponent<Bullet>();
				Box(bullet, 2);
			}
		}
		// Three flame and three melee prefabs. Flames deal 5 damage with a 4-unit box, and each
		// melee slash lasts 0.5 with a 30-unit box.
		for (int l = 1; l <= 3; l++)
		{
			GameObject flame = Host.Asset("projectile/flame_" + l, "Player Bullet");
			flame.AddComponent<Bullet>().damage = 5;
			Box(flame, 4);
			GameObject slash = Host.Asset("projectile/melee" + l, "Melee");
			slash.AddComponent<MeleeSlash>().duration = 0.5f;
			// GetComponent fetches the MeleeSlash added on the line above, because only its
			// duration was set through AddComponent's result.
			slash.GetComponent<MeleeSlash>().soundEffect = "Sound_Melee";
			Box(slash, 30);
		}
		// The hit effect gets the default tag and no components; it only needs to be loadable by
		// path.
		Host.Asset("projectile/effectMeleeHit");
	}

	/// <summary>
	/// With no parent the object sits at the scene root; the tag defaults to "Untagged".
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	static GameObject Label(string name, GameObject parent)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<tk2dTextMesh>();
		return go;
	}

	static GameObject Sprite(string name, GameObject parent)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<tk2dSprite>();
		// Unlike Host.Sprite, this helper also adds a Renderer.
		go.AddComponent<Renderer>();
		return go;
	}

	/// <summary>An enemy's attack of this power lands on the runner.</summary>
	public void Hurt(float power)
	{
		// Each call makes a new "attack" prefab with a 10-unit box and the given power, then
		// instantiates a copy at the runner's position, so player must be set.
		GameObject attack = Engine.Prefab("attack");
		attack.tag = "Enemy Attack";
		Box(attack, 10);
		attack.AddComponent<FieldEnemyAttacked>().attackPower = power;
		// Quaternion.Euler(0, 0, 0) is the identity rotation.
		Object.Instantiate(attack, player.transform.position, Quaternion.Euler(0, 0, 0));
	}

	void Build()
	{
		// The camera carries the MainCamera tag.
		Make("Main Camera", null, "MainCamera").AddComponent<Camera>();
		Make("UI Root", null, "UI Root");
		hud = Make("HUD");

		// The "Level Controller" object: its scripts start in this order.
		level = Make("Level Controller", null, "Level Controller");
		LevelController levelController = level.AddComponent<LevelController>();
		levelController.dreamLayer = Make("dream layer");
		// The dream black sprite sits at the scene root, not under the HUD, and fades through
		// AnimateAlpha.
		dreamBlack = Sprite("dream black", null);
		dreamBlack.AddComponent<AnimateAlpha>();
		levelController.dreamBlack = dreamBlack;
		level.AddComponent<ScoreCalculator>();

		// PowerUpController gets a fresh slot array, but the button and sprite arrays are the
		// test's own fields.
		PowerUpController powerUps = level.AddComponent<PowerUpController>();
		powerUps.powerUpSlots = new GameObject[3];
		powerUps.powerUpButtons = slotButtons;
		powerUps.powerUpSprites = slotSprites;
		// Take i = 0: this makes "slot1" under the HUD, "button1" under it with slot number 1, and
		// an "icon" sprite under the button. The slot numbers run 1–3 while the array indices run
		// 0–2.
		for (int i = 0; i < 3; i++)
		{
			powerUps.powerUpSlots[i] = Make("slot" + (i + 1), hud);
			slotButtons[i] = Make("button" + (i + 1), powerUps.powerUpSlots[i]);
			slotButtons[i].AddComponent<ButtonPowerUp>().slot = i + 1;
			slotSprites[i] = Sprite("icon", slotButtons[i]);
		}
		Make("fire button", hud).AddComponent<ButtonGamePlayFire>();
		Make("reload button", hud).AddComponent<ButtonGamePlayReload>();
		melee = Make("melee button", hud);
		melee.AddComponent<ButtonMelee>();
		powerUps.melee = melee;
		// The item gain effect is an unregistered prefab reference, not a scene object.
		powerUps.effectItemGain = Engine.Prefab("effect item gain");
		powerUps.textDoubleDamage = Make("double damage", hud);
		powerUps.textDoubleDamage.AddComponent<AnimateScale>();

		// The chained assignments put the same objects in UIController and in this class's fields,
		// so tests read exactly what the UI writes to.
		UIController ui = level.AddComponent<UIController>();
		ui.allUI = hud;
		ui.ammo = ammo = Label("ammo", hud);
		// The currency field holds the label named "score".
		ui.currency = currency = Label("score", hud);
		ui.screenBlink = Make("blink", hud);
		ui.statusPortrait = portrait = Sprite("portrait", hud);
		ui.labelStage = Label("stage", hud);
		// The stage label is created as a child of the indicator prefab, and StageIndicator gets a
		// reference to it.
		GameObject indicator = Engine.Prefab("stage indicator");
		indicator.AddComponent<StageIndicator>().stageLabel = Label("label", indicator);
		ui.stageIndicator = indicator;
		ui.pauseButton = pauseButton = Make("pause", hud);
		pauseButton.AddComponent<ButtonGamePlayPause>();
		ui.pauseScreen = pauseScreen = Make("pause screen", hud);
		Make("resume", pauseScreen).AddComponent<ButtonGamePlayResume>();

		// All 12 ground slots hold the same tile prefab; the tiles are spaced 40 apart.
		GroundSpawner ground = level.AddComponent<GroundSpawner>();
		ground.groundDistance = 40;
		GameObject tile = Engine.Prefab("ground");
		tile.AddComponent<tk2dSprite>();
		tile.AddComponent<GroundScroll>();
		ground.objGrounds = new GameObject[12];
		for (int i = 0; i < 12; i++) ground.objGrounds[i] = tile;

		CloudSpawner clouds = level.AddComponent<CloudSpawner>();
		clouds.cloudCooldown = 50;
		clouds.objCloud = Engine.Prefab("cloud");
		clouds.objCloud.AddComponent<CloudController>();

		// The runner.
		player = Make("Player", null, "Player Object");
		// The runner has a 10-unit box and the "Player Object" tag.
		Box(player, 10);
		PlayerController runner = player.AddComponent<PlayerController>();
		runner.playerPosition = 0;
		PlayerFire fire = player.AddComponent<PlayerFire>();
		fire.objGun = Make("gun", player);
		fire.objMuzzleFlash = Engine.Prefab("muzzle flash");
		fire.objMuzzleLight = Engine.Prefab("muzzle light");
		// The melee icon and the cooldown label live under the HUD, not under the player.
		fire.spriteMelee = Sprite("melee icon", hud);
		fire.labelCooldown = meleeCooldown = Label("melee cooldown", hud);
		fire.meleeFirePause = 0.5f;
		PlayerAnimation animation = player.AddComponent<PlayerAnimation>();
		animation.playerSprite = Make("player sprite", player);
		// There are two clips: the run with 8 frames and melee1 with 7 frames. The run clip starts
		// playing during the build.
		tk2dAnimatedSprite clips = animation.playerSprite.AddComponent<tk2dAnimatedSprite>();
		clips.clipNames = new[] { "PlayerRunNormal", "PlayerMelee1" };
		clips.clipFrames = new[]
		{
			new[] { "player_run1", "player_run2", "player_run3", "player_run4", "player_run5", "player_run6", "player_run7", "player_run8" },
			new[] { "melee1_1", "melee1_2", "melee1_3", "melee1_4", "melee1_5", "melee1_6", "melee1_7" }
		};
		clips.Play("PlayerRunNormal");
		animation.weaponObj = Make("weapon", player);
		animation.weaponSprite = Sprite("weapon sprite", animation.weaponObj);
		animation.cosmeticHeadgearObj = Make("headgear", player);
		animation.cosmeticHeadgearSprite = Sprite("headgear sprite", animation.cosmeticHeadgearObj);

		// The gauge (its script on the level object, where the spawner hands it the boss) and health icons.
		DistanceIndicator gauge = level.AddComponent<DistanceIndicator>();
		GameObject gaugeUI = Make("gauge", hud);
		// The gauge gets the level and player GameObjects themselves, not their components.
		gauge.levelController = level;
		gauge.objPlayer = player;
		gauge.indicatorPoint = Make("point", gaugeUI);
		gauge.indicatorBar = Make("bar", gaugeUI);
		gauge.indicatorLabel = distanceLabel = Label("distance", gaugeUI);
		gauge.bossHead = Sprite("boss head", gaugeUI);
		gauge.bossHealthFill = Make("boss fill", gaugeUI);
		gauge.bossHealthBar = Make("boss bar", gaugeUI);
		gauge.bossHealthBG = Make("boss bg", gaugeUI);
		// Three health icons go under the HUD, with healthNum 1, 2 and 3.
		for (int i = 1; i <= 3; i++) Sprite("health" + i, hud).AddComponent<HealthUI>().healthNum = i;

		// The tutorial controller and its tutorial object both sit under the HUD. The object holds
		// two tutorial sprites, a text label and a resume button.
		TutorialController help = Make("tutorial controller", hud).AddComponent<TutorialController>();
		help.objTutorial = tutorial = Make("tutorial", hud);
		help.spriteTutorials = new[] { Sprite("tutorial1", tutorial), Sprite("tutorial2", tutorial) };
		help.labelTutorial = tutorialLabel = Label("tutorial text", tutorial);
		// The tutorial's resume button uses the same ButtonGamePlayResume script as the pause
		// screen's.
		Make("tutorial resume", tutorial).AddComponent<ButtonGamePlayResume>();
	}
}
