/*
 * Steps through the tutorial images in a loop, wrapping at both ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelTutorial : MonoBehaviour
{
    public Sprite[] imagesTutorial;
    public Image imagenShow;

    int currentPosition;
    // Start is called before the first frame update
    void Start()
    {
        currentPosition = 0;
        imagenShow.sprite = imagesTutorial[currentPosition];
    }

    public void NextImage()
    {
        // With three images, Next from index 2 returns to 0 and Back from 0 goes to 2; the array
        // needs at least one sprite.
        if (currentPosition == imagesTutorial.Length-1)
        {
            currentPosition = 0;
        }
        else
        {
            currentPosition++;
        }
        imagenShow.sprite = imagesTutorial[currentPosition];
    }

    public void BackImage()
    {
        if (currentPosition == 0)
        {
            currentPosition = imagesTutorial.Length-1;
        }
        else
        {
            currentPosition--;
        }
        imagenShow.sprite = imagesTutorial[currentPosition];
    }

   

}
