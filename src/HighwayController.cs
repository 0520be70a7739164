/*
 * Runs the highway driving mini-game. Awake marks the shared GameData as a mini-game on chapter 1,
 * level 3, stage 1, and Start fades in, after which the enemy spawner is started. Each physics
 * step advances the distance, the label and the progress marker; at totalDistance the score is
 * stored, spawning stops and a fade-out leads to the gold score screen. Gold arrives by message,
 * and pause and resume messages freeze and unfreeze time and coroutines.
 */
using UnityEngine;
using System.Collections;

public class HighwayController : MonoBehaviour {

	public GameObject gameData;
	public GameObject distancePoint;
	public GameObject distanceLabel;
	public GameObject goldLabel;
	public GameObject whiteBlock;
	public GameObject score;
	public GameObject scoreLabel, scoreHighScore;
	public GameObject pauseScreen;

	public bool isDriving;

	// CURRENT PLAYER DISTANCETRAVELLED
	public float totalDistance, currentDistance;

	public float pointPos;

	public int gainedGold;

	public bool gamePaused;

	void Awake()
	{
		gameData = GameObject.FindGameObjectWithTag("Game Data");
		gameData.GetComponent<GameData>().isMiniGame = true;
		gameData.GetComponent<GameData>().chapter = 1;
		gameData.GetComponent<GameData>().level = 3;
		gameData.GetComponent<GameData>().stage = 1;
	}

	// Use this for initialization
	void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		AudioController.Play("Sound_Ambient_Car");
		isDriving = true;
		currentDistance = 0;
		score.SetActive(false);
		StartCoroutine(FadeIn(1f));
	}

	void OnEnable()
	{
		Messenger.AddListener<int>("GainHighwayGold", OnGainHighwayGold);
		Messenger.AddListener<bool>("PauseGame", OnPauseGame);
		Messenger.AddListener("ResumeGame", OnResumeGame);
	}

	void OnDisable()
	{
		Messenger.RemoveListener<int>("GainHighwayGold", OnGainHighwayGold);
		Messenger.RemoveListener<bool>("PauseGame", OnPauseGame);
		Messenger.RemoveListener("ResumeGame", OnResumeGame);
	}

	void FixedUpdate()
	{
		// Distance counts fixed steps, not world movement, and the label shows half of it in
		// metres: 100 steps read "50.0m".
		currentDistance += 1;

		distanceLabel.GetComponent<tk2dTextMesh>().text = ((currentDistance*0.5f).ToString("f1") + "m");
		distanceLabel.GetComponent<tk2dTextMesh>().Commit();
		// The marker travels 0 to 200 local units; with totalDistance 1000 and 250 steps it sits
		// at 50, and the clamp holds it at 200 past the end.
		pointPos = currentDistance / totalDistance * 200;

		if(pointPos > 200)
		{
			pointPos = 200;
		}
		distancePoint.transform.localPosition = new Vector3(distancePoint.transform.localPosition.x, pointPos, 0);

		// isDriving makes the finish run once, since currentDistance keeps growing afterwards.
		if(currentDistance >= totalDistance && isDriving)
		{
			isDriving = false;
			gameData.GetComponent<GameData>().playerGainedScore = gainedGold;
			Messenger.Broadcast("StopEnemySpawner");
			StartCoroutine(FadeOut());
		}
	}

	IEnumerator FadeIn(float delay)
	{
		whiteBlock.SetActive(true);
		yield return new WaitForSeconds(delay);
		whiteBlock.GetComponent<AnimateAlpha>().isAnimating = false;
		whiteBlock.GetComponent<AnimateAlpha>().alphaFrom = 1;
		whiteBlock.GetComponent<AnimateAlpha>().alphaTo = 0;
		whiteBlock.GetComponent<AnimateAlpha>().isAnimating = true;

		// START SPAWNING ENEMIES
		Messenger.Broadcast("StartEnemySpawner");
	}

	IEnumerator FadeOut()
	{
		whiteBlock.GetComponent<AnimateAlpha>().isAnimating = false;
		whiteBlock.GetComponent<AnimateAlpha>().alphaFrom = 0;
		whiteBlock.GetComponent<AnimateAlpha>().alphaTo = 1;
		whiteBlock.GetComponent<AnimateAlpha>().isAnimating = true;
		// The score screen appears three seconds after the fade to white starts.
		yield return new WaitForSeconds(3.0f);
		ShowScore();
	}

	void OnGainHighwayGold(int amt)
	{
		gainedGold += amt;
		goldLabel.GetComponent<tk2dTextMesh>().text = gainedGold.ToString();
		goldLabel.GetComponent<tk2dTextMesh>().Commit ();
	}

	void ShowScore()
	{
		AudioController.Play("Sound_Weapon_2_shot1");
		AudioController.Stop("Sound_Ambient_Car");
		score.SetActive(true);
		scoreLabel.GetComponent<tk2dTextMesh>().text = "Gained\n" + gainedGold.ToString() + "\ngold!";
		scoreLabel.GetComponent<tk2dTextMesh>().Commit();
		gameData.GetComponent<GameData>().isMiniGame = false;

		// Only a strictly higher total replaces highwayRecord and shows the high-score marker; a
		// tie does not.
		if(gainedGold > gameData.GetComponent<GameData>().highwayRecord)
		{
			gameData.GetComponent<GameData>().highwayRecord = gainedGold;
			scoreHighScore.SetActive(true);
		}
		else
		{
			scoreHighScore.SetActive(false);
		}
	}

	void OnPauseGame(bool show)
	{
		// gamePaused guards both handlers, so repeated pause or resume messages are ignored;
		// timeScale 0 also stops FixedUpdate and with it the distance count.
		if(!gamePaused)
		{
			gamePaused = true;
			pauseScreen.SetActive(true);
			CoroutineManager.PauseAllCoroutines();
			Time.timeScale = 0;
		}
	}

	void OnResumeGame()
	{
		if(gamePaused)
		{
			gamePaused = false;
			pauseScreen.SetActive(false);
			CoroutineManager.ResumeAllCoroutines();
			Time.timeScale = 1;
		}
	}
}
