/*
 * One-shot trap trigger. The first player contact latches isTriggered, picks a trap number from
 * the player's chapter, swaps the sprite to its sprung frame and lets SpringTrap instantiate the
 * matching trap prefabs from Resources. OnTriggerEnter does not call the base handler, so this
 * switch deals no FieldObstacle damage.
 */
using UnityEngine;

public class FieldTrapSwitch : FieldObstacle {

	public int triggerNum;

	public GameObject sprite;
	public tk2dSpriteCollectionData spriteCollection;

	public bool isTriggered;
	public int trapNum;

	// Use this for initialization
	protected override void Start () 
	{
		base.Start();
	}

	protected override void OnTriggerEnter (Collider col)
	{
		if(col.gameObject.tag == "Player Object" && !isTriggered)
		{
			isTriggered = true;

			if(col.gameObject.GetComponent<PlayerController>().chapter == 1)
			{
				trapNum = 1;
			}
			else if (col.gameObject.GetComponent<PlayerController>().chapter == 2)
			{
				// Integer Random.Range excludes its upper bound, so chapter 2 gets trap 2 or 3,
				// and any chapter other than 1 or 2 gets 4 or 5.
				trapNum = Random.Range (2, 4);
			}
			else
			{
				trapNum = Random.Range (4, 6); 
			}

			// The sprite name is built from triggerNum, so 3 gives "trap_trigger_3_sprung".
			sprite.GetComponent<tk2dSprite>().spriteId = sprite.GetComponent<tk2dSprite>().GetSpriteIdByName("trap_trigger_"+triggerNum+"_sprung");

			SpringTrap(trapNum);
		}
	}

	void SpringTrap(int num)
	{
		Debug.Log ("Trap number " + num + " is sprung!");

		switch (num)
		{
		case 1:
			if(Random.value < 0.5f)
			{
				Instantiate(Resources.Load("traps/trap_flamethrower_left"), new Vector3(-75, 0, 0), Quaternion.Euler(0, 0, 0));
			}
			else
			{
				Instantiate(Resources.Load("traps/trap_flamethrower_right"), new Vector3(75, 0, 0), Quaternion.Euler(0, 0, 0));
			}
			break;
		case 2:

			Instantiate(Resources.Load("traps/trap_log"), new Vector3(-150, 50, -50), Quaternion.Euler(0, 0, 0));
			Instantiate(Resources.Load("traps/trap_log"), new Vector3(150, 50, -50), Quaternion.Euler(0, 0, 0));
			break;
		case 3:

			// Five columns at x = i*25-50 (-50, -25, 0, 25, 50), each with an even chance of a
			// spawner placed at y = -d, z = d for a distance d from 150 to 200.
			for(int i = 0; i < 5; i ++)
			{
				float spawnDist = Random.Range(150f, 200f);
				if(Random.value > 0.5f)
				{
					Instantiate(Resources.Load("traps/trap_rockslide_spawner"), new Vector3(i*25-50, -spawnDist, spawnDist), Quaternion.Euler(0, 0, 0));
				}
			}
			break;
		case 4:
			float roll = Random.value;

			// Three roughly equal outcomes: both short flamethrowers, a long left one or a long
			// right one.
			if(roll < 0.33f)
			{
				Instantiate(Resources.Load("traps/trap_flamethrower_left"), new Vector3(-75, 0, 0), Quaternion.Euler(0, 0, 0));
				Instantiate(Resources.Load("traps/trap_flamethrower_right"), new Vector3(75, 0, 0), Quaternion.Euler(0, 0, 0));
			}
			else if (roll < 0.67)
			{
				Instantiate(Resources.Load("traps/trap_flamethrower_left_long"), new Vector3(-75, 0, 0), Quaternion.Euler(0, 0, 0));
			}
			else
			{
				Instantiate(Resources.Load("traps/trap_flamethrower_right_long"), new Vector3(75, 0, 0), Quaternion.Euler(0, 0, 0));
			}
			break;
		case 5:

			for(int i = 0; i < 5; i ++)
			{
				float spawnDist = Random.Range(150f, 200f);
				if(Random.value > 0.5f)
				{
					Instantiate(Resources.Load("traps/trap_missile_spawner"), new Vector3(i*25-50, -spawnDist, spawnDist), Quaternion.Euler(0, 0, 0));
				}
			}
			break;
		}
	}
}
