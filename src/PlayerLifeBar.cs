/*
 * Mirrors the hero's life as text and a fill fraction while enabled, so 45 of 90 gives 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerLifeBar : MonoBehaviour
{
	public Image fillLifeBar;
	public Text textLifeBar;
	
	private void OnEnable()
	{
		Player.OnUpdateUIPlayer += UpdateUIPlayer;
	}
	
	private void UpdateUIPlayer(float maxLife, float currentLife)
	{
		textLifeBar.text = currentLife + " / " + maxLife;
		fillLifeBar.fillAmount = currentLife / maxLife;
	}
	
	private void OnDisable()
	{
		Player.OnUpdateUIPlayer -= UpdateUIPlayer;
	}
	
}
