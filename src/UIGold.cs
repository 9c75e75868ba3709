using UnityEngine;
using UnityEngine.UI;

public class UIGold : MonoBehaviour 
{
	public Text textGold;

	public void ChangeTextGold(int gold)
	{
		textGold.text = "" + gold;
	}
}
