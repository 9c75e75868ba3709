/*
 * Raises the player's stats for upgrades. Stats is a class, so the reference cached in Start is
 * the same object Player uses, and each change applies at once.
 */
using UnityEngine;

public class PlayerLevelStats : MonoBehaviour
{
    private Stats stats;

    private void Start()
    {
        stats = GetComponent<Player>().stats;
    }

    public Stats GetStats()
    {
        return stats;
    }

    public void IncreaseDamage(int moreDamage)
    {
        stats.damageAttack += moreDamage;
        UpdateStats();
    }

    public void IncreaseArmor(int moreArmor)
    {
        stats.armor += moreArmor;
        UpdateStats();
    }

    public void IncreaseLife(int moreLife)
    {
        // Only maxLife grows; current life stays the same, and the bar is refreshed to show the
        // new maximum.
        stats.maxLife += moreLife;
        UpdateStats();
        GetComponent<Player>().UpdateBarLife();
    }

    public void IncreaseDodge(int moreDodge)
    {
        stats.dodge+= moreDodge;
        UpdateStats();
    }

    public void IncreaseSpeedAttack(float moreSpeedAttack)
    {
        stats.delayAttack -= moreSpeedAttack;
        // Rounds to two decimals to keep float drift out: 1.0 minus 0.05 stores 0.95.
        stats.delayAttack = Mathf.Round(stats.delayAttack * 100) / 100;
        UpdateStats();
    }

    void UpdateStats()
    {
        GetComponent<Characters>().stats = stats;
    }
}
