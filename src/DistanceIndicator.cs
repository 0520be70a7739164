/*
 * Drives the level gauge on the HUD. Each physics step it reads the player's run distance and
 * either shows that distance (endless) or the distance left, moves a marker along a 200-unit bar,
 * or, on a stage whose completion distance is zero, shrinks a boss health fill instead. Start
 * picks one of these layouts from GameData's mode and stage and from the LevelController's
 * distance table, and FixedUpdate follows the same split by levelDist. Awake must find the game
 * data object before Start reads it. A BossEnrage message, heard only while the component is
 * enabled, swaps the boss head sprite.
 */
using UnityEngine;

public class DistanceIndicator : MonoBehaviour 
{
	public GameObject gameData;
	public GameObject levelController;
	public GameObject objPlayer;
	public GameObject indicatorPoint;
	public GameObject indicatorBar;
	public GameObject indicatorLabel;
	
	public GameObject objBoss;
	public GameObject bossHead;
	public GameObject bossHealthFill;
	public GameObject bossHealthBar;
	public GameObject bossHealthBG;
	
	public bool isEndless;
	public int chapter;
	public int level;
	public int stage;
	public float levelDist;
	public float currDist;
	public float pointPos;
	public float bossHealth;
	public float bossMaxHealth;
	public float healthScale, bossHealthFillSize;
	
	
	//--------------------------------------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------------------------------------
	void Awake () 
	{
		gameData = GameObject.FindGameObjectWithTag ("Game Data");
	}
	
	//--------------------------------------------------------------------------------------------------------------
	void OnEnable (){
		Messenger.AddListener ("BossEnrage", OnBossEnrage);
	}
	
	//--------------------------------------------------------------------------------------------------------------
	void OnDisable (){
		Messenger.RemoveListener ("BossEnrage", OnBossEnrage);
	}
	
	//--------------------------------------------------------------------------------------------------------------
	// Use this for initialization
	void Start () 
	{
		isEndless = gameData.GetComponent<GameData>().isEndless;
		chapter = gameData.GetComponent<GameData>().chapter;
		level = gameData.GetComponent<GameData>().level;
		stage = gameData.GetComponent<GameData>().stage;
		// The second index is the stage's place in its chapter, five stages per level: level 2,
		// stage 3 gives (2-1)*5+3 = 8.
		levelDist = levelController.GetComponent<LevelController>().completionDistance[chapter, (level-1)*5 + stage];
		
		// Zero distance outside endless mode marks a boss stage. The bar and marker give way to
		// the boss head and health bar, and the fill's starting height is saved as the full-health
		// size.
		if (levelDist == 0 && !isEndless) 
		{
			indicatorPoint.gameObject.SetActive(false);
			indicatorBar.gameObject.SetActive(false);
			bossHead.gameObject.SetActive(true);
			bossHealthFill.gameObject.SetActive(true);
			bossHealthBar.gameObject.SetActive(true);
			bossHealthBG.gameObject.SetActive(true);
			bossHead.GetComponent<tk2dSprite>().spriteId = bossHead.GetComponent<tk2dSprite>().GetSpriteIdByName("boss_head_" + chapter.ToString());
			bossHealthFillSize = bossHealthFill.transform.localScale.y;
		}
		else {
			if (isEndless) {
				indicatorPoint.gameObject.SetActive(false);
				indicatorBar.gameObject.SetActive(false);
			} else {
				indicatorPoint.gameObject.SetActive(true);
				indicatorBar.gameObject.SetActive(true);
			}
			bossHead.gameObject.SetActive(false);
			bossHealthFill.gameObject.SetActive(false);
			bossHealthBar.gameObject.SetActive(false);
			bossHealthBG.gameObject.SetActive(false);
		}
	}
	
	//--------------------------------------------------------------------------------------------------------------
	void FixedUpdate () 
	{
		currDist = objPlayer.GetComponent<PlayerController>().runDistance;
		if (isEndless) 
		{
			// Distances are halved for display, so a runDistance of 125 shows "62.5m".
			indicatorLabel.GetComponent<tk2dTextMesh>().text = (currDist/2f).ToString("f1") + "m";
		}
		else 
		{
			// Shows the distance still to go, floored at zero once the player passes the goal.
			float labelDist = (levelDist - currDist)/2f;
			if (labelDist < 0) labelDist = 0f;
			indicatorLabel.GetComponent<tk2dTextMesh>().text = labelDist.ToString("f1") + "m";
		}
			
		indicatorLabel.GetComponent<tk2dTextMesh>().Commit();
		
		if (levelDist > 0) 
		{
			// Marker height is the fraction covered times 200, capped at the bar's top: 300 of 600
			// gives 100.
			pointPos = (currDist/levelDist)*200f;
			if (pointPos > 200) pointPos = 200;
			indicatorPoint.transform.localPosition = new Vector3(indicatorPoint.transform.localPosition.x, pointPos, 0f);
		}
		else if (objBoss != null)
		{
			// Max health is read the first time this branch runs with it still zero, then kept for
			// later steps.
			if (bossMaxHealth == 0) bossMaxHealth = objBoss.GetComponent<EnemyBoss>().maxHealth;
			
			bossHealth = objBoss.GetComponent<EnemyBoss>().health;		
			// Fill height scales with the health fraction: 50 of 200 health with a saved size of 4
			// gives 1, and negative health clamps to 0.
			healthScale = bossHealth/bossMaxHealth*bossHealthFillSize;
			if (healthScale < 0) healthScale = 0f;
			bossHealthFill.transform.localScale = new Vector3 (bossHealthFill.transform.localScale.x, healthScale, 1f);
		}
	}
	
	void OnBossEnrage ()
	{
		// The enraged head uses the chapter sprite name with "b" appended.
		bossHead.GetComponent<tk2dSprite>().spriteId = bossHead.GetComponent<tk2dSprite>().GetSpriteIdByName("boss_head_" + chapter.ToString() + "b");
	}
}
