/*
 * Runs the stat upgrade screen. Each Increase call raises one stat, then UploadLevel asks the gold
 * manager to advance the level, refreshes the price and level labels, and enables the buttons only
 * if enough gold remains. OnEnable fills the same labels each time the screen opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayerAttributes : MonoBehaviour
{
	public Text textDamage;
	public Text textArmor;
	public Text textLife;
	public Text texrDodge;
	public Text textSpeedAttack;
	public Text currentLevel;
	public Text currentLevelButton;
	public Text goldForLevelUp;

	public Button[] buttons;
	public PlayerInfoManager goldManager;

	private PlayerLevelStats playerStats;

	public void IncreaseDamage (int moreDamage)
	{
		playerStats.IncreaseDamage (moreDamage);
		UploadLevel ();
	}

	public void IncreaseArmor (int moreArmor)
	{
		playerStats.IncreaseArmor (moreArmor);
		UploadLevel ();
	}

	public void IncreaseLife (int moreLife)
	{
		playerStats.IncreaseLife (moreLife);
		UploadLevel ();
	}

	public void IncreaseDodge (int moreDodge)
	{
		playerStats.IncreaseDodge (moreDodge);
		UploadLevel ();
	}
	
	public void IncreaseSpeedAttack ()
	{
		// Attack speed stops at a delayAttack of 0.5, and at that point the call changes nothing
		// and UploadLevel isn't called.
		if (playerStats.GetStats ().delayAttack == .5f) 
		{
			return;
		}
		float speedAttack = 0.5f;
		playerStats.IncreaseSpeedAttack (speedAttack);
		UploadLevel ();
	}

	public void ReloadStatusButton()
	{
		ChangeStateButtons (goldManager.IsEnoughGold ());
	}

	private void OnEnable()
	{
		if (playerStats == null) 
		{
			// OnEnable runs before Start, so this tag lookup is what finds the stats on first
			// open, and without a PlayerLevelStats the screen keeps its old labels.
			playerStats = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerLevelStats> ();
		}

		if (playerStats == null) 
		{
			return;
		}

		goldForLevelUp.text = goldManager.CalculateGold ().ToString ();
		currentLevel.text = goldManager.GetCurrentPlayerLevel ().ToString ();
		currentLevelButton.text = goldManager.GetCurrentPlayerLevel ().ToString ();

		ChangeStateButtons (goldManager.IsEnoughGold ());

		UpdateStats (playerStats.GetStats ());
	}

	void Start ()
	{
		if (playerStats == null) 
		{
			playerStats = FindObjectOfType<PlayerLevelStats> ();
		}
	}

	private void UpdateStats (Stats statsPlayer)
	{
		if (statsPlayer == null) 
		{
			return;
		}

		textDamage.text = statsPlayer.damageAttack.ToString ();
		textArmor.text = statsPlayer.armor.ToString ();
		textLife.text = statsPlayer.maxLife.ToString ();
		// Shown speed is (delayAttack - 2) times -10, so a delay of 2 shows 0, 1.5 shows 5 and 0.5
		// shows 15.
		textSpeedAttack.text = ((-2f + statsPlayer.delayAttack) * -10f).ToString ();
		texrDodge.text = statsPlayer.dodge.ToString ();

	}

	private void ChangeStateButtons (bool _interactable)
	{
		for (int i = 0; i < buttons.Length; i++) 
		{
			buttons [i].interactable = _interactable;
		}

		// The button at index 3 stays off once the speed cap is reached, so buttons needs at least
		// four entries.
		if (playerStats.GetStats ().delayAttack == .5f) 
		{
			buttons [3].interactable = false;
		}

	}

	private void UploadLevel()
	{
		goldManager.UploadLevel ();
		ChangeStateButtons (goldManager.IsEnoughGold ());

		goldForLevelUp.text = goldManager.CalculateGold ().ToString ();
		currentLevel.text = goldManager.GetCurrentPlayerLevel ().ToString ();
		currentLevelButton.text = goldManager.GetCurrentPlayerLevel ().ToString ();

		UpdateStats (playerStats.GetStats ());
	}
}
