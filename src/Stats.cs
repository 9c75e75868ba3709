using UnityEngine;
/// <summary>
/// Lo que caracteriza a cada personaje generico
/// Stats Vida Maxima Vida Actual Cooldown Speed  Velocidad en combate Velocidad de movimiento Daño
/// </summary>
[System.Serializable]
public class Stats 
{
    public float speedMovement;
    public float delayAttack;
    public float damageAttack;
    public float dodge;
    public float life;
    public float maxLife;
    public float armor;
    public float energy;
    public float maxEnergy;
}
