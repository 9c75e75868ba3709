/*
 * Hides whichever panel a button passes in, such as the next-level panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClosePanel : MonoBehaviour 
{
	public void Close (RectTransform panelNextLevel) 
	{
		panelNextLevel.gameObject.SetActive (false);
	}
}
