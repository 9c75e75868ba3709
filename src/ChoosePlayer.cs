/*
 * Skin selection screen. At start it reads the highest level reached from PlayerPrefs, unlocks the
 * grey skin from level 25 and the dark skin from level 50, and highlights the light skin. Each
 * selection method recolors the panels and passes the chosen skin to PlayerSelected.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChoosePlayer : MonoBehaviour
{
    public Sprite imageNoLock;

    public RectTransform panelGrey;
    public RectTransform panelDark;
    public RectTransform panelLight;

    public Color colorSelected;
    public Color colorNoSelected;

    public PlayerSelected playerSelected;
    /// <summary>
    /// Unity returns 0 for a missing key, so a new player has only the light skin.
    /// </summary>
    int maxLevel;

    // Start is called before the first frame update
    void Start()
    {
        maxLevel = PlayerPrefs.GetInt(Constant.MAXLEVEL);
        UnlockSkins();
        panelLight.GetComponent<Image>().color = colorSelected;
    }
    public void PlayerSelectedDark()
    {
        panelDark.GetComponent<Image>().color = colorSelected;
        panelGrey.GetComponent<Image>().color = colorNoSelected;
        panelLight.GetComponent<Image>().color = colorNoSelected;
        playerSelected.SetSkin(EnumSkinPlayer.SkinPlayer.Dark);
    }

    public void PlayerSelectedGrey()
    {
        panelGrey.GetComponent<Image>().color = colorSelected;
        // A disabled Button marks a locked panel; its color is left alone so it keeps the locked
        // look.
        if(panelDark.GetComponent<Button>().enabled)
        {
            panelDark.GetComponent<Image>().color = colorNoSelected;
        }

        panelLight.GetComponent<Image>().color = colorNoSelected;
        playerSelected.SetSkin(EnumSkinPlayer.SkinPlayer.Grey);
    }

    public void PlayerSelectedLight()
    {
        if(panelDark.GetComponent<Button>().enabled)
        {
            panelDark.GetComponent<Image>().color = colorNoSelected;
        }

        if(panelGrey.GetComponent<Button>().enabled)
        {
            panelGrey.GetComponent<Image>().color = colorNoSelected;
        }
        
        panelLight.GetComponent<Image>().color = colorSelected;
        playerSelected.SetSkin(EnumSkinPlayer.SkinPlayer.Light);
    }

    void UnlockSkins()
    {
        // The thresholds are cumulative: level 60 unlocks both panels, and level 30 unlocks only
        // the grey one.
        if(maxLevel >= 25)
        {
            ChangeValuesUnLock(panelGrey);
        }

        if (maxLevel >= 50)
        {
            ChangeValuesUnLock(panelDark);
        }

    }

    void ChangeValuesUnLock(RectTransform panel)
    {
        panel.GetComponent<Image>().sprite = imageNoLock;
        panel.GetComponent<Image>().color = colorNoSelected;
        panel.GetComponent<Button>().enabled = true;
        // Shows the first child's image and hides the second child's text, so the order of the
        // panel's children matters here.
        panel.transform.GetChild(0).GetComponent<Image>().enabled = true;
        panel.transform.GetChild(1).GetComponent<Text>().enabled = false;
    }
}
