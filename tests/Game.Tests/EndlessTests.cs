/*
 * Tests endless mode end to end through the host: which chapter buttons the picker unlocks for a
 * given progression and what a click loads, a full run that goes past the stage goals until the
 * player dies and sets the chapter's record, and a short run that leaves a higher stored record
 * alone. The helpers share the fields: OpenEndlessSelect fills the three arrays and data,
 * AddSpawner is handed to GameplayScene.Register to furnish the level, and Die ends a run. Each
 * test starts from StartGame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndlessTests : Host
{
	GameData data;
	GameplayScene scene;
	/// <summary>
	/// Index i holds chapter i + 1, filled by OpenEndlessSelect and read by the tests.
	/// </summary>
	GameObject[] buttons = new GameObject[3], sprites = new GameObject[3], padlocks = new GameObject[3];

	/// <summary>RBREndlessSelect: the picker and its three chapter buttons, each with its sprite and padlock.</summary>
	void OpenEndlessSelect(int progression)
	{
		data = StartGame();
		data.progression = progression;
		// An empty loadout scene is registered so that clicking an unlocked chapter has a level to
		// go to, as checked after the second click.
		Engine.AddScene("RBRLoadout", 6, () => { });
		Load("RBREndlessSelect", 9, () =>
		{
			EndlessController picker = new GameObject("endless").AddComponent<EndlessController>();
			for (int i = 0; i < 3; i++)
			{
				buttons[i] = Child(null, "chapter" + (i + 1));
				buttons[i].AddComponent<ButtonEndlessSelect>();
				sprites[i] = Sprite("sprite", buttons[i]);
				padlocks[i] = Child(buttons[i], "padlock");
			}
			picker.buttonSelection = buttons;
			picker.buttonSprite = sprites;
			picker.buttonPadlock = padlocks;
		});
		Engine.Step();
	}

	static GameObject Walker(string path, GameObject attack)
	{
		GameObject walker = Engine.Prefab(path);
		walker.tag = "Enemy Object";
		walker.AddComponent<BoxCollider>().size = new Vector3(10, 10, 10);
		Enemy enemy = walker.AddComponent<Enemy>();
		enemy.zombieSprite = Child(walker, "zombie sprite");
		// Health far above what bullets deal keeps walkers alive, so the wave count alone drives
		// the run; by wave 6 the test expects some walker raised to 1050.
		enemy.maxHealth = 1000;
		enemy.speed = 5;
		enemy.objAttack = attack;
		// Each walker is registered under its path name so the level can instantiate it by that
		// name.
		Engine.AddAsset(path, walker);
		return walker;
	}

	/// <summary>The spawner on the "Level Controller" object, with harmless walkers that bullets can't kill.</summary>
	static void AddSpawner(GameplayScene scene)
	{
		GameObject attack = Engine.Prefab("zombie attack");
		attack.tag = "Enemy Attack";
		attack.AddComponent<BoxCollider>().size = new Vector3(10, 10, 10);
		attack.AddComponent<FieldEnemyAttacked>();
		EnemySpawner spawner = scene.level.AddComponent<EnemySpawner>();
		spawner.objPopUp = Engine.Prefab("pop-up");
		spawner.walkers = Enumerable.Range(0, 8).Select(i => Walker("walker" + i, attack)).ToArray();
		// These prefabs are only registered by name, all sharing the same attack, so any of them
		// the level asks for exists.
		foreach (int kind in new[] { 211, 212, 221, 311, 312, 321, 231, 331, 421, 431, 432, 521, 531 }) Walker("enemies/enemy_" + kind, attack);
		Engine.AddAsset("enemy_powerUp", Engine.Prefab("enemy_powerUp"));
	}

	void Die()
	{
		// The 1000 damage is meant to kill outright, and the five steps let the score scene load
		// before the caller asserts.
		scene.Hurt(1000);
		Engine.Step(5);
	}

	[Fact]
	public void EndlessChaptersUnlockAt15_30And45()
	{
		// With progression 30, chapters 1 and 2 are open and chapter 3, needing 45, shows its
		// padlock and a sprite greyed to 0.5.
		OpenEndlessSelect(30);
		Assert.Equal(new[] { true, true, false }, buttons.Select(b => b.GetComponent<ButtonEndlessSelect>().isUnlocked));
		Assert.Equal(new[] { false, false, true }, padlocks.Select(p => p.activeInHierarchy));
		Assert.Equal(Color.white, sprites[1].GetComponent<tk2dSprite>().color);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), sprites[2].GetComponent<tk2dSprite>().color);

		// A locked chapter does nothing; an unlocked one starts its endless run at the loadout.
		Engine.Click(buttons[2]);
		Engine.Step();
		Assert.Equal("RBREndlessSelect", Application.loadedLevelName);
		Assert.False(data.isEndless);
		Engine.Click(buttons[1]);
		Engine.Step();
		Assert.Equal("RBRLoadout", Application.loadedLevelName);
		Assert.True(data.isEndless);
		Assert.Equal(2, data.chapter);
	}

	[Fact]
	public void AnEndlessRunCountsWavesPastTheStageGoalUntilDeathAndKeepsTheRecord()
	{
		// Progression 15 opens chapter 1 only, which is the one clicked.
		OpenEndlessSelect(15);
		Engine.Click(buttons[0]);
		Engine.Step();
		scene = GameplayScene.Register(AddSpawner);
		Application.LoadLevel("RBRLoading");
		Engine.Run(3);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(scene.tutorial.activeInHierarchy);
		Assert.Equal("Music_Gameplay_1", AudioController.music);
		Assert.Equal("FREE RUN", Text(GameObject.Find("stage")));
		Assert.False(scene.level.GetComponent<DistanceIndicator>().indicatorPoint.activeInHierarchy);

		// Past the chapter's stage goals the run goes on, the waves rising every 50 units.
		EnemySpawner spawner = scene.level.GetComponent<EnemySpawner>();
		while (scene.Player.runDistance < 260) Engine.Step();
		Engine.Step();
		// The run still plays under the RBRLoading level name.
		Assert.Equal("RBRLoading", Application.loadedLevelName);
		Assert.Equal(6, scene.Level.wave);
		Assert.Equal(10, spawner.enemyMaxAmt);
		// The label shows half the run distance to one decimal, e.g. 261 units as "130.5m".
		Assert.Equal((scene.Player.runDistance / 2f).ToString("f1") + "m", Text(scene.distanceLabel));
		Enemy[] enemies = GameObject.FindGameObjectsWithTag("Enemy Object").Select(e => e.GetComponent<Enemy>()).ToArray();
		Assert.InRange(enemies.Length, 1, 10);
		Assert.Contains(enemies, e => e.maxHealth == 1050);

		Die();
		Assert.Equal("RBRScore", Application.loadedLevelName);
		Assert.False(data.levelSurvive);
		Assert.True(data.distance > 260);
		// E.g. a distance of 263.4 gives a bonus of 263 × 10 = 2630.
		Assert.Equal(Mathf.FloorToInt(data.distance) * 10, data.distanceBonus);
		Assert.Equal(data.distance, data.endlessRecord1);
		Assert.True(data.endlessHighScore);
	}

	[Fact]
	public void AShorterEndlessRunLeavesTheChaptersRecord()
	{
		data = StartGame();
		data.isEndless = true;
		data.chapter = 3;
		// A stored record of 500 for chapter 3 that this short run cannot reach, so it must stay,
		// chapter 1's record stays 0 and no high score is flagged.
		data.endlessRecord3 = 500;
		scene = GameplayScene.Register(AddSpawner);
		Application.LoadLevel("RBRLoading");
		Engine.Run(6);
		Die();
		Assert.Equal("RBRScore", Application.loadedLevelName);
		Assert.True(data.distance > 0);
		Assert.Equal(500f, data.endlessRecord3);
		Assert.Equal(0f, data.endlessRecord1);
		Assert.False(data.endlessHighScore);
	}
}
