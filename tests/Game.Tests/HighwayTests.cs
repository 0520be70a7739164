/*
 * Tests the highway minigame. Drive starts a game through the splash scene, sets the control and
 * camera options on the returned GameData, then loads RBRHighway at build index 8. That scene
 * holds a road, clouds, a zombie spawner, the jeep with its camera, and the HUD. Drive then steps
 * one frame. Each test moves time with Engine.Run (seconds) or Engine.Step (frames) and sets
 * Input. It then checks positions, label text, audio and the saved highway record through the
 * fields Drive fills in.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HighwayTests : Host
{
	/// <summary>
	/// These fields are assigned inside the scene-build lambda, so they are only valid after Drive
	/// has run.
	/// </summary>
	GameData data;
	GameObject camera, jeep, distanceLabel, goldLabel, whiteBlock, score, scoreLabel, badge, pauseScreen;
	HighwayController highway;
	EnemySpawner spawner;

	/// <summary>
	/// Builds a zombie prefab tagged "Enemy Object" with a 10-unit box. gold is the value it pays
	/// when rammed, and its corpse floats for 1 second.
	/// </summary>
	static GameObject Zombie(int gold)
	{
		GameObject zombie = Engine.Prefab("zombie");
		zombie.tag = "Enemy Object";
		zombie.AddComponent<BoxCollider>().size = new Vector3(10, 10, 10);
		EnemyHighway enemy = zombie.AddComponent<EnemyHighway>();
		enemy.goldValue = gold;
		enemy.hitEffect = Engine.Prefab("hit effect");
		enemy.floatingScore = Engine.Prefab("floating score");
		enemy.floatingScore.AddComponent<tk2dTextMesh>();
		enemy.corpse = Engine.Prefab("corpse");
		FloatingObject flight = enemy.corpse.AddComponent<FloatingObject>();
		flight.duration = 1;
		flight.soundEffect = "";
		return zombie;
	}

	/// <summary>RBRHighway as the scene holds it: the ground, clouds and zombie spawner, the jeep and its camera, and the HUD.</summary>
	void Drive(float totalDistance, int controlType = 0, int cameraType = 0)
	{
		// The options are set after StartGame returns the data and before the highway scene is
		// loaded.
		data = StartGame();
		data.controlType = controlType;
		data.cameraType = cameraType;
		Load("RBRHighway", 8, () =>
		{
			camera = new GameObject("Main Camera") { tag = "MainCamera" };
			camera.AddComponent<Camera>();
			camera.transform.rotation = Quaternion.Euler(90, 0, 0);

			GameObject level = new GameObject("Level Controller") { tag = "Level Controller" };
			GroundSpawner ground = level.AddComponent<GroundSpawner>();
			ground.groundDistance = 40;
			GameObject tile = Engine.Prefab("road");
			tile.AddComponent<tk2dSprite>();
			tile.AddComponent<GroundScroll>();
			// All three ground slots hold the same road prefab, spaced 40 apart.
			ground.objGrounds = new[] { tile, tile, tile };
			CloudSpawner clouds = level.AddComponent<CloudSpawner>();
			clouds.objCloud = Engine.Prefab("cloud");
			clouds.objCloud.AddComponent<CloudController>();
			spawner = level.AddComponent<EnemySpawner>();
			// There are eight walkers: indices 0–3 pay 5 gold and indices 4–7 pay 10, so
			// walkers[4] used later pays 10.
			spawner.walkers = Enumerable.Range(0, 8).Select(i => Zombie(i < 4 ? 5 : 10)).ToArray();

			jeep = new GameObject("Jeep") { tag = "Player Object" };
			jeep.AddComponent<BoxCollider>().size = new Vector3(20, 20, 20);
			JeepController driver = jeep.AddComponent<JeepController>();
			// Speed 2 shows in the tilt test: a tilt of 1 moves the jeep 10 units in 5 steps.
			driver.speed = 2;
			driver.theCamera = camera;

			highway = new GameObject("Highway Controller").AddComponent<HighwayController>();
			highway.totalDistance = totalDistance;
			// The distance point is a root object. Its local y goes from 0 to 200 as
			// currentDistance reaches totalDistance.
			highway.distancePoint = Child(null, "point");
			highway.distanceLabel = distanceLabel = Label("distance");
			highway.goldLabel = goldLabel = Label("gold");
			highway.whiteBlock = whiteBlock = Sprite("white");
			whiteBlock.AddComponent<AnimateAlpha>();
			highway.score = score = Child(null, "score");
			highway.scoreLabel = scoreLabel = Label("score label", score);
			highway.scoreHighScore = badge = Child(score, "high score");
			highway.pauseScreen = pauseScreen = Child(null, "pause screen");
			Child(null, "pause").AddComponent<ButtonGamePlayPause>();
			Child(pauseScreen, "resume").AddComponent<ButtonGamePlayResume>();
			// The pause screen starts hidden; the pause button shows it.
			pauseScreen.SetActive(false);
		});
		Engine.Step();
	}

	/// <summary>
	/// Reads the alpha of the white block sprite, which AnimateAlpha fades.
	/// </summary>
	float Alpha() { return whiteBlock.GetComponent<tk2dSprite>().color.a; }

	[Fact]
	public void AHighwayRunRamsZombiesForGoldThenFadesToItsTotalAndRecord()
	{
		Drive(500);
		Assert.Equal(new[] { 1, 3, 1 }, new[] { data.chapter, data.level, data.stage });
		Assert.True(data.isMiniGame);
		Assert.Equal("Music_Gameplay_1", AudioController.music);
		Assert.True(AudioController.IsPlaying("Sound_Ambient_Car"));
		Assert.False(score.activeInHierarchy);

		// After a second the white fades out and the zombies come; the road and the clouds scroll.
		Engine.Run(2);
		Assert.True(Alpha() < 1);
		Assert.Equal(1, spawner.spawnMode);
		Assert.Equal(20, spawner.enemyMaxAmt);
		Engine.Run(4);
		// The label shows half the distance, to one decimal, followed by "m". For example, a
		// currentDistance of 120 reads "60.0m".
		Assert.Equal((highway.currentDistance * 0.5f).ToString("f1") + "m", Text(distanceLabel));
		// The point's y is distance / 500 × 200; halfway, at 250, it sits at 100.
		Assert.Equal(highway.currentDistance / 500 * 200, highway.distancePoint.transform.localPosition.y);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Enemy Object"));
		Assert.NotNull(GameObject.Find("cloud(Clone)"));
		Assert.True(GameObject.Find("road(Clone)").GetComponent<GroundScroll>().isMiniGame);

		// At the distance the spawner stops and the screen fades to white, then the gold shows.
		Engine.Run(4.1f);
		// At about 10.1 seconds after load the drive has ended at the 500 distance, and the point
		// is pinned at 200.
		Assert.False(highway.isDriving);
		Assert.Equal(0, spawner.spawnMode);
		Assert.Equal(200f, highway.distancePoint.transform.localPosition.y);
		Engine.Run(3);
		Assert.Equal(1f, Alpha());
		Assert.True(score.activeInHierarchy);
		// The run's gold is shown on both labels, becomes data.highwayRecord and brings up the
		// high score badge.
		int gold = highway.gainedGold;
		Assert.True(gold > 0);
		Assert.Equal(gold.ToString(), Text(goldLabel));
		Assert.Equal("Gained\n" + gold + "\ngold!", Text(scoreLabel));
		Assert.Equal(gold, data.highwayRecord);
		Assert.True(badge.activeInHierarchy);
		Assert.False(data.isMiniGame);
		Assert.False(AudioController.IsPlaying("Sound_Ambient_Car"));
	}

	[Fact]
	public void PauseHoldsTheDriveAndARunNotAboveTheRecordShowsNoBadge()
	{
		Drive(100);
		// The record is set well above what this short run pays, so the run does not beat it.
		data.highwayRecord = 1000;
		Engine.Run(0.5f);
		Engine.Click(GameObject.Find("pause"));
		// Pausing sets timeScale to 0, so two seconds of Run leave currentDistance unchanged.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(pauseScreen.activeInHierarchy);
		float distance = highway.currentDistance;
		Engine.Run(2);
		Assert.Equal(distance, highway.currentDistance);
		Engine.Click(GameObject.Find("resume"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(pauseScreen.activeInHierarchy);

		Engine.Run(5);
		Assert.Equal("Gained\n" + highway.gainedGold + "\ngold!", Text(scoreLabel));
		// A run that does not beat the record leaves it at 1000 and keeps the badge hidden.
		Assert.Equal(1000, data.highwayRecord);
		Assert.False(badge.activeInHierarchy);
	}

	[Fact]
	public void TheJeepSteersByTiltWithinTheRoadUnderAFollowingCameraAndRamsAZombieAside()
	{
		// This uses control type 0 (tilt) with camera type 1, so the camera follows the jeep.
		Drive(1000, 0, 1);
		// Tilt: acceleration.y steers across, acceleration.x drives up the road (y follows -z).
		Input.acceleration = new Vector3(1, -1, 0);
		Engine.Step(5);
		// Five steps at tilt 1 move x by 10 and z by 10, with y taking −z. The camera sits 300 up
		// and follows x.
		Assert.Equal(new Vector3(10, -10, 10), jeep.transform.position);
		Assert.Equal(new Vector3(10, 300, 0), camera.transform.position);
		Engine.Step(50);
		// Unclamped, 55 steps would put x and z at 110. The asserted 50 and 100 show both axes are
		// held, and the camera stops at x 30.
		Assert.Equal(50f, jeep.transform.position.x);
		Assert.Equal(100f, jeep.transform.position.z);
		Assert.Equal(new Vector3(30, 300, 0), camera.transform.position);

		// A zombie met on the road pays its gold once and its corpse flies off the far side.
		Input.acceleration = Vector3.zero;
		// walkers[4] pays 10 gold. It is placed at x 45, z 100, where its box meets the jeep's
		// 20-unit box.
		Object.Instantiate(spawner.walkers[4], new Vector3(45, -100, 100), Quaternion.Euler(0, 0, 0));
		Engine.Step(3);
		Assert.Equal("10", Text(goldLabel));
		Assert.Contains("Sound_Effect_Hit", AudioController.played);
		// The corpse's moveX is −100, so it flies away from the jeep's side of the road.
		Assert.Equal(-100f, GameObject.Find("corpse(Clone)").GetComponent<FloatingObject>().moveX);
		Assert.Equal("10", Text(GameObject.Find("floating score(Clone)")));
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(2, false)]
	public void TouchMovesTheJeepHalfSpeedTowardThePointAndTheManualFireControlTilts(int controlType, bool touch)
	{
		Drive(1000, controlType);
		Input.acceleration = new Vector3(1, 1, 0);
		Input.mousePosition = new Vector3(0, 720, 0);
		if (touch) Input.heldButtons.Add("Fire1");
		Engine.Step(10);
		Assert.Equal(touch ? new Vector3(-10, -10, 10) : new Vector3(-20, -20, 20), jeep.transform.position);
	}
}
