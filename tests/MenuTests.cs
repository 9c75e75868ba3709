/*
 * Drives the menu scene through its named buttons and checks its panels, sounds, saved options,
 * skin choice, tutorial pictures and share link. Load(0) can also take KEY=value pref lines, such
 * as MAXLEVEL=50, to set the highest level reached.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : SceneTest
{
    [Fact]
    public void MenuSwitchesPanelsWithAClickThenPlayLoadsTheGameAndExitQuits()
    {
        Load(0);
        Engine.Press("Exit");
        Assert.True(Application.quitting);

        // The menu is loaded again after Exit before the panel checks run.
        Load(0);
        // Each button opens its panel in place of the main one while the Menu object's audio
        // plays, and the panel's own close button brings the main panel back.
        foreach (string button in new[] { "Options", "Players", "Tutorial" })
        {
            Engine.Press(button);
            Assert.True(IsShown(button + "Panel"));
            Assert.False(IsShown("MainPanel"));
            Assert.True(Find<AudioSource>("Menu").isPlaying);
            Engine.Press(button == "Options" ? "Save" : button == "Players" ? "PlayersBack" : "TutorialClose");
            Assert.True(IsShown("MainPanel"));
        }

        // Play leaves the menu for the game, where a Player exists and Menu is hidden.
        Engine.Press("Play");
        Assert.NotNull(Object.FindObjectOfType<Player>());
        Assert.False(IsShown("Menu"));
    }

    [Fact]
    public void SoundAndMusicStartOnThenToggleTheMixerSaveKeepsThemAndDiscardRestoresThem()
    {
        Load(0);
        var mixer = Object.FindObjectOfType<AudioSettings>().mixer;
        Engine.Press("Options");
        mixer.GetFloat("MixerSound", out float sound);
        mixer.GetFloat("MixerMusic", out float music);
        // Both mixer levels start at 0; toggling sound sets it to -80 and shows the off icon, and
        // Save stores SOUND as 0.
        Assert.Equal(0, sound);
        Assert.Equal(0, music);
        Assert.Equal("on", Find<Image>("SoundIcon").sprite.name);
        Engine.Press("Sound");
        mixer.GetFloat("MixerSound", out sound);
        Assert.Equal(-80, sound);
        Assert.Equal("off", Find<Image>("SoundIcon").sprite.name);
        Engine.Press("Save");
        Assert.Equal(0, PlayerPrefs.GetInt("SOUND"));

        Engine.Press("Options");
        Engine.Press("Music");
        mixer.GetFloat("MixerMusic", out music);
        Assert.Equal(-80, music);
        // Discard undoes only the unsaved music change: music goes back to 0 while the saved sound
        // stays at -80.
        Engine.Press("Discard");
        mixer.GetFloat("MixerMusic", out music);
        mixer.GetFloat("MixerSound", out sound);
        Assert.Equal(0, music);
        Assert.Equal(-80, sound);
        Engine.Press("Options");
        Assert.Equal("on", Find<Image>("MusicIcon").sprite.name);
    }

    [Fact]
    public void SkinsUnlockByHighestLevelAndTheChosenOneIsTheHerosAfterPlay()
    {
        // At level 50 the dark skin is unlocked: its button and picture are on and its lock text
        // is off.
        Load(0, "MAXLEVEL=50");
        Engine.Press("Players");
        Assert.True(Find<Button>("DarkPlayer").enabled);
        Assert.True(GameObject.Find("DarkPlayer").transform.GetChild(0).GetComponent<Image>().enabled);
        Assert.False(Find<Text>("DarkPlayerLock").enabled);

        Load(0, "MAXLEVEL=25");
        Engine.Press("Players");
        Assert.True(Find<Button>("GreyPlayer").enabled);
        Assert.False(Find<Text>("GreyPlayerLock").enabled);
        // At level 25 grey is unlocked but dark is not, and pressing the locked dark button keeps
        // the light skin.
        Assert.False(Find<Button>("DarkPlayer").enabled);
        Engine.Press("DarkPlayer");
        Assert.Equal(EnumSkinPlayer.SkinPlayer.Light, Object.FindObjectOfType<PlayerSelected>().GetSkin());

        Engine.Press("GreyPlayer");
        Color selected = Object.FindObjectOfType<ChoosePlayer>().colorSelected;
        // The chosen skin's button takes the selected colour while the others go back to white.
        Assert.Equal(selected, Find<Image>("GreyPlayer").color);
        Assert.Equal(Color.white, Find<Image>("LightPlayer").color);
        Engine.Press("PlayersBack");
        Engine.Press("Play");
        Assert.Equal(EnumSkinPlayer.SkinPlayer.Grey, Object.FindObjectOfType<PlayerSelected>().GetSkin());
        // The choice carries into the game as the hero's Grey animator controller.
        Assert.Equal("Grey", Object.FindObjectOfType<Player>().anim.runtimeAnimatorController.name);
    }

    [Fact]
    public void TutorialPicturesWrapRoundAtBothEnds()
    {
        Load(0);
        Engine.Press("Tutorial");
        Assert.Equal("tutorial1", Find<Image>("TutorialImage").sprite.name);
        // Back from the first picture wraps to the third; from there, two Next presses go to the
        // first and then the second.
        Engine.Press("Back");
        Assert.Equal("tutorial3", Find<Image>("TutorialImage").sprite.name);
        Engine.Press("Next");
        Engine.Press("Next");
        Assert.Equal("tutorial2", Find<Image>("TutorialImage").sprite.name);
    }

    [Fact]
    public void ShareOpensTheTweetAddressWithTheEscapedMessageAndStoreLink()
    {
        Load(0);
        // The stub's OpenURL only prints, so the console is swapped for a StringWriter to capture
        // that output and restored before the check.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        Engine.Press("Share");
        Console.SetOut(console);
        // Spaces appear as + and line breaks as %0A, the URL-encoded form.
        Assert.Contains("OpenURL http://twitter.com/intent/tweet?text=Check+this+Game!!!%0A%0A"
            + "https%3A%2F%2Fplay.google.com%2Fstore%2Fapps%2Fdetails%3Fid%3Dcom.example.thedungeontiny", output.ToString());
    }
}
