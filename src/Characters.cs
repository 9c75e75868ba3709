/*
 * Shared combat base for the player and enemies. Attack starts a coroutine that keeps striking the
 * target's ReceiveDamage until the target dies. ReceiveDamage applies dodge and armor, updates
 * life and shows floating text. On death it triggers the dying animation, stops this character's
 * own attack and ends combat through PlayLevelManager. Subclasses supply UpdateUI and Dead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public abstract class Characters : MonoBehaviour
{
    public delegate void ChangeNodeState(Vector2 position, bool isWalkable);
    /// <summary>
    /// The event is static, so one subscriber hears node changes from every character.
    /// </summary>
    public static event ChangeNodeState OnChangeNodeState;

    public Animator animFloatText;
    public CharactersFX charactersFX;
    [SerializeField]
    public Animator anim;
    public Stats stats;

    private Transform target;
    private Text floatText;


    public void Attack(Transform _target)
    {
        target = _target;

        StartCoroutine("InitAttack");

    }

    public void Walking(bool isWalking)
    {
        anim.SetBool("walking", isWalking);
    }

    public bool IsLife()
    {
        return stats.life > 0;
    }

    public void ReceiveDamage(float _damage)
    {
        if (DodgeAttack())
        {
            ActiveFloatText("DODGE!",Color.white);
            return;
        }
        // Armor is subtracted from each hit and never heals: a hit of 30 with armor 10 removes 20
        // life, and armor 40 removes 0.
        float damageReceived = _damage - stats.armor;
        if (damageReceived <0)
        {
            damageReceived = 0;
        }
        float lifeRest = stats.life - damageReceived;
        // Floors life at 0: with life 15 and 20 damage, this stores 0 rather than -5.
        stats.life = Mathf.Clamp(lifeRest, 0, lifeRest);

        ActiveFloatText(damageReceived.ToString(), Color.red);

        UpdateUI();
        if (!IsLife())
        {
            DeadCharacter();
            // Stops the attack loop by name, which works because Attack started it with the same
            // string.
            StopCoroutine("InitAttack");
            Singleton<PlayLevelManager>.Instance.FinishCombat();
        }
            
    }

    public void Health(float amount)
    {
        float healthNoClamp = stats.life + amount;
        // Caps life at maxLife only: life 90, maxLife 100 and amount 150 give 100.
        stats.life = Mathf.Clamp(healthNoClamp,  healthNoClamp,stats.maxLife);
        UpdateUI();
    }
    
    private bool DodgeAttack()
    {
        // The integer Range excludes its top value, so the roll is 1 to 100; a dodge of 25 avoids
        // the hit on rolls 1 to 24.
        int randomDodge = Random.Range(1, 101);
        return stats.dodge > randomDodge;
    }

    private void DeadCharacter()
    {
        anim.SetTrigger("dying");
        Dead();
    }

    protected abstract void UpdateUI();
    protected abstract void Dead();

    protected void CallChangeStateNode(Vector2 position,bool isWalkable)
    {
        OnChangeNodeState(position, true);
    }
    IEnumerator InitAttack()
    {
        Characters characterTarget = target.GetComponent<Characters>();
        while (true)
        {
            if (!characterTarget.IsLife())
                break;
            anim.SetTrigger("attacking");
            charactersFX.PlayAttack();
            // A short wind-up lands the hit after the attack animation has started; the loop
            // checks the target's life again before every swing.
            yield return new WaitForSeconds(0.3f);
            characterTarget.ReceiveDamage(stats.damageAttack);
            yield return new WaitForSeconds(stats.delayAttack);
        }
    }

    private void ActiveFloatText(string _text,Color _color)
    {
        if (!animFloatText)
        {
            Debug.LogError("Falta el animator del float text");
            return;
        }
        if(!floatText)
        {
            floatText = animFloatText.GetComponent<Text>();
        }
        floatText.text = _text;
        floatText.color = _color;
        animFloatText.SetTrigger("ShowText");
    }
}
