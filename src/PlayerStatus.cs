/*
 * Swaps between the status panel and the potion panel, and Start forces the potion view.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStatus : MonoBehaviour
{
	public RectTransform panelStatus;
	public RectTransform panelPotions;
    public Image imageBlockRayCast;

    void Start ()
	{
		ClosePanel ();
	}

	public void OpenPanel()
	{
		if (!Singleton<PlayLevelManager>.Instance.IsCombat ()) 
		{
			panelStatus.gameObject.SetActive(true);
			panelPotions.gameObject.SetActive (false);
           // Lets the blocking image catch clicks so controls behind the open panel don't react.
           imageBlockRayCast.raycastTarget = true;
		}
	}

	public void ClosePanel()
	{
		panelStatus.gameObject.SetActive(false);
		panelPotions.gameObject.SetActive (true);
       imageBlockRayCast.raycastTarget = false;
    }
}
