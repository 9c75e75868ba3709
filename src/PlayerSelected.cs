using UnityEngine;

public class PlayerSelected : MonoBehaviour
{
    EnumSkinPlayer.SkinPlayer skin;

    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(this);
    }

    public void SetSkin(EnumSkinPlayer.SkinPlayer skinSelected)
    {
        skin = skinSelected;
    }

    public EnumSkinPlayer.SkinPlayer GetSkin()
    {
        return skin;
    }

}
