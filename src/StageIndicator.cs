/*
 * Sets the stage label once at start: a localized endless caption, or chapter and stage number
 * above a localized caption.
 */
using UnityEngine;

public class StageIndicator : MonoBehaviour 
{
    public GameObject gameData;
    public GameObject stageLabel;
    

    void Awake ()
    {
        gameData = GameObject.FindGameObjectWithTag("Game Data");
    }

    void Start ()
    {
        if (gameData.GetComponent<GameData>().isEndless)
        {
            // Literal backslash-n pairs in the text become line breaks.
            stageLabel.GetComponent<tk2dTextMesh>().text = (Localization.instance.Get("gameplayIndicatorEndless")).Replace("\\n", "\n");
        }
        else
        {
            // Stages count across levels: chapter 2, level 3, stage 2 shows 2-12.
            stageLabel.GetComponent<tk2dTextMesh>().text = gameData.GetComponent<GameData>().chapter + "-" + ((gameData.GetComponent<GameData>().level -1) * 5 + gameData.GetComponent<GameData>().stage) + "\n" + Localization.instance.Get("gameplayIndicator");
        }

        stageLabel.GetComponent<tk2dTextMesh>().Commit();
    }
}
