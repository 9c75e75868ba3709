/*
 * Mirrors the hero's energy as text and a fill fraction, updated by a static Player event while
 * enabled, so 20 of 80 fills a quarter.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerEnergyBar : MonoBehaviour
{
	public Image fillEnergyBar;
	public Text textEnergyBar;
	
	private void OnEnable()
	{
		Player.OnUpdateUIEnergyPlayer += UpdateEnergyPlayer;
	}
	
	private void UpdateEnergyPlayer(float maxEnergy, float currentEnergy)
	{
		textEnergyBar.text = currentEnergy + " / " + maxEnergy;
		fillEnergyBar.fillAmount = currentEnergy / maxEnergy;
	}

	private void OnDisable()
	{
		Player.OnUpdateUIEnergyPlayer -= UpdateEnergyPlayer;
	}
}
