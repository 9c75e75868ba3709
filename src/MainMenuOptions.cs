/*
 * Main menu buttons: start the game at build index 1, quit, and switch between panels with a click
 * sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MainMenuOptions : MonoBehaviour
{
    public RectTransform currentPanel;

    public AudioSource source;
    public AudioClip clipClick;

    public void PlayGame()
    {
        SceneManager.LoadScene(1);
    }

    public void ChangePanel(RectTransform panel)
    {
        // currentPanel must start set to the visible panel, since it is hidden before the new one
        // is shown.
        currentPanel.gameObject.SetActive(false);
        panel.gameObject.SetActive(true);
        currentPanel = panel;
        Click();
    }

     public void Exit()
    {
        Application.Quit();
    }

    void Click()
    {
        source.clip = clipClick;
        source.Play();
    }
}
