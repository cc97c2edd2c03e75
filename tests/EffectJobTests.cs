/*
 * Drives the main menu and the first level and checks audio and visual effects through what the
 * scene exposes: sound names the game prints, the sound manager's music sources, the camera's
 * pixel post-process, a sprite's snapped position, a material's metallic value and the screen
 * overlay's texture.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// Sound, pixel effects, the webcam overlay.
public class EffectJobTests
{
    [Fact]
    public void Sound_EffectsFromResources_MusicFadesFromOneTrackIntoTheNext()
    {
        Start("MainMenuScreen");
        Tap("D");
        // Either of the two whoosh clips counts as the menu's sound.
        Assert.True(Printed("sound whoosh0") || Printed("sound whoosh1"));

        Start("firstLevel_FINAL");
        Character bud = Find<Character>("Bud");
        bud.transform.position = new Vector3(8, 0.5f, 0);
        Frames(4 * 60);
        AudioSource[] music = GameObject.Find("soundManager").GetComponentsInChildren<AudioSource>();
        Assert.Equal("music_street", music[0].clip.name);
        Assert.Equal(1, music[0].volume);

        // One second after Bud is moved into the boss area, both sources sit between silent and
        // full, so the crossfade is under way.
        bud.transform.position = new Vector3(45, 0.5f, 0);
        Frames(60);
        Assert.Equal("music_boss", music[1].clip.name);
        Assert.InRange(music[0].volume, 0.1f, 0.9f);
        Assert.InRange(music[1].volume, 0.1f, 0.9f);
        Frames(6 * 60);
        Assert.False(music[0].isPlaying);
        Assert.Equal(1, music[1].volume);
    }

    [Fact]
    public void PixelEffects_MenuTransitionPixelates_SpritesSnapWhenTheyStop_MetalFlickers()
    {
        Start("MainMenuScreen");
        PixelPostProcess pixels = Find<PixelPostProcess>("Main Camera");
        Tap("Return");
        Frames(120);
        Assert.True(pixels.lerpToMax);
        Assert.True(pixels.pixelWidth > 2);

        Start("firstLevel_FINAL");
        Character bud = Find<Character>("Bud");
        Hold("D", 8);
        Frames(5);
        // The sprite snaps down to a twentieth of a unit: x = 1.237 gives Floor(24.74) / 20 = 1.2,
        // compared to three decimals.
        Assert.Equal(Mathf.Floor(bud.transform.position.x * 20) / 20, bud.view.sprite.transform.position.x, 3);

        Material metal = Find<Renderer>("sheriffStar").materials[0];
        float first = metal.GetFloat("_Metallic");
        Frames(1);
        Assert.InRange(first, 0.1f, 0.4f);
        // Two consecutive frames must give different values.
        Assert.NotEqual(first, metal.GetFloat("_Metallic"));
    }

    [Fact]
    public void WebcamOverlay_TheCamerasPictureGoesToTheScreenOverlay()
    {
        Start("firstLevel_FINAL");
        WebCamTexture picture = Assert.IsType<WebCamTexture>(Object.FindObjectOfType<UnityStandardAssets.ImageEffects.ScreenOverlay>().texture);
        Assert.True(picture.isPlaying);
    }
}
