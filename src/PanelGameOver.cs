/*
 * Keeps the game-over panel and its backing image hidden until OpenPanel, then PlayGame loads
 * build scene 1 and Exit quits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PanelGameOver : MonoBehaviour 
{
	public Image image;
	public RectTransform panel;

	void Start () 
	{
		image.enabled = false;
		panel.gameObject.SetActive (false);
	}

	public void OpenPanel()
	{
		image.enabled = true;
		panel.gameObject.SetActive (true);
	}

	public void PlayGame()
	{
		SceneManager.LoadScene (1);
	}

	public void Exit()
	{
		Application.Quit ();
	}
}
