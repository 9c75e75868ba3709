/*
 * Holds the potion types that DropItem reports to its listeners.
 */
using UnityEngine;

public class EnumDropItem : MonoBehaviour
{
    public enum TypeDropItem
    {
        PotionHealth,
        PotionEnergy

    }
}
