/*
 * Rolls for a potion drop. On success it shows the potion sprite, enables its animation and
 * announces the item type through a static event.
 */
using UnityEngine;


public class DropItem : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;

    public delegate void EventDropItem(EnumDropItem.TypeDropItem dropItem);
    public static event EventDropItem OnEventDropItem;

    public Sprite potionHealth;
    public Sprite potionEnergy;


    [Range(0, 100)] 
    public int rangeItemPotionHealth;

    [Range(0, 100)]
    public int rangeItemPotionEnergy;

    public void Drop()
    {
        // Health is rolled first and energy only when health misses, so at most one potion drops:
        // with ranges of 30 and 20, the chances are 30% and 70% of 20%, which is 14%.
        if (DropPotionHealth())
        {
            AddItem(EnumDropItem.TypeDropItem.PotionHealth);
            InitAnimatorDrop(potionHealth);
        }
        else if (DropPotionEnergy())
        {
            AddItem(EnumDropItem.TypeDropItem.PotionEnergy);
            InitAnimatorDrop(potionEnergy);
        }
    }

    private bool DropPotionHealth()
    {
        // The roll is 0 to 99, so a range of 0 never drops and 100 always does.
        int variableRandom = UnityEngine.Random.Range(0, 100);
        return variableRandom < rangeItemPotionHealth ? true : false;
    }

    private bool DropPotionEnergy()
    {
        int variableRandom = UnityEngine.Random.Range(0, 100);
        return variableRandom < rangeItemPotionEnergy ? true : false;
    }

    private void AddItem(EnumDropItem.TypeDropItem dropItem)
    {
        if (OnEventDropItem != null)
        {
            OnEventDropItem(dropItem);
        }
    }

    private void InitAnimatorDrop(Sprite spritePotion)
    {
        spriteRenderer.sprite = spritePotion;
        spriteRenderer.GetComponent<Animator>().enabled = true;
    }

}
