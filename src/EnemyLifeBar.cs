/*
 * Shows the current foe's name and life bar, driven by two static Enemy events that it listens to
 * only while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyLifeBar : MonoBehaviour
{
	public Transform container;
	public Image fillLifeBar;
	public Text textLifeBar;
	public Text textNameEnemy;
	
	private void OnEnable()
	{
		Enemy.OnUpdateUIEnemy += UpdateUIEnemy;
        Enemy.OnInitUIEnemy += InitUIEnemy;
	}

    private void UpdateUIEnemy(float maxLife, float currentLife)
    {
        textLifeBar.text = currentLife + " / " + maxLife;
        // Fill is the life fraction, so 30 of 120 gives 0.25, and the bar hides once life reaches
        // zero or less.
        fillLifeBar.fillAmount = currentLife / maxLife;
        if (currentLife <= 0)
        {
            container.gameObject.SetActive(false);
        }
    }

    private void InitUIEnemy(float maxLife, float currentLife, string nameEnemy)
    {
        container.gameObject.SetActive(true);
        textLifeBar.text = currentLife + " / " + maxLife;
        // Starts full whatever currentLife is.
        fillLifeBar.fillAmount = 1f;
        textNameEnemy.text = nameEnemy;
    }

    private void OnDisable()
    {
        Enemy.OnUpdateUIEnemy -= UpdateUIEnemy;
        Enemy.OnInitUIEnemy -= InitUIEnemy;
    }

}
