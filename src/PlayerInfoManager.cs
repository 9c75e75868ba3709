/*
 * Keeps the player's gold and level, updates the gold display on each change and sells level-ups
 * for gold.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInfoManager : Singleton<PlayerInfoManager>
{
    public UIGold goldUI;
    [SerializeField]
    int currentGold = 0;

    [SerializeField]
    int goldForLevelUp = 25;

    [SerializeField]
    int currentPlayerLevel = 1;

    // Start is called before the first frame update
    void Start()
    {
        goldUI.ChangeTextGold(currentGold);
    }

    public bool IsEnoughGold()
    {
        return currentGold >= CalculateGold();
    }

    public void AddGold(int amount)
    {
        currentGold += amount;
        goldUI.ChangeTextGold(currentGold);
    }
    bool RemoveGold()
    {
        if (IsEnoughGold())
        {
            currentGold -= CalculateGold();
            goldUI.ChangeTextGold(currentGold);
            return true;
        }
        else
        {
            Debug.LogError("No hay suficiente oro");
            return false;
        }
    }

    public   int CalculateGold()
    {
        // The cost grows by goldForLevelUp plus 10 per level: with 25, level 1 costs 25, level 2
        // costs 60 and level 3 costs 95.
        return (goldForLevelUp * currentPlayerLevel) + 10 * (currentPlayerLevel - 1);
    }

    public int GetCurrentPlayerLevel()
    {
        return currentPlayerLevel;
    }

    public void UploadLevel()
    {
        // The level rises only when the cost could be paid; otherwise gold is unchanged and an
        // error is logged.
        if (RemoveGold())
        {
            currentPlayerLevel++;
        }
    }
}
