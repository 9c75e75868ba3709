/*
 * Keeps the health and energy potion counts in the labels' own text. A matching drop event adds
 * one, and using a potion spends one, plays a sound and calls the hero.
 */
using UnityEngine;
using UnityEngine.UI;

public class PotionPanel : MonoBehaviour
{
	public Text labelPotionHealth;
	public Text labelPotionEnergy;

	private AudioSource audiosource;
	private Player player;

	private void OnEnable()
	{
		DropItem.OnEventDropItem += UpdatePotions;
	}

	public void UpdatePotions (EnumDropItem.TypeDropItem type)
	{
		if (player == null) 
		{
			player = GameObject.FindObjectOfType<Player> ();
		}

		switch (type) 
		{
		case EnumDropItem.TypeDropItem.PotionHealth:
			AddPotion (labelPotionHealth);
			break;
		case EnumDropItem.TypeDropItem.PotionEnergy:
			AddPotion (labelPotionEnergy);
			break;
		default:
			Debug.LogWarning ("Type Unexpected: " + type);
			break;
		}
	}

	public void ConsumePotionHealth ()
	{
		// With zero potions nothing happens: no sound and no healing.
		if (RemovePotion (labelPotionHealth)) 
		{
			PlaySoundBubble ();
			player.AddLife ();
		}
	}

	public void ConsumePotionEnergy ()
	{
		if (RemovePotion (labelPotionEnergy)) 
		{
			PlaySoundBubble ();
			player.AddEnergy ();
		}
	}

	private void PlaySoundBubble ()
	{
		if (audiosource == null) 
		{
			audiosource = GetComponent<AudioSource> ();
		}
		audiosource.Play ();
	}

	private void AddPotion (Text countPotion)
	{
		int contPotion = GetIntFromText (countPotion);
		contPotion++;
		// Writes the count back as "x" plus the number, the form GetIntFromText reads.
		countPotion.text = "x" + contPotion;
	}

	private bool RemovePotion (Text countPotion)
	{
		int contPotion = GetIntFromText (countPotion);
		if (contPotion > 0) 
		{
			contPotion--;
			countPotion.text = "x" + contPotion;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Labels must read as one prefix character followed by an integer, so "x3" gives 3, and any
	/// other text makes int.Parse throw.
	/// </summary>
	private int GetIntFromText (Text countPotion)
	{
		string count = countPotion.text;
		count = count.Substring (1);
		return int.Parse (count);
	}

	private void OnDisable()
	{
		DropItem.OnEventDropItem -= UpdatePotions;
	}

}
