/*
 * Exercises obstacles, traps, field items and power-ups in a running stage. Begin runs the test's
 * GameData setup after setting chapter 2, then RegisterItems, then registers the scene with an
 * optional action on the level object, and runs the loading scene for three seconds. RegisterItems
 * builds every prefab the game and the tests load by path, so it has to come before the stage
 * loads. Tests place items on the y = -z slope with Spawn or press buttons, run the engine, and
 * check player health and speed, power-up slots, score and which objects are left.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Obstacles, traps, field items and power-ups in a running stage: the prefabs they load from
/// Resources, as the game holds them, on top of the stage that GameplayScene builds.
/// </summary>
public class FieldItemTests : Host
{
	GameData data;
	GameplayScene scene;

	// Items lie on the y = -z slope; a pickup floats at y 120, so its box reaches down to the runner.
	static GameObject Solid(string path, string tag, float width, float height = 10)
	{
		// The box is width x height x 10. A width under the 25 between lanes keeps an item out of
		// the lanes beside it.
		GameObject go = Asset(path, tag);
		go.AddComponent<BoxCollider>().size = new Vector3(width, height, 10);
		return go;
	}

	static void RegisterItems()
	{
		// Warnings wait 0.5 s before their obstacle comes.
		Asset("obstacles/obstWarning").AddComponent<ObstacleWarning>().spawnDelay = 0.5f;
		Asset("obstacles/obstExclamation");
		Solid("obstacles/obst_1", "Obstacle", 20).AddComponent<FieldObstacle>();
		// Fifteen pieces, sizes 1 to 3 with five variants each. The width is size * 25 - 2, so a
		// size-2 piece is 48 wide.
		for (int size = 1; size <= 3; size++)
		{
			for (int n = 1; n <= 5; n++)
			{
				// A piece covers size * 25 of the 100-wide road.
				FieldObstacle piece = Solid("obstacles/obst_2_" + size + "_" + n, "Obstacle", size * 25 - 2).AddComponent<FieldObstacle>();
				// 10 damage, speed penalty rank 3 for 1 second, and a stun. In the tests this
				// takes the runner from 40 to 30 health and from speed 100 to 70, recovering after
				// about a second.
				piece.damageValue = 10;
				piece.speedPenaltyRank = 3;
				piece.durationValue = 1;
				piece.specialEffect = (int)SpecialEffects.STUN;
			}
		}
		GameObject trap = Solid("traps/trap_1", "Trap", 20);
		// Trap number 1, with a child "trap sprite" the switch changes when sprung.
		trap.AddComponent<FieldTrapSwitch>().triggerNum = 1;
		GameObject pad = new GameObject("trap sprite");
		pad.AddComponent<tk2dSprite>();
		pad.transform.parent = trap.transform;
		trap.GetComponent<FieldTrapSwitch>().sprite = pad;
		// A smashed log leaves a "log debris" clone.
		Solid("traps/trap_log", "Trap", 20).AddComponent<TrapLogSmash>().objDeath = Asset("log debris");
		Asset("traps/trap_rockslide_spawner");

		// Health 1 means a single shot kills it; it pays 10 currency.
		EnemyPowerUp zombie = Solid("enemy_powerUp", "Enemy Object", 10).AddComponent<EnemyPowerUp>();
		zombie.maxHealth = 1;
		zombie.currency = 10;
		// Six pickup types, each in a 10 x 300 box, lasting 0.2 s.
		for (int type = 1; type <= 6; type++)
		{
			FloatingPowerUp pickup = Solid("floating/floating_" + type + "_1", "Power Up", 10, 300).AddComponent<FloatingPowerUp>();
			pickup.type = type;
			pickup.duration = 0.2f;
		}
		foreach (string effect in new[] { "powerups/healing", "powerups/speed_1" })
			Asset(effect).AddComponent<PlayerEffectAnimation>().duration = 1;
		Solid("powerups/distraction_1", "Distraction", 60).AddComponent<Distraction>().objExplosion = Asset("decoy explosion");
		Solid("powerups/bomb_1", "Explosion", 100, 200);
		Solid("field speed", "Power Up", 10).AddComponent<FieldPowerUp>().specialEffect = (int)SpecialEffects.SPEED;
		// The walls carry the "Log Smash" tag; the trap test puts them at x -200 and 200.
		Solid("wall", "Log Smash", 20);
		// A plain zombie with 30 health, used as a target for logs, decoys and obstacles.
		Enemy walker = Solid("zombie", "Enemy Object", 10).AddComponent<Enemy>();
		walker.maxHealth = 30;
		walker.zombieSprite = new GameObject("zombie sprite");
		walker.zombieSprite.transform.parent = walker.transform;
	}

	void Begin(System.Action<GameData> setup, System.Action<GameplayScene> extra = null)
	{
		data = StartGame();
		data.chapter = 2;
		// Setup runs after chapter is set to 2, so it may change the chapter.
		setup(data);
		RegisterItems();
		scene = GameplayScene.Register(extra);
		Application.LoadLevel("RBRLoading");
		Engine.Run(3);
	}

	/// <summary>The loadout's boost and the upgrades bought (each at level 1).</summary>
	static System.Action<GameData> Loadout(int boost, params int[] upgrades)
	{
		// Loadout(0, 2, 5), for example, sets boost 0 and upgradeLevels[2] and [5] to 1.
		return d => { d.boost = boost; foreach (int u in upgrades) d.upgradeLevels[u] = 1; };
	}

	PowerUpController PowerUps { get { return scene.level.GetComponent<PowerUpController>(); } }

	GameObject Spawn(string path, float x, float z)
	{
		// Places the prefab at (x, -z, z) on the slope, so z -50 gives (x, 50, -50).
		return (GameObject)Object.Instantiate(Resources.Load(path), new Vector3(x, -z, z), Quaternion.Euler(0, 0, 0));
	}

	[Fact]
	public void AnObstacleInTheRunnersLaneHurtsAndSlowsHim()
	{
		// The obstacle spawner is added to the level. The preset streak of 3 shows the hit resets
		// it.
		Begin(Loadout(0), s => s.level.AddComponent<ObstacleSpawner>());
		ScoreCalculator score = scene.level.GetComponent<ScoreCalculator>();
		score.killAmt = 3;
		int stuns = 0;
		Messenger.AddListener("DebuffStun", () => stuns++);
		// Warnings come every 30 of run distance; the runner stays in the middle lane until a piece
		// covers it.
		for (int i = 0; i < 2000 && scene.Player.playerHealth == 40; i++) Engine.Step();
		// The loop above stops at the first frame health leaves 40, after at most 2000 steps.
		Assert.Equal(30, scene.Player.playerHealth);
		Assert.Equal(70, scene.Player.playerSpeed, 3);
		Assert.Equal(0, score.killAmt);
		Assert.Equal(1, stuns);
		Assert.Equal("portrait_hit", SpriteName(scene.portrait));
		Assert.Null(GameObject.Find("obstacles/obstWarning(Clone)"));
		// The durationValue of 1 ends both the slowdown and the hit portrait within 1.1 s.
		Engine.Run(1.1f);
		Assert.Equal(100, scene.Player.playerSpeed);
		Assert.Equal("portrait_healthy", SpriteName(scene.portrait));
	}

	[Theory]
	[InlineData(1, new[] { 1, 3, 5, 7 })]
	[InlineData(2, new[] { 2, 4, 6 })]
	[InlineData(3, new[] { 0, 2, 4, 6, 8 })]
	public void WarningsLeaveEachGapOfTheirChapterOpen(int chapter, int[] gaps)
	{
		// Calls SpawnWarning 60 times directly, without waiting for run distance. The set of lanes
		// it picks must equal the chapter's gap list exactly.
		Begin(d => { d.chapter = chapter; d.level = 3; d.stage = 1; }, s => s.level.AddComponent<ObstacleSpawner>());
		ObstacleSpawner spawner = scene.level.GetComponent<ObstacleSpawner>();
		System.Collections.Generic.SortedSet<int> seen = new System.Collections.Generic.SortedSet<int>();
		for (int i = 0; i < 60; i++)
		{
			Engine.Send(scene.level, "SpawnWarning");
			seen.Add(spawner.spawnPos);
		}
		Assert.Equal(gaps, seen);
	}

	[Fact]
	public void ATrapSwitchRollsLogsThatCrushTheZombiesBehind()
	{
		Begin(Loadout(0));
		foreach (int x in new[] { -200, 200 }) Spawn("wall", x, -50);
		// With this seed chapter 2's switch rolls trap 2, the logs, rather than 3, the rockslide.
		Random.seed = 3;
		// The switch at z 150 ahead of the runner is sprung within 1.6 s without hurting him, and
		// it rolls two logs.
		FieldTrapSwitch trap = Spawn("traps/trap_1", 0, 150).GetComponent<FieldTrapSwitch>();
		Engine.Run(1.6f);
		Assert.True(trap.isTriggered);
		Assert.Equal(2, trap.trapNum);
		Assert.Equal("trap_trigger_1_sprung", SpriteName(trap.sprite));
		Assert.Equal(40, scene.Player.playerHealth);
		Assert.Equal(2, Object.FindObjectsOfType(typeof(TrapLogSmash)).Length);

		// A zombie at x 20, z -50 is crushed within a second and counted as a kill. A second later
		// both logs are gone and their debris is left.
		GameObject zombie = Spawn("zombie", 20, -50);
		Engine.Run(1);
		Assert.True(zombie == null);
		Assert.Equal(1, scene.level.GetComponent<ScoreCalculator>().totalKillAmt);
		Engine.Run(1);
		Assert.Empty(Object.FindObjectsOfType(typeof(TrapLogSmash)));
		Assert.NotNull(GameObject.Find("log debris(Clone)"));
	}

	[Fact]
	public void APowerUpZombiesDropGoesIntoASlotAndTheDecoyLuresZombiesAway()
	{
		Begin(Loadout(0, 2, 5)); // one slot; distraction
		// The runner's gun shoots down the power-up zombie behind him.
		Spawn("enemy_powerUp", 0, -60);
		// The power-up zombie's 10 currency shows, and its drop goes into the single slot as type
		// 2.
		Engine.Run(1.5f);
		Assert.Equal(new[] { 2 }, PowerUps.slots);
		Assert.True(scene.slotButtons[0].activeInHierarchy);
		Assert.Equal("button_distraction", SpriteName(scene.slotSprites[0]));
		Assert.Equal("10", Text(scene.currency));

		// Tap steering stops while a slot button is held.
		data.controlType = 1;
		// Pressing the slot button stops tap steering; the full click brings it back, uses the
		// slot and hides the button.
		Engine.Send(scene.slotButtons[0], "OnPress");
		Assert.False(scene.Player.allowMovement);
		Engine.Click(scene.slotButtons[0]);
		Assert.True(scene.Player.allowMovement);
		Assert.Equal(new[] { 0 }, PowerUps.slots);
		Assert.False(scene.slotButtons[0].activeInHierarchy);
		GameObject decoy = GameObject.Find("powerups/distraction_1(Clone)");
		Assert.Equal(scene.player.transform.position, decoy.transform.position);

		// The decoy slides back at three quarters of the runner's speed; a zombie it passes follows it
		// off the screen and dies there, and the decoy blows up.
		GameObject zombie = Spawn("zombie", 20, -50);
		// Two kills: the power-up zombie and the zombie the decoy lured. The decoy explodes at (0,
		// 0, -60).
		Engine.Run(3);
		Assert.True(zombie == null);
		Assert.Equal(2, scene.level.GetComponent<ScoreCalculator>().totalKillAmt);
		Assert.True(decoy == null);
		Assert.Equal(new Vector3(0, 0, -60), GameObject.Find("decoy explosion(Clone)").transform.position);
	}

	[Fact]
	public void WithEverySlotFullAPickupTurnsIntoScore()
	{
		Begin(Loadout(0, 2, 6)); // one slot; bomb
		GameObject gain = new GameObject("gain power-up");
		gain.AddComponent<ButtonGainPowerUp>();
		// With the single slot empty, the first pickup takes it as type 3, the bomb. The second
		// pickup finds it full, so the slot is unchanged while gainedPowerUpAmt still counts 2.
		Engine.Click(gain);
		Engine.Step(3);
		Assert.Equal(new[] { 3 }, PowerUps.slots);
		Assert.Equal("button_bomb", SpriteName(scene.slotSprites[0]));
		Engine.Click(gain);
		Engine.Step(3);
		Assert.Equal(new[] { 3 }, PowerUps.slots);
		Assert.Equal(2, PowerUps.gainedPowerUpAmt);
		Assert.Equal("200", Text(scene.currency));

		// The bomb goes off ahead of the runner and clears the obstacles there.
		GameObject obstacle = Spawn("obstacles/obst_2_1_1", 0, 60);
		// The bomb lands at z 50 ahead of the runner. Its 100 x 200 box reaches the obstacle at z
		// 60, so the obstacle is cleared before it can hurt him.
		Engine.Click(scene.slotButtons[0]);
		Engine.Step(5);
		Assert.Equal(new Vector3(0, 0, 50), GameObject.Find("powerups/bomb_1(Clone)").transform.position);
		Assert.True(obstacle == null);
		Assert.Equal(40, scene.Player.playerHealth);
	}

	[Fact]
	public void TheLoadoutsFlamethrowerBoostWaitsInASlotFromTheStart()
	{
		Begin(Loadout(5, 2, 9)); // flamethrower boost (5 is power-up 6); one slot; flamethrower
		// Moving the boost into a slot clears data.boost to 0.
		Assert.Equal(0, data.boost);
		Assert.Equal(new[] { 6 }, PowerUps.slots);
		Assert.Equal("button_flamethrower", SpriteName(scene.slotSprites[0]));

		Engine.Click(scene.slotButtons[0]);
		Engine.Run(1);
		PlayerFire fire = scene.player.GetComponent<PlayerFire>();
		// Normal fire is off while the flame burns, and it is back 4.5 seconds after the click.
		Assert.False(fire.fireActive);
		Assert.NotNull(GameObject.Find("projectile/flame_1(Clone)"));
		Engine.Run(3.5f);
		Assert.True(fire.fireActive);
	}

	[Fact]
	public void ASpeedBoostRushesTheRunnerOnWithItsEffectAtHisHeels()
	{
		Begin(Loadout(1, 2, 4)); // speed boost; one slot; speed
		Assert.Equal(new[] { 1 }, PowerUps.slots);
		Assert.Equal("button_speed", SpriteName(scene.slotSprites[0]));

		Engine.Click(scene.slotButtons[0]);
		Engine.Step();
		// Using the slot raises speed from 100 to 150. The effect follows the runner's x, and
		// speed drops back with the effect gone within 1.5 s.
		Assert.Equal(150, scene.Player.playerSpeed);
		GameObject effect = GameObject.Find("powerups/speed_1(Clone)");
		scene.player.transform.position = new Vector3(30, 0, 0);
		Engine.Step();
		Assert.Equal(30, effect.transform.position.x);
		Engine.Run(1.5f);
		Assert.Equal(100, scene.Player.playerSpeed);
		Assert.True(effect == null);
	}

	[Fact]
	public void HealingIsKeptAtFullHealthButUsedAtOnceWhenHurtAndDoubleDamageLastsTenSeconds()
	{
		Begin(Loadout(4, 2, 4)); // healing boost; one slot; speed, healing and double damage
		Assert.Equal(new[] { 4 }, PowerUps.slots);
		Assert.Equal("button_healing", SpriteName(scene.slotSprites[0]));

		// Pickups of types 4 and 5 dropped over the runner.
		scene.Player.UpdateHealth(-30);
		// At 10 health, a type-4 pickup heals at once to 30 and leaves the slot's boost unused.
		// Clicking the slot then brings health to 40.
		Object.Instantiate(Resources.Load("floating/floating_4_1"), new Vector3(0, 120, 0), Quaternion.Euler(0, 0, 0));
		Engine.Step(2);
		Assert.Equal(30, scene.Player.playerHealth);
		Assert.Equal(new[] { 4 }, PowerUps.slots);
		Engine.Click(scene.slotButtons[0]);
		Assert.Equal(40, scene.Player.playerHealth);
		Assert.NotNull(GameObject.Find("powerups/healing(Clone)"));

		Bullet bullet = scene.player.GetComponent<PlayerFire>().objBullet.GetComponent<Bullet>();
		float damage = bullet.damage;
		// A type-5 pickup doubles the bullet prefab's damage and shows the banner. After 10.5 s in
		// all, the multiplier is back to 1 and the banner is hidden.
		Object.Instantiate(Resources.Load("floating/floating_5_1"), new Vector3(0, 120, 0), Quaternion.Euler(0, 0, 0));
		Engine.Run(1);
		Assert.True(PowerUps.textDoubleDamage.activeInHierarchy);
		Assert.Equal(damage * 2, bullet.damage);
		Engine.Run(9.5f);
		Assert.Equal(1, PowerUps.damageMultiplier);
		Assert.False(PowerUps.textDoubleDamage.activeInHierarchy);
	}

	[Fact]
	public void AnObstacleAZombieRunsIntoHurtsAndSlowsItAndIsSpent()
	{
		Begin(Loadout(0));
		Enemy zombie = Spawn("zombie", 30, -50).GetComponent<Enemy>();
		// The obstacle at x 30 lies across the zombie's path. With a width of 23 it doesn't reach
		// the runner at x 0, so only the zombie is hurt (30 to 20 health) and slowed, and the
		// obstacle is spent.
		GameObject obstacle = Spawn("obstacles/obst_2_1_1", 30, 20);
		Engine.Run(1);
		Assert.Equal(20, zombie.health);
		Assert.True(zombie.slowed);
		Assert.True(obstacle == null);
		Assert.Equal(40, scene.Player.playerHealth);
	}

	[Fact]
	public void AFieldPowerUpBuffsTheRunnerWhoTouchesItAndAnObstacleCrushesIt()
	{
		Begin(Loadout(0));
		int buffs = 0;
		Messenger.AddListener("BuffSpeed", () => buffs++);
		// The runner at x 0 takes the first pickup, giving one BuffSpeed. The obstacle spawned on
		// top of the second destroys it with no buff.
		GameObject taken = Spawn("field speed", 0, 30);
		GameObject crushed = Spawn("field speed", 30, 30);
		Spawn("obstacles/obst_2_1_1", 30, 30);
		Engine.Run(0.5f);
		Assert.Equal(1, buffs);
		Assert.True(taken == null && crushed == null);
	}

	[Fact]
	public void TheWarningSpawnerMarksALaneAndDropsItsObstacleThere()
	{
		// The marker prefab is built before Begin because the level action hands it to the
		// WarningSpawner.
		GameObject marker = Asset("warning marker");
		marker.AddComponent<WarningObst>().warningTime = 1;
		Begin(d => { d.chapter = 1; d.level = 2; d.stage = 3; }, s => s.level.AddComponent<WarningSpawner>().obstWarning = marker);
		// Steps up to 1000 frames until a marker appears, which happens only past 30 of run
		// distance, on one of the five lanes 25 apart.
		for (int i = 0; i < 1000 && GameObject.Find("warning marker(Clone)") == null; i++) Engine.Step();
		Assert.True(scene.Player.runDistance > 30);
		float lane = GameObject.Find("warning marker(Clone)").transform.position.x;
		Assert.Contains(lane, new[] { -50f, -25f, 0f, 25f, 50f });

		// After the marker's warningTime of 1 s it is gone, and obst_1 stands on the same lane.
		Engine.Run(1.1f);
		Assert.Null(GameObject.Find("warning marker(Clone)"));
		Assert.Equal(lane, GameObject.Find("obstacles/obst_1(Clone)").transform.position.x);
	}

	[Fact]
	public void TheDebugButtonsSlowTimeDownAndDropABlastOrAFreezeWave()
	{
		Begin(Loadout(0));
		AtomicBomb atom = new GameObject("atomic bomb").AddComponent<AtomicBomb>();
		atom.explosion = Asset("atomic blast");
		atom.position = 40;
		FreezeWave freeze = new GameObject("freeze").AddComponent<FreezeWave>();
		freeze.freezeWave = Asset("freeze wave");
		GameObject slow = new GameObject("slow motion");
		slow.AddComponent<ButtonSlowMo>();
		Engine.Click(atom.gameObject);
		Engine.Click(freeze.gameObject);
		Engine.Click(slow);
		// The blast's position 40 maps onto the slope as (0, -40, 40); the freeze wave appears
		// where the runner is.
		Assert.Equal(new Vector3(0, -40, 40), GameObject.Find("atomic blast(Clone)").transform.position);
		Assert.Equal(scene.player.transform.position, GameObject.Find("freeze wave(Clone)").transform.position);
		Assert.Equal(0.5f, Time.timeScale);

		// The global damage and slow buttons send messages nothing in the game listens to.
		Engine.Click(new GameObject("bomb").AddComponent<ButtonGamePlayBomb>().gameObject);
		Engine.Click(new GameObject("freeze all").AddComponent<ButtonGamePlayFreeze>().gameObject);
		// Slow motion halves time scale and ends between 9.9 and 10.1 s after the clicks.
		Engine.Run(9.9f);
		Assert.Equal(0.5f, Time.timeScale);
		Engine.Run(0.2f);
		Assert.Equal(1f, Time.timeScale);
	}
}
