/*
 * Spawns the scrolling ground tiles for the chapter, level and stage read from the GameData
 * object. Start picks one ground prefab, builds a table of 20-step tile sequences and a list of
 * tile names that need a companion tile, then spawns the first tile at z 0. Each later tile comes
 * from a SpawnGround message carrying its z position. OnSpawnGround sets the prefab's sprite from
 * the next sequence entry, clones it, and lets CheckExtraSprite add a second tile above. It then
 * advances a counter that wraps every 20 tiles.
 */
using UnityEngine;

public class GroundSpawner : MonoBehaviour
{
    // ************
    // SCRIPT LINKS
    // ************
    public GameObject gameData;
    [HideInInspector]
    public GameObject objPlayer;
    public GameObject objLevel;
    public GameObject objRiver;

    /// <summary>
    /// Ground prefabs, three per chapter in level order; Start picks one by chapter and level.
    /// </summary>
    public GameObject[] objGrounds;
    /// <summary>
    /// The chosen prefab acts as a template: its sprite and GroundScroll fields are changed in
    /// place before each Instantiate, so every clone inherits the settings current at that moment.
    /// </summary>
    public GameObject objGround;

    public int chapter;
    public int level;
    public int stage;
    
    public tk2dSpriteCollectionData spriteCollection;
    public int spriteID;
    public string spriteString;

    /// <summary>
    /// Vertical offset: main tiles are placed at minus this value on y, companion tiles at plus
    /// this value.
    /// </summary>
    public float groundDistance;
    /// <summary>
    /// Position in the current 20-entry sequence, kept in 0..19 by the wrap in OnSpawnGround.
    /// </summary>
    public int groundCounter;

    /// <summary>
    /// Tile names that get a second tile with a b suffix; filled by InitalizeExtraSprites and
    /// compared exactly against spriteString.
    /// </summary>
    public string[] extraSprites;

    public bool isMiniGame;
    
    /// <summary>
    /// A fixed run of 20 tile numbers; each number becomes the last part of a sprite name such as
    /// tileset_2_1_2.
    /// </summary>
    public struct GroundList
    {
        public int[] sequence;
        /// <summary>
        /// Copies the 20 arguments in order into a new array, so sequence[0] is ground1 and
        /// sequence[19] is ground20.
        /// </summary>
        public GroundList(int ground1, int ground2, int ground3, int ground4, int ground5, int ground6, int ground7, int ground8, int ground9, int ground10, int ground11, int ground12, int ground13, int ground14, int ground15, int ground16, int ground17, int ground18, int ground19, int ground20) 
        {
            sequence = new int[20];
            sequence[0] = ground1;
            sequence[1] = ground2;
            sequence[2] = ground3;
            sequence[3] = ground4;
            sequence[4] = ground5;
            sequence[5] = ground6;
            sequence[6] = ground7;
            sequence[7] = ground8;
            sequence[8] = ground9;
            sequence[9] = ground10;
            sequence[10] = ground11;
            sequence[11] = ground12;
            sequence[12] = ground13;
            sequence[13] = ground14;
            sequence[14] = ground15;
            sequence[15] = ground16;
            sequence[16] = ground17;
            sequence[17] = ground18;
            sequence[18] = ground19;
            sequence[19] = ground20;
        }
    };

    /// <summary>
    /// Indexed [chapter, (level - 1) * 5 + stage]; InitializeGroundList fills chapters 1 to 4 and
    /// columns 1 to 15.
    /// </summary>
    public GroundList [,] listGround;

    /// <summary>
    /// Tag lookups run in Awake so the Game Data object is already found when Start reads it.
    /// </summary>
    void Awake ()
    {
        gameData = GameObject.FindGameObjectWithTag("Game Data");
        objPlayer = GameObject.FindGameObjectWithTag("Player Object");
        objLevel = GameObject.FindGameObjectWithTag("Level Controller");
    }

