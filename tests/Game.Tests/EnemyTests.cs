/*
 * Exercises enemies, the spawner and bosses inside a running stage. Each test calls Begin, which
 * fills GameData and then builds every enemy prefab through Prefabs. It may add a boss, registers
 * the scene with or without the spawner, and runs the loading scene for three seconds. The spawner
 * callback copies the walkers array and pop-up prefab, so Prefabs has to fill them first. Tests
 * then either clone enemies with Spawn or let the spawner work. They step the engine until a
 * condition holds or a time limit passes, and read the ScoreCalculator, player health and
 * GameData.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Enemies, the spawner and bosses in a running stage. The enemy prefabs are built as the game's
/// Resources hold them: an "Enemy Object" with a tall box (the camera looks down y), its sprite, and
/// the effect, corpse and attack it leaves.
/// </summary>
public class EnemyTests : Host
{
	GameData data;
	/// <summary>
	/// Begin copies this into data.weapon, so a test that wants another gun sets it before calling
	/// Begin.
	/// </summary>
	int weapon = PlayerFire.WEAPON_HANDGUN;
	GameplayScene scene;
	/// <summary>
	/// Index i holds the prefab "walker" + (i + 1). The same array object goes to the spawner, and
	/// element 0 goes to the pop-up.
	/// </summary>
	GameObject[] walkers = new GameObject[8];
	/// <summary>
	/// Shared remains and effects. Zombie copies them into each enemy at call time, so they must be
	/// built before any Zombie call.
	/// </summary>
	GameObject death, corpse, attack, blood, popUp;

	static GameObject Prefab(string path, string tag = "Untagged", float box = 0, float height = 0)
	{
		GameObject go = Asset(path, tag);
		// A box of 0 adds no collider. A height of 0 gives a cube; box 10 with height 100 gives a
		// 10 x 100 x 10 box, tall along y.
		if (box > 0) go.AddComponent<BoxCollider>().size = new Vector3(box, height > 0 ? height : box, box);
		return go;
	}

	static GameObject Part(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Builds an enemy prefab with a width x 100 x width box and an animated sprite child. It
	/// copies the stats and the four shared effect prefabs into the T component. For example,
	/// Zombie&lt;Enemy&gt;("walker1", 20, 10, 1, 10) gives a walker that pays 10 when killed, the
	/// 10 the kill test expects in score and currency.
	/// </summary>
	T Zombie<T>(string path, float health, float speed, float power, int currency, string tag = "Enemy Object", float width = 10) where T : Enemy, new()
	{
		GameObject go = Prefab(path, tag, width, 100);
		T enemy = go.AddComponent<T>();
		enemy.zombieSprite = Part("sprite", go);
		enemy.zombieSprite.AddComponent<tk2dAnimatedSprite>();
		enemy.maxHealth = health;
		enemy.speed = speed;
		enemy.power = power;
		enemy.currency = currency;
		enemy.objDeath = death;
		enemy.objCorpse = corpse;
		enemy.objAttack = attack;
		enemy.objBloodSpatter = blood;
		return enemy;
	}

	void Prefabs()
	{
		// The effect prefabs come first because every Zombie call below reads death, corpse,
		// attack and blood.
		death = Prefab("effect death");
		death.AddComponent<FieldItemController>();
		death.AddComponent<AudioSource>();
		death.AddComponent<RandomAudioGenerator>().sounds = new[] { new AudioClip(), null, new AudioClip() };
		corpse = Prefab("corpse");
		corpse.AddComponent<FieldItemController>();
		corpse.AddComponent<tk2dSprite>();
		corpse.AddComponent<RandomSprite>().spriteName = new[] { "corpse_1", "corpse_2" };
		attack = Prefab("attack", "Enemy Attack", 10);
		attack.AddComponent<FieldEnemyAttacked>();
		blood = Prefab("blood");
		blood.AddComponent<FloatingObject>().duration = 0.3f;
		for (int i = 0; i < 8; i++) walkers[i] = Zombie<Enemy>("walker" + (i + 1), 20, 10, 1, 10).gameObject;
		// These prefabs are only loaded by path; no test here keeps a reference to them.
		foreach (int kind in new[] { 211, 212, 221, 231, 311, 312, 331, 741 }) Zombie<Enemy>("enemies/enemy_" + kind, 30, 12, 1, 20);
		Zombie<EnemyGrenadier>("enemies/enemy_321", 30, 12, 1, 20);
		// Health 1000 and power 0: it can hurt no one and pays no currency.
		Zombie<EnemyPowerUp>("enemy_powerUp", 1000, 5, 0, 0);
		// Only pickup types 1, 4 and 5 exist as prefabs in these tests.
		foreach (int type in new[] { 1, 4, 5 }) Prefab("floating/floating_" + type + "_1");
		popUp = Prefab("pop-up");
		// The pop-up releases the first walker prefab; deathTime is 1.
		popUp.AddComponent<EnemyPopUp>().objEnemy = walkers[0];
		popUp.GetComponent<EnemyPopUp>().deathTime = 1;
	}

	// A boss with its chapter's weapon: the ape's monkey, the gunner's minigun or the overlord's psychic.
	EnemyBoss Boss(string path, float health, int enrage)
	{
		// Bosses use the "Boss Object" tag and a 30-wide box, and pay 100. The path suffix picks
		// the gun: "KingKong" gets the monkey, "Boss" gets the minigun, and any other path gets
		// the psychic, which alone has a beam and no gun sprite. All three share one "enemy
		// bullet" prefab at speed 150.
		EnemyBoss boss = Zombie<EnemyBoss>(path, health, 10, 1, 100, "Boss Object", 30);
		boss.enrageHealth = enrage;
		GameObject root = boss.gameObject, gun = boss.objGun = Part("gun", root);
		GameObject bullet = Prefab("enemy bullet", "Untagged", 2);
		bullet.AddComponent<Bullet>().speed = 150;
		GameObject sprite = Part("gun sprite", gun), muzzle = Part("muzzle", gun);
		sprite.AddComponent<tk2dAnimatedSprite>();
		if (path.EndsWith("KingKong"))
		{
			EnemyMonkey monkey = gun.AddComponent<EnemyMonkey>();
			monkey.root = root; monkey.sprite = sprite; monkey.objBullet = bullet; monkey.muzzle = muzzle;
		}
		else if (path.EndsWith("Boss"))
		{
			EnemyMinigun minigun = gun.AddComponent<EnemyMinigun>();
			minigun.root = root; minigun.sprite = sprite; minigun.objBullet = bullet; minigun.muzzle = muzzle;
		}
		else
		{
			EnemyPsychic psychic = gun.AddComponent<EnemyPsychic>();
			psychic.root = root; psychic.objBullet = bullet; psychic.muzzle = muzzle;
			psychic.objBeam = Prefab("beam");
			psychic.objBeam.AddComponent<FloatingObject>().duration = 1;
		}
		return boss;
	}

	EnemyCharger Charger(float health)
	{
		// A charger hits for 12 and pays 30. It carries the "Charger" tag rather than "Enemy
		// Object", so tag searches for enemies skip it.
		EnemyCharger charger = Zombie<EnemyCharger>("enemies/enemy_521", health, 10, 12, 30, "Charger");
		charger.spriteExclamation = Prefab("exclamation");
		return charger;
	}

	// The spawner sits on the level object.
	void Spawner(GameplayScene s)
	{
		// The spawner gets the walkers array itself, not a copy, so later changes to its prefabs,
		// such as a raised maxHealth, reach the spawner too.
		EnemySpawner spawner = s.level.AddComponent<EnemySpawner>();
		spawner.walkers = walkers;
		spawner.objPopUp = popUp;
	}

	void Begin(int chapter, int level, int stage, bool spawner = true, string boss = null, float bossHealth = 0, int enrage = 0)
	{
		data = StartGame();
		data.chapter = chapter;
		data.level = level;
		data.stage = stage;
		data.weapon = weapon;
		// Upgrades 3 and 4 are bought at level 1.
		data.upgradeLevels[3] = 1;
		data.upgradeLevels[4] = 1;
		data.upgradeLevels[7] = 2; // a power-up zombie every 9 s
		// Prefabs must run before Boss, which calls Zombie, and before Register, whose spawner
		// callback reads walkers and popUp.
		Prefabs();
		if (boss != null) Boss(boss, bossHealth, enrage);
		// With spawner false the callback is null and no EnemySpawner is added, so only enemies a
		// test spawns itself appear.
		scene = GameplayScene.Register(spawner ? Spawner : null);
		Application.LoadLevel("RBRLoading");
		Engine.Run(3);
	}

	/// <summary>
	/// Looked up anew on each use from the level object the scene built.
	/// </summary>
	ScoreCalculator Score { get { return scene.level.GetComponent<ScoreCalculator>(); } }

	// Where the spawner puts an enemy in the middle lane.
	GameObject Spawn(GameObject prefab)
	{
		// Clones appear at z -120, and the tests wait for z to rise as they come on.
		return (GameObject)Object.Instantiate(prefab, new Vector3(0, 120, -120), Quaternion.identity);
	}

	void RunUntil(System.Func<bool> done, float seconds)
	{
		// Checks done before each step and takes at most seconds / frameTime steps. For example,
		// at a 0.02 s frame, 5 seconds allows 250 steps. A Destroyed Unity object compares equal
		// to null, so "walker == null" ends the loop once the enemy dies.
		for (int i = 0; i < seconds / Engine.frameTime && !done(); i++) Engine.Step();
	}

	/// <summary>
	/// The spawner is off, so the walker is the only enemy and only the runner's gun can kill it.
	/// One more step runs after it is gone before the remains and score are read.
	/// </summary>
	[Fact]
	public void AnEnemyShotDeadCountsAKillPaysAndLeavesItsRemains()
	{
		Begin(2, 1, 1, false);
		GameObject walker = Spawn(walkers[0]);
		RunUntil(() => walker == null, 5);
		Engine.Step();
		Assert.True(walker == null);
		Assert.NotNull(GameObject.Find("blood(Clone)"));
		Assert.Equal(1, Score.totalKillAmt);
		Assert.Equal(1, Score.killAmt);
		Assert.Equal(1, scene.Level.enemiesKilled);
		// The walker's currency of 10 becomes both the score and the currency label.
		Assert.Equal(10, Score.playerScore);
		Assert.Equal("10", Text(scene.currency));
		Assert.NotNull(GameObject.Find("effect death(Clone)").GetComponent<AudioSource>().playing);
		Assert.Contains(SpriteName(GameObject.Find("corpse(Clone)")), new[] { "corpse_1", "corpse_2" });
	}

	[Fact]
	public void AMeleeSlashKillsWhateverTheHealthLeft()
	{
		Begin(2, 1, 1, false);
		// The prefab is changed before cloning, so the clone starts with 1000 health. Only the
		// slash can then kill it within the test, yet the kill still counts and pays like a shot.
		walkers[0].GetComponent<Enemy>().maxHealth = 1000;
		Enemy walker = Spawn(walkers[0]).GetComponent<Enemy>();
		// The slash is pressed once the walker is within z -35.
		RunUntil(() => walker.transform.position.z > -35, 5);
		Engine.Send(scene.melee, "OnPress", true);
		Engine.Run(0.5f);
		Assert.True(walker == null);
		Assert.NotNull(GameObject.Find("projectile/effectMeleeHit(Clone)"));
		Assert.Equal(1, Score.totalKillAmt);
		Assert.Equal(10, Score.playerScore);
		Assert.Equal(40f, scene.Player.playerHealth);
	}

	[Fact]
	public void AnEnemyReachingThePlayerAttacksItAndBreaksTheCombo()
	{
		Begin(2, 1, 1, false);
		walkers[0].GetComponent<Enemy>().maxHealth = 1000;
		// Health 1000 lets the walker reach the player. Power 15 takes the player from 40 to 25.
		walkers[0].GetComponent<Enemy>().power = 15;
		// A streak of 7 is preset so that its reset to 0 by the attack shows.
		Score.killAmt = 7;
		GameObject walker = Spawn(walkers[0]);
		RunUntil(() => walker == null, 8);
		Engine.Step(3);
		Assert.Equal(25f, scene.Player.playerHealth);
		Assert.True(GameObject.Find("attack(Clone)").GetComponent<FieldEnemyAttacked>().attacked);
		Assert.Equal(0, Score.killAmt);
		Assert.Equal(0, Score.totalKillAmt);
		Assert.False(data.perfectRun);
	}

	[Theory]
	[InlineData(2, "enemies/enemy_221(Clone)", true)]
	[InlineData(3, "enemies/enemy_321(Clone)", false)]
	// Rows 2-2 (kinds 1, 22, pop-ups every 10 s, cap 12) and 2-3 (kinds 1, 32, no pop-ups, cap 9).
	public void TheSpawnerSpawnsTheKindsItsLevelTableNames(int stage, string third, bool popUps)
	{
		Begin(2, 1, stage);
		HashSet<string> seen = new HashSet<string>();
		int most = 0;
		for (int i = 0; i < 11 / Engine.frameTime; i++)
		{
			Engine.Step();
			GameObject[] alive = GameObject.FindGameObjectsWithTag("Enemy Object");
			most = System.Math.Max(most, alive.Length);
			foreach (GameObject go in alive) seen.Add(go.name);
		}
		Assert.Contains(third, seen);
		Assert.Contains("walker1(Clone)", seen);
		Assert.Contains("enemy_powerUp(Clone)", seen);
		// No name outside walkers 1 to 4, the stage's third kind and the power-up zombie may
		// appear.
		Assert.Empty(seen.Except(new[] { "walker1(Clone)", "walker2(Clone)", "walker3(Clone)", "walker4(Clone)", third, "enemy_powerUp(Clone)" }));
		Assert.InRange(most, 1, stage == 2 ? 12 : 9);
		// Sound_Zombie_1 is taken as the sign that a pop-up came out.
		Assert.Equal(popUps, AudioController.played.Contains("Sound_Zombie_1"));
	}

	[Theory]
	[InlineData(2, "enemies/enemyKingKong")]
	[InlineData(3, "enemies/enemyBoss")]
	[InlineData(4, "enemies/enemyOverlord")]
	public void AKilledBossWinsTheStageAndCountsOnce(int chapter, string boss)
	{
		// The shotgun's pellets land a frame apart, so the boss is hit again after its death. The
		// test checks that BossKilled still fires once and zombiesKilled stays 1.
		weapon = 13; // a shotgun: its pellets land a frame apart
		int kills = 0;
		Messenger.AddListener("BossKilled", () => kills++);
		// Boss with 60 health that enrages at 30, in stage 3-5 with the spawner on. The loop stops
		// once the score scene loads or after 30 seconds.
		Begin(chapter, 3, 5, true, boss, 60, 30);
		bool shot = false;
		for (int i = 0; i < 30 / Engine.frameTime && Application.loadedLevelName != "RBRScore"; i++)
		{
			Engine.Step();
			// At least one frame must show a boss bullet, which proves the boss's gun fired.
			shot |= GameObject.Find("enemy bullet(Clone)") != null;
		}
		Assert.True(shot);
		Assert.Equal("RBRScore", Application.loadedLevelName);
		Assert.True(data.levelSurvive);
		Assert.Equal(1, kills);
		Assert.Equal(1, data.zombiesKilled);
		// 100 is the boss's currency; the health bonus is read back from data.
		Assert.Equal(100 + 10 + data.healthBonus, data.playerScore);
	}

	[Fact]
	public void TheOverlordSwitchesGunAndBeamAndEnragesOnceWhenHurt()
	{
		int enraged = 0;
		// The boss starts at 1000 health and enrages at 900. After the three-second load it has
		// been shot below 1000 but not yet to 900.
		Begin(4, 3, 5, true, "enemies/enemyOverlord", 1000, 900);
		Messenger.AddListener("BossEnrage", () => enraged++);
		EnemyPsychic psychic = Object.FindObjectOfType<EnemyPsychic>();
		EnemyBoss boss = psychic.root.GetComponent<EnemyBoss>();
		GameObject head = GameObject.Find("boss head");
		Assert.True(psychic.gunIsActive);
		Assert.Equal(0, psychic.attackPhase);
		Assert.InRange(boss.health, 901, 999);
		Assert.Equal("boss_head_4", SpriteName(head));
		// The boss bar's fill scales on y with health / 1000, compared to 3 decimal places.
		Assert.Equal(boss.health / 1000, GameObject.Find("boss fill").transform.localScale.y, 3);

		// By 5 seconds in, the psychic has switched to its beam, phase 1, with the gun off. The
		// beam appears at the psychic.
		Engine.Run(5);
		Assert.Equal(1, psychic.attackPhase);
		Assert.False(psychic.gunIsActive);
		Assert.Equal(psychic.transform.position, GameObject.Find("beam(Clone)").transform.position);
		// Six seconds later it is back on the gun, phase 0. Health has dropped below 900, so
		// BossEnrage fired exactly once, the head shows its "b" sprite and shotCooldown is 0.5.
		Engine.Run(6);
		Assert.Equal(0, psychic.attackPhase);
		Assert.True(boss.health < 900);
		Assert.Equal(1, enraged);
		Assert.Equal("boss_head_4b", SpriteName(head));
		Assert.Equal(0.5f, psychic.shotCooldown);
	}

	[Fact]
	public void AChargerWarnsThenRushesThroughThePlayer()
	{
		Begin(2, 1, 1, false);
		// Health 1000 keeps gunfire from killing the charger, so it lives to rush.
		EnemyCharger charger = Charger(1000);
		Score.killAmt = 3;
		GameObject rushing = Spawn(charger.gameObject);
		Engine.Run(2);
		// After 2 seconds the charger waits at z -100, compared to 0 decimal places, with a single
		// exclamation shown.
		Assert.Equal(-100, rushing.transform.position.z, 0);
		Assert.Single(GameObject.FindObjectsOfType(typeof(GameObject)), g => g.name == "exclamation(Clone)");
		RunUntil(() => rushing == null, 3);
		Assert.True(rushing == null);
		// The rush takes the charger's power of 12 off the player's 40, leaving 28. The preset
		// streak of 3 breaks, and no kill is counted.
		Assert.Equal(28f, scene.Player.playerHealth);
		Assert.Equal(0, Score.killAmt);
		Assert.Equal(0, Score.totalKillAmt);
	}

	[Fact]
	public void AHostKilledLetsOutItsSwarm()
	{
		Begin(2, 1, 1, false);
		// A host with 20 health that pays 30. Its swarm prefab pays 5, so a score of exactly 30
		// shows no swarm member was killed by then.
		EnemyHost host = Zombie<EnemyHost>("enemies/enemy_421", 20, 10, 1, 30);
		host.objSwarm = Zombie<Enemy>("swarm", 10, 15, 1, 5).gameObject;
		GameObject spawned = Spawn(host.gameObject);
		RunUntil(() => spawned == null, 5);
		Engine.Step();
		Assert.Equal(1, Score.totalKillAmt);
		Assert.Equal(30, Score.playerScore);
		Assert.NotNull(GameObject.Find("corpse(Clone)"));
		// Killing the host leaves one or two swarm clones alive.
		Assert.InRange(GameObject.FindGameObjectsWithTag("Enemy Object").Count(g => g.name == "swarm(Clone)"), 1, 2);
	}

	[Fact]
	public void TheDreamEndsInAFloodOfHarmlessToughZombies()
	{
		// Stage 1-1 runs with the spawner. The tutorial is dismissed first, then the test waits up
		// to 30 s for the dream and 3 s more.
		Begin(1, 1, 1);
		Engine.Click(GameObject.Find("tutorial resume"));
		RunUntil(() => scene.Player.isDream, 30);
		Engine.Run(3);
		GameObject[] flood = GameObject.FindGameObjectsWithTag("Enemy Object");
		// In the dream, every enemy has 500 health, 0 power and speed 7, unlike the walker
		// prefabs' 20, 1 and 10.
		Assert.True(flood.Length > 3); // past the stage's cap
		Assert.All(flood, g => Assert.Equal(new[] { 500f, 0f, 7f }, new[] { g.GetComponent<Enemy>().maxHealth, g.GetComponent<Enemy>().power, g.GetComponent<Enemy>().speed }));
	}

	// A dying charger or power-up zombie must not die again under the next pellets.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AShotgunBlastKillsOnce(bool charger)
	{
		// Both enemies have 30 health and pay 30, so a second death would show as 2 kills or 60
		// score. The charger drops no floating pickup, while the power-up zombie drops exactly
		// one.
		weapon = 13;
		Begin(2, 1, 1, false);
		Enemy enemy = charger ? Charger(30) : (Enemy)Zombie<EnemyPowerUp>("power-up zombie", 30, 10, 0, 30);
		GameObject spawned = Spawn(enemy.gameObject);
		RunUntil(() => spawned == null, 5);
		Engine.Step();
		Assert.True(spawned == null);
		Assert.Equal(1, Score.totalKillAmt);
		Assert.Equal(30, Score.playerScore);
		Assert.Equal(charger ? 0 : 1, GameObject.FindObjectsOfType(typeof(GameObject)).Count(g => g.name.StartsWith("floating/")));
	}
}
