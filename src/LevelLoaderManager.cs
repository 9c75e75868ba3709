/*
 * Tracks the dungeon level, records the highest level reached in PlayerPrefs and grows the room
 * size as levels advance.
 */
using UnityEngine;

public class LevelLoaderManager : Singleton<LevelLoaderManager>
{
    [SerializeField]
    int increaseRoomWidth;

    [SerializeField]
    int increaseRoomHeight;

    [SerializeField]
    int currentLevel = 1;
    public void IncreaseLevel(bool increase)
    {
        if (!increase)
            return;
        currentLevel ++;
        if(PlayerPrefs.GetInt(Constant.MAXLEVEL) < currentLevel)
        {
            PlayerPrefs.SetInt(Constant.MAXLEVEL, currentLevel);
        }
        // Every fifth level adds one tile of width and height: reaching level 5 gives +1, and
        // level 10 gives +2.
        if (currentLevel % 5 == 0)
        {
            increaseRoomWidth++;
            increaseRoomHeight++;
        }
    }

    public void ResetLevel()
    {
        // The stored highest level is left as it is, so unlocks based on it persist after a reset.
        currentLevel = 1;
        increaseRoomWidth = 0;
        increaseRoomHeight = 0;
    }

    public int GetIncreaseRoomWidth()
    {
        return increaseRoomWidth;
    }

    public int GetIncreaseRoomHeight()
    {
        return increaseRoomHeight;
    }

    public int GetCurrentLevel()
    {
        return currentLevel;
    }
}
