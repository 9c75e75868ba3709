/*
 * Enemy behaviour on top of Characters. It reports its life to the enemy UI through static events
 * and scales its stats to the current level. On death it frees its board node, ends combat, pays
 * gold, rolls an item drop, plays the death sound and deactivates itself shortly after.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(DropItem))]
public class Enemy : Characters
{
    public delegate void UpdateUIEnemy(float maxLife, float currentLife);
    public static event UpdateUIEnemy OnUpdateUIEnemy;

    public delegate void InitUIEnemy(float maxLife, float currentLife,string nameEnemy);
    public static event InitUIEnemy OnInitUIEnemy;

    public string nameEnemy;
 
    private DropItem dropItem;

    public IntRange rangeGold = new IntRange(5, 8);


    private void Start()
    {
        dropItem = GetComponent<DropItem>();
    }

    public void ActiveUIEnemy()
    {
        if(OnInitUIEnemy != null)
        {
            OnInitUIEnemy(stats.maxLife, stats.life, nameEnemy);
        }
    }

    public void IncreaseStats()
    {
        int currentLevel = Singleton<LevelLoaderManager>.Instance.GetCurrentLevel();
        // Integer division steps the multiplier every 25 levels: level 24 gives 1, level 25 gives
        // 2, level 50 gives 3.
        int multiplier = (currentLevel / 25) +1;

        
        // Multiplies the current values, so each extra call compounds: two calls at level 30 scale
        // the stats by 4.
        stats.damageAttack *= multiplier;
        stats.maxLife *= multiplier;
        stats.life *= multiplier;
        stats.armor *= multiplier;
        rangeGold.m_Min *= multiplier;
        rangeGold.m_Max *= multiplier;
    }

    protected override void UpdateUI()
    {
        if (OnUpdateUIEnemy != null)
        {
            OnUpdateUIEnemy(stats.maxLife,stats.life);
        }
    }

    protected override void Dead()
    {
        CallChangeStateNode(transform.position, true);
        Singleton<PlayLevelManager>.Instance.FinishCombat();
        Drop();
        charactersFX.PlayDead();
        StartCoroutine("DesactivePrefab");
    }
    
    IEnumerator DesactivePrefab()
    {
        // Waits so the death animation and sound can play before the object is hidden.
        yield return new WaitForSeconds(1.8f);
        gameObject.SetActive(false);
    }

    void Drop()
    {
        Singleton<PlayerInfoManager>.Instance.AddGold(rangeGold.Random);
        dropItem.Drop();
    }


}