    void Start ()
    {
        isMiniGame = gameData.GetComponent<GameData>().isMiniGame;

        chapter = gameData.GetComponent<GameData>().chapter;
        level = gameData.GetComponent<GameData>().level;
        stage = gameData.GetComponent<GameData>().stage;

        // Three prefabs per chapter: chapter 2 level 3 gives index (2 - 1) * 3 + (3 - 1) = 5.
        // Chapter 0 or below uses the level alone, so level 1 gives index 0.
        if (chapter > 0)
        {
            objGround = objGrounds[((chapter -1) * 3) + (level - 1)];
        }
        else
        {
            objGround = objGrounds[0 + (level - 1)];
        }

        // Both tables must exist before the first spawn below, which reads them.
        InitializeGroundList();
        InitalizeExtraSprites();

        // Spawns the first tile at z 0; later tiles arrive through the SpawnGround message.
        OnSpawnGround(0f);
    }

    void OnEnable ()
    {
        // SpawnGround carries the z position of the next tile; removing the listener in OnDisable
        // stops a disabled spawner from reacting.
        Messenger.AddListener<float>("SpawnGround", OnSpawnGround);
    }

    void OnDisable ()
    {
        Messenger.RemoveListener<float>("SpawnGround", OnSpawnGround);
    }

    /// <summary>
    /// Called once from Start and then once per SpawnGround message; each call places one tile at
    /// posZ, possibly a companion, and moves one step through the sequence.
    /// </summary>
    void OnSpawnGround (float posZ)
    {
        //get sprites
        spriteID = objGround.GetComponent<tk2dSprite>().GetSpriteIdByName("tileset_" + chapter + "_" + level + "_" + listGround[chapter, ((level - 1) * 5) + stage].sequence[groundCounter]);
        // Example: chapter 2, level 1, stage 2 reads column (1 - 1) * 5 + 2 = 2; with
        // groundCounter 1 the entry is 2, giving tileset_2_1_2. The name is kept in spriteString
        // for CheckExtraSprite.
        spriteString = "tileset_" + chapter + "_" + level + "_" + listGround[chapter, ((level - 1) * 5) + stage].sequence[groundCounter];
        // Setting the prefab's sprite before Instantiate makes the clone use it.
        objGround.GetComponent<tk2dSprite>().spriteId = spriteID;
        
        // Reset because CheckExtraSprite may have left tiled true and a b sprite on the prefab
        // from the previous call; the sprite itself is reset just above.
        objGround.GetComponent<GroundScroll>().tiled = false;
        objGround.GetComponent<GroundScroll>().isMiniGame = isMiniGame;

        // Rotating 90 degrees about x lays the sprite flat; it sits groundDistance below the
        // origin at the given z.
        Instantiate(objGround, new Vector3(0,-groundDistance,posZ), Quaternion.Euler(90,0,0));

        // Runs after the main clone exists, so the prefab changes it makes cannot affect that
        // tile.
        CheckExtraSprite(posZ);

        groundCounter += 1;
        Debug.Log(groundCounter);

        // Wraps after the 20th tile so sequence[groundCounter] stays in range and the pattern
        // repeats: counter 19 becomes 20 and is reset to 0.
        if (groundCounter > 19)
        {
            groundCounter = 0;
        }
    }

    /// <summary>
    /// Linear exact-string search. On the first match the prefab gets the sprite named with a b
    /// suffix and tiled true, and a clone is placed groundDistance above the origin at the same z.
    /// With no match nothing is spawned and the prefab is left unchanged.
    /// </summary>
    void CheckExtraSprite (float posZ)
    {
        for (int i = 0; i < extraSprites.Length; i++)
        {
            if (extraSprites[i] == spriteString)
            {
                objGround.GetComponent<tk2dSprite>().spriteId = objGround.GetComponent<tk2dSprite>().GetSpriteIdByName(extraSprites[i] + "b");
                objGround.GetComponent<GroundScroll>().tiled = true;
                Instantiate(objGround, new Vector3(0,groundDistance,posZ), Quaternion.Euler(90,0,0));
                return;
            }
        }
    }

