/*
 * Picks the active mode and level from values saved in PlayerPrefs and turns on their objects. It
 * then hands the level's enemy count and description to the score, game and UI managers.
 * saveProgress marks the current level finished by name, moves to the next level if one exists,
 * and stores that index for the next load.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class modActivator : MonoBehaviour
{
    #region Variables
    public static modActivator instance;
    public int modIndex;
    public int currentLevelIndex;

    [Space(10)]
    public List<mod> mods;

    [Space(10)]
    public scoresManager scoresManager;
    public gameManager gameManager;
    public inGameUiManager uiManager;

    public string modString = "mod";
    [Space(10)]
    public string currentLevelString = "Current Level";
    #endregion

    [System.Serializable]
    public class mod
    {
        public string modName;
        public GameObject modLevelsObject;
        [Header("Levels: ")]
        public List<level> levels;

        [System.Serializable]
        public class level
        {
            public string levelName;
            public GameObject levelObject;
            public bool isCompleted;
            [Space(10)]
            [TextArea(5, 10)]
            public string discription;
        }
    }

    void Awake()
    {
        //Initialize variables
        instance = this;
        // Missing keys read as 0, so a first run starts at the first mode and the first level.
        modIndex = PlayerPrefs.GetInt(modString);
        currentLevelIndex = PlayerPrefs.GetInt(currentLevelString);

        for (int i = 0; i < mods.Count; i++)
        {
            if(i == modIndex) { mods[i].modLevelsObject.SetActive(true); }
        }

        for (int i = 0; i < mods[modIndex].levels.Count; i++)
        {
            // Completion is tracked by level name, so two levels that share a name also share one
            // finished flag.
            if (PlayerPrefs.GetString(mods[modIndex].levels[i].levelName) == "finished") { mods[modIndex].levels[i].isCompleted = true;  }

            if (i == currentLevelIndex)
            {
                mods[modIndex].levels[currentLevelIndex].levelObject.SetActive(true);
                // The target score is the count of enemyAI components under the level, inactive
                // ones included; a level with three enemies needs 3.
                scoresManager.scoresToWin = mods[modIndex].levels[currentLevelIndex].levelObject.transform.GetComponentsInChildren<enemyAI>(true).Length;
                this.gameManager.scoresToWin = mods[modIndex].levels[currentLevelIndex].levelObject.transform.GetComponentsInChildren<enemyAI>(true).Length;
                uiManager.objectiveDescription = mods[modIndex].levels[i].discription;

                print(mods[modIndex].modName + "/" + mods[modIndex].levels[currentLevelIndex].levelName + " activated.");
            }
        }
    }

    public void saveProgress()
    {
        PlayerPrefs.SetString(mods[modIndex].levels[currentLevelIndex].levelName, "finished");

        // On the last level the index stays where it is, so that level loads again next time, and
        // the log below names it.
        if(currentLevelIndex + 1 < mods[modIndex].levels.Count) { currentLevelIndex += 1; }

        PlayerPrefs.SetInt(currentLevelString, currentLevelIndex);

        print("Level " + mods[modIndex].levels[currentLevelIndex].levelName + " saved.");
    }
}