    void InitalizeExtraSprites ()
    {
        // Nine names, each a full tileset name built the same way as spriteString; for example a
        // tileset_2_1_1 tile gets a companion using tileset_2_1_1b.
        extraSprites = new string [9];

        extraSprites[0] = "tileset_2_1_1";
        extraSprites[1] = "tileset_2_1_2";
        extraSprites[2] = "tileset_2_3_1";
        extraSprites[3] = "tileset_2_3_2";
        extraSprites[4] = "tileset_3_3_1";
        extraSprites[5] = "tileset_3_3_2";
        extraSprites[6] = "tileset_4_1_1";
        extraSprites[7] = "tileset_4_3_1";
        extraSprites[8] = "tileset_4_3_2";
    }
    
    void InitializeGroundList ()
    {
        // Rows are chapters, columns are (level - 1) * 5 + stage: columns 1 to 5 are level 1, 6 to
        // 10 level 2, 11 to 15 level 3.
        listGround = new GroundList [5, 16];

        listGround[1, 1]  = new GroundList (1, 2, 3, 4, 2, 4, 3, 1, 2, 1, 3, 2, 4, 2, 4, 3, 2, 4, 1, 3);
        listGround[1, 2]  = new GroundList (1, 2, 3, 4, 2, 4, 3, 1, 2, 1, 3, 2, 4, 2, 4, 3, 2, 4, 1, 3);
        listGround[1, 3]  = new GroundList (1, 2, 3, 4, 2, 4, 3, 1, 2, 1, 3, 2, 4, 2, 4, 3, 2, 4, 1, 3);
        listGround[1, 4]  = new GroundList (1, 2, 3, 4, 2, 4, 3, 1, 2, 1, 3, 2, 4, 2, 4, 3, 2, 4, 1, 3);
        listGround[1, 5]  = new GroundList (1, 2, 3, 4, 2, 4, 3, 1, 2, 1, 3, 2, 4, 2, 4, 3, 2, 4, 1, 3);
        listGround[1, 6]  = new GroundList (1, 2, 3, 4, 5, 6, 3, 4, 5, 6, 3, 4, 1, 2, 5, 6, 3, 4, 1, 2);
        listGround[1, 7]  = new GroundList (1, 2, 3, 4, 5, 6, 3, 4, 5, 6, 3, 4, 1, 2, 5, 6, 3, 4, 1, 2);
        listGround[1, 8]  = new GroundList (1, 2, 3, 4, 5, 6, 3, 4, 5, 6, 3, 4, 1, 2, 5, 6, 3, 4, 1, 2);
        listGround[1, 9]  = new GroundList (1, 2, 3, 4, 5, 6, 3, 4, 5, 6, 3, 4, 1, 2, 5, 6, 3, 4, 1, 2);
        listGround[1, 10] = new GroundList (1, 2, 3, 4, 5, 6, 3, 4, 5, 6, 3, 4, 1, 2, 5, 6, 3, 4, 1, 2);
        listGround[1, 11] = new GroundList (1, 2, 1, 1, 2, 1, 1, 3, 4, 4, 5, 2, 1, 1, 3, 4, 4, 4, 5, 1);
        listGround[1, 12] = new GroundList (1, 2, 1, 1, 2, 1, 1, 3, 4, 4, 5, 2, 1, 1, 3, 4, 4, 4, 5, 1);
        listGround[1, 13] = new GroundList (1, 2, 1, 1, 2, 1, 1, 3, 4, 4, 5, 2, 1, 1, 3, 4, 4, 4, 5, 1);
        listGround[1, 14] = new GroundList (1, 2, 1, 1, 2, 1, 1, 3, 4, 4, 5, 2, 1, 1, 3, 4, 4, 4, 5, 1);
        listGround[1, 15] = new GroundList (1, 2, 1, 1, 2, 1, 1, 3, 4, 4, 5, 2, 1, 1, 3, 4, 4, 4, 5, 1);
        
        // In chapter 2, only stage 1 of level 1 uses a strict 1, 2 alternation; stages 2 to 5
        // share a less regular mix.
        listGround[2, 1]  = new GroundList (1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2);
        listGround[2, 2]  = new GroundList (1, 2, 2, 1, 2, 1, 1, 2, 1, 2, 1, 2, 1, 1, 2, 2, 1, 2, 1, 2);
        listGround[2, 3]  = new GroundList (1, 2, 2, 1, 2, 1, 1, 2, 1, 2, 1, 2, 1, 1, 2, 2, 1, 2, 1, 2);
        listGround[2, 4]  = new GroundList (1, 2, 2, 1, 2, 1, 1, 2, 1, 2, 1, 2, 1, 1, 2, 2, 1, 2, 1, 2);
        listGround[2, 5]  = new GroundList (1, 2, 2, 1, 2, 1, 1, 2, 1, 2, 1, 2, 1, 1, 2, 2, 1, 2, 1, 2);
        listGround[2, 6]  = new GroundList (1, 2, 3, 2, 1, 1, 3, 2, 1, 2, 2, 3, 1, 2, 3, 2, 2, 1, 3, 2);
        listGround[2, 7]  = new GroundList (1, 2, 3, 2, 1, 1, 3, 2, 1, 2, 2, 3, 1, 2, 3, 2, 2, 1, 3, 2);
        listGround[2, 8]  = new GroundList (1, 2, 3, 2, 1, 1, 3, 2, 1, 2, 2, 3, 1, 2, 3, 2, 2, 1, 3, 2);
        listGround[2, 9]  = new GroundList (1, 2, 3, 2, 1, 1, 3, 2, 1, 2, 2, 3, 1, 2, 3, 2, 2, 1, 3, 2);
        listGround[2, 10] = new GroundList (1, 2, 3, 2, 1, 1, 3, 2, 1, 2, 2, 3, 1, 2, 3, 2, 2, 1, 3, 2);
        listGround[2, 11] = new GroundList (1, 1, 1, 2, 1, 1, 2, 1, 1, 1, 1, 2, 1, 1, 2, 1, 1, 1, 1, 2);
        listGround[2, 12] = new GroundList (1, 1, 1, 2, 1, 1, 2, 1, 1, 1, 1, 2, 1, 1, 2, 1, 1, 1, 1, 2);
        listGround[2, 13] = new GroundList (1, 1, 1, 2, 1, 1, 2, 1, 1, 1, 1, 2, 1, 1, 2, 1, 1, 1, 1, 2);
        listGround[2, 14] = new GroundList (1, 1, 1, 2, 1, 1, 2, 1, 1, 1, 1, 2, 1, 1, 2, 1, 1, 1, 1, 2);
        listGround[2, 15] = new GroundList (1, 1, 1, 2, 1, 1, 2, 1, 1, 1, 1, 2, 1, 1, 2, 1, 1, 1, 1, 2);

        listGround[3, 1]  = new GroundList (1, 1, 2, 1, 2, 2, 1, 2, 1, 2, 2, 1, 1, 2, 1, 1, 2, 2, 1, 2);
        listGround[3, 2]  = new GroundList (1, 1, 2, 1, 2, 2, 1, 2, 1, 2, 2, 1, 1, 2, 1, 1, 2, 2, 1, 2);
        listGround[3, 3]  = new GroundList (1, 1, 2, 1, 2, 2, 1, 2, 1, 2, 2, 1, 1, 2, 1, 1, 2, 2, 1, 2);
        listGround[3, 4]  = new GroundList (1, 1, 2, 1, 2, 2, 1, 2, 1, 2, 2, 1, 1, 2, 1, 1, 2, 2, 1, 2);
        listGround[3, 5]  = new GroundList (1, 1, 2, 1, 2, 2, 1, 2, 1, 2, 2, 1, 1, 2, 1, 1, 2, 2, 1, 2);
        listGround[3, 6]  = new GroundList (1, 1, 2, 1, 2, 2, 1, 2, 1, 2, 2, 1, 1, 2, 1, 1, 2, 2, 1, 2);
        listGround[3, 7]  = new GroundList (1, 1, 2, 1, 2, 2, 1, 2, 1, 2, 2, 1, 1, 2, 1, 1, 2, 2, 1, 2);
        listGround[3, 8]  = new GroundList (1, 1, 2, 1, 2, 2, 1, 2, 1, 2, 2, 1, 1, 2, 1, 1, 2, 2, 1, 2);
        listGround[3, 9]  = new GroundList (1, 1, 2, 1, 2, 2, 1, 2, 1, 2, 2, 1, 1, 2, 1, 1, 2, 2, 1, 2);
        listGround[3, 10] = new GroundList (1, 1, 2, 1, 2, 2, 1, 2, 1, 2, 2, 1, 1, 2, 1, 1, 2, 2, 1, 2);
        listGround[3, 11] = new GroundList (1, 2, 3, 2, 1, 3, 2, 1, 2, 3, 2, 3, 1, 3, 1, 3, 2, 1, 2, 3);
        listGround[3, 12] = new GroundList (1, 2, 3, 2, 1, 3, 2, 1, 2, 3, 2, 3, 1, 3, 1, 3, 2, 1, 2, 3);
        listGround[3, 13] = new GroundList (1, 2, 3, 2, 1, 3, 2, 1, 2, 3, 2, 3, 1, 3, 1, 3, 2, 1, 2, 3);
        listGround[3, 14] = new GroundList (1, 2, 3, 2, 1, 3, 2, 1, 2, 3, 2, 3, 1, 3, 1, 3, 2, 1, 2, 3);
        listGround[3, 15] = new GroundList (1, 2, 3, 2, 1, 3, 2, 1, 2, 3, 2, 3, 1, 3, 1, 3, 2, 1, 2, 3);
        
        // Chapter 4 level 1 uses tile 1 for all 20 steps; levels 2 and 3 share the chapter 3
        // pattern.
        listGround[4, 1]  = new GroundList (1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
        listGround[4, 2]  = new GroundList (1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
        listGround[4, 3]  = new GroundList (1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
        listGround[4, 4]  = new GroundList (1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
        listGround[4, 5]  = new GroundList (1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
        listGround[4, 6]  = new GroundList (1, 1, 2, 1, 2, 2, 1, 2, 1, 2, 2, 1, 1, 2, 1, 1, 2, 2, 1, 2);
        listGround[4, 7]  = new GroundList (1, 1, 2, 1, 2, 2, 1, 2, 1, 2, 2, 1, 1, 2, 1, 1, 2, 2, 1, 2);
        listGround[4, 8]  = new GroundList (1, 1, 2, 1, 2, 2, 1, 2, 1, 2, 2, 1, 1, 2, 1, 1, 2, 2, 1, 2);
        listGround[4, 9]  = new GroundList (1, 1, 2, 1, 2, 2, 1, 2, 1, 2, 2, 1, 1, 2, 1, 1, 2, 2, 1, 2);
        listGround[4, 10] = new GroundList (1, 1, 2, 1, 2, 2, 1, 2, 1, 2, 2, 1, 1, 2, 1, 1, 2, 2, 1, 2);
        listGround[4, 11] = new GroundList (1, 1, 2, 1, 2, 2, 1, 2, 1, 2, 2, 1, 1, 2, 1, 1, 2, 2, 1, 2);
        listGround[4, 12] = new GroundList (1, 1, 2, 1, 2, 2, 1, 2, 1, 2, 2, 1, 1, 2, 1, 1, 2, 2, 1, 2);
        listGround[4, 13] = new GroundList (1, 1, 2, 1, 2, 2, 1, 2, 1, 2, 2, 1, 1, 2, 1, 1, 2, 2, 1, 2);
        listGround[4, 14] = new GroundList (1, 1, 2, 1, 2, 2, 1, 2, 1, 2, 2, 1, 1, 2, 1, 1, 2, 2, 1, 2);
        listGround[4, 15] = new GroundList (1, 1, 2, 1, 2, 2, 1, 2, 1, 2, 2, 1, 1, 2, 1, 1, 2, 2, 1, 2);
    }
}
