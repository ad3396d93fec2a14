/*
 * Checks the intro, the menus and two small effect scripts by driving scenes and reading what they
 * show: positions, renderer alphas, playing sounds, the current scene, the save file read back,
 * and the messages the player hands the host. Most tests set the saved state with Saved, open a
 * scene, tap a button method by name, and wait out timed transitions measured in 1/60 s frames.
 * The intro and sound tests start through Host.Start instead. The decal and particle tests build
 * their objects by hand and run one frame so that Start happens before they act.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void TheIntroSlidesTurnsMergesBurstsAndLeaves()
    {
        // The intro runs from Host.Start with this test's folders, and its stages are checked at
        // 1.5, 5.5, 6.3, 7.3, 9.3, 10.8 and 11.8 s.
        Host.Start(dataPath, Application.temporaryCachePath);
        Host.Wait(1.5f);
        // At 1.5 s layer0 has arrived, layer1 is between -4.9 and 0.9, and layer2 is still at -5.
        Assert.Equal(new Vector3(2f, -1.5f, 0f), At("layer0"));
        Assert.InRange(At("layer1").x, -4.9f, 0.9f);
        Assert.Equal(-5f, At("layer2").x);

        Host.Wait(4f);
        Assert.Equal(new Vector3(-2f, 2.5f, 0f), At("layer3"));
        Assert.Equal(1f, Find("plane0").GetComponent<MeshRenderer>().material.color.a);

        Host.Wait(0.8f);
        // At 6.3 s plane3 is fading, and each layer is partway through its turn, between 1° and
        // 159°.
        Assert.InRange(Find("plane3").GetComponent<MeshRenderer>().material.color.a, 0f, 0.19f);
        Assert.All(Enumerable.Range(0, 4), i => Assert.InRange(Find("layer" + i).transform.eulerAngles.z, 1f, 159f));

        // The turns are done by 7.3 s; the star burst waits until the layers have merged at the
        // origin, by 9.3 s.
        Host.Wait(1f);
        Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(0f, Find("layer" + i).transform.eulerAngles.z, 3));
        Assert.False(Find("starParticles1").GetComponent<ParticleSystem>().isPlaying);

        Host.Wait(2f);
        Assert.Equal(Vector3.zero, At("layer0"));
        Assert.True(Find("starParticles1").GetComponent<ParticleSystem>().isPlaying);

        Host.Wait(1.5f);
        // By 10.8 s every layer is moving right, between 0.5 and 5, and a second later the main
        // menu has loaded.
        Assert.All(Enumerable.Range(0, 4), i => Assert.InRange(At("layer" + i).x, 0.5f, 5f));
        Host.Wait(1f);
        Assert.Equal("MainMenu", Player.currentScene);
    }

    [Fact]
    public void TheMainMenuFadesItsButtonsInOnTheFirstVisitAndOnlyThePanelLater()
    {
        Open("MainMenu");
        // After the first frame there is no transition panel, and the buttons have just begun
        // fading in, at an alpha of 0.01 to 0.02.
        Assert.Equal(0f, Alpha("transitionPanel"));
        Assert.InRange(Alpha("playImage"), 0.01f, 0.02f);
        Host.Wait(1f);
        Assert.InRange(Alpha("titleImage"), 0.4f, 0.6f);
        Host.Wait(1f);
        Assert.All(new[] { "titleImage", "galleryImage", "extrasImage", "playImage" }, name => Assert.Equal(1f, Alpha(name)));

        // The game's state is not reset between the two Opens, so this is a later visit: the
        // buttons show at full alpha at once, and only the panel fades out, over about one second.
        Open("MainMenu");
        Assert.Equal(1f, Alpha("playImage"));
        Host.Wait(0.5f);
        Assert.InRange(Alpha("transitionPanel"), 0.4f, 0.6f);
        Host.Wait(0.5f);
        Assert.Equal(0f, Alpha("transitionPanel"));
    }

    [Theory]
    [InlineData(1, "GameScene1")]
    [InlineData(2, "GameScene2")]
    [InlineData(7, "LevelMenu")]
    public void PlayGoesToTheSavedLevelsTutorialOrToTheLevelMenu(int saved, string scene)
    {
        // Saved restarts, so the menu reads the level from the file: levels 1 and 2 go to their
        // tutorials, and 7 goes to the level menu.
        Saved(saved);
        Open("MainMenu");

        Host.Tap("TapPlayButton");
        // The click plays on the MainMenuManager object right at the tap, before any load.
        Assert.True(Playing("MainMenuManager"));
        // At 0.2 s the panel is fading in but the scene has not changed; by 0.25 s it has.
        Host.Wait(0.2f);
        Assert.Equal("MainMenu", Player.currentScene);
        Assert.InRange(Alpha("transitionPanel"), 0.7f, 1f);
        Host.Wait(0.05f);

        Assert.Equal(scene, Player.currentScene);
    }

    [Fact]
    public void TheMainMenusLevelAndExtrasButtonsLoadTheirMenus()
    {
        Open("MainMenu");
        TapAndLoad("TapLevelButton");
        Assert.Equal("LevelMenu", Player.currentScene);

        Open("MainMenu");
        TapAndLoad("TapExtrasButton");
        Assert.Equal("ExtrasMenu", Player.currentScene);
    }

    [Theory]
    [InlineData(3, -600f)]
    [InlineData(40, -11400f)]
    [InlineData(0, 0f)]
    public void TheLevelMenuOpensScrolledToTheSavedLevel(int saved, float x)
    {
        Saved(saved);
        Open("LevelMenu");

        // The content row is offset to show the saved level: -600 for level 3, -11400 for level
        // 40, and no offset for 0.
        Assert.Equal(new Vector3(x, 0f, 0f), Find("contentObject").transform.localPosition);
    }

    [Theory]
    [InlineData("TapLevel7Button", 7, "GameScene7")]
    [InlineData("TapImage12Button", 12, "ImageScene12")]
    public void ALevelMenuButtonSavesItsLevelAndLoadsItsScene(string button, int level, string scene)
    {
        Open("LevelMenu");

        TapAndLoad(button);

        Assert.Equal(scene, Player.currentScene);
        // ReadSave starts a new run and loads the file, which shows the button wrote the level
        // before its scene loaded.
        ReadSave();
        Assert.Equal(level, DataScript.data.levelSelected);
    }

    [Theory]
    [InlineData("LevelMenu", "TapHomeButton", "MainMenu")]
    [InlineData("LevelMenu", "TapExtrasButton", "ExtrasMenu")]
    [InlineData("ExtrasMenu", "TapHomeButton", "MainMenu")]
    [InlineData("ExtrasMenu", "TapLevelButton", "LevelMenu")]
    [InlineData("ExtrasMenu", "TapMoreGamesButton", "MoreGames")]
    [InlineData("ExtrasMenu", "TapGameInfoButton", "GameInfo")]
    [InlineData("ExtrasMenu", "TapPlayButton", "GameScene")]
    [InlineData("MoreGames", "TapHomeButton", "MainMenu")]
    [InlineData("MoreGames", "TapLevelButton", "LevelMenu")]
    [InlineData("MoreGames", "TapExtrasButton", "ExtrasMenu")]
    [InlineData("ImageScene5", "TapBackButton", "LevelMenu")]
    [InlineData("ImageScene5", "TapHomeButton", "MainMenu")]
    [InlineData("ImageScene5", "TapExtrasButton", "ExtrasMenu")]
    public void EachMenuButtonPlaysTheClickAndLoadsItsScene(string from, string button, string scene)
    {
        Open(from);

        Host.Tap(button);
        // The click source is the first object with an AudioSource other than the music. It must
        // already be playing at the tap, before the 0.25 s wait loads the scene.
        Assert.True(Playing(Player.sceneObjects.First(o => o.GetComponent<AudioSource>() != null && o.name != "music").name));
        Host.Wait(0.25f);

        Assert.Equal(scene, Player.currentScene);
    }

    [Fact]
    public void ATileShowsItsPictureOnlyOnceItsLevelIsSolved()
    {
        // The named argument fills the params array, so only level 3 is marked solved.
        Saved(0, solved: 3);
        Open("LevelMenu");

        Assert.Equal("picture3", Find("tile3").GetComponent<Image>().sprite.name);
        Assert.True(Active("imageButton3"));
        // Level 10 is unsolved, so its tile shows the locked sprite and its image button stays
        // hidden.
        Assert.Equal("locked", Find("tile10").GetComponent<Image>().sprite.name);
        Assert.False(Active("imageButton10"));
    }

    [Fact]
    public void TheSoundButtonMutesAndUnmutesAndTheChoiceHoldsAfterARestart()
    {
        Open("ExtrasMenu");
        Host.Tap("TapSoundButton");
        // Muting sets the listener volume to 0 at once.
        Assert.Equal(0f, AudioListener.volume);

        // Restart clears the objects and the game state but keeps the data folder, so the save
        // file survives. Waiting 11.5 s takes the new run through the intro to the main menu,
        // where the mute must still hold.
        Restart();
        Host.Start(dataPath, Application.temporaryCachePath);
        Host.Wait(11.5f);
        Assert.Equal("MainMenu", Player.currentScene);
        Assert.Equal(0f, AudioListener.volume);

        TapAndLoad("TapExtrasButton");
        Host.Tap("TapSoundButton");
        // Unmuting brings back 0.5, the volume used when sound is on, and the file then records
        // soundOn.
        Assert.Equal(0.5f, AudioListener.volume);
        ReadSave();
        Assert.True(DataScript.data.soundOn);
    }

    [Theory]
    [InlineData("ExtrasMenu", "SelectRateGame", "http://itunes.apple.com/app/idYOUR_APP_ID")]
    [InlineData("ExtrasMenu", "SelectRateGameAndroid", "https://play.google.com/store/apps/details?id=com.alvafen.LayerUp")]
    [InlineData("MoreGames", "SelectMeldingAndroid", "https://play.google.com/store/apps/details?id=com.alvafen.TheMelding")]
    public void AStoreButtonOpensItsAddress(string scene, string button, string url)
    {
        Open(scene);

        Host.Tap(button);

        // Application.OpenURL hands the address to the host with this prefix, so the report
        // carries the address.
        Assert.Contains("URL opened: " + url, reports);
    }

    [Fact]
    public void SharingWritesAScreenSizedPngAndHandsItToTheShareSheet()
    {
        Open("ImageScene4");

        Host.Tap("TapShareButton");

        // This file name, with its space, is the one the share report must list.
        string path = Path.Combine(Application.temporaryCachePath, "shared img.png");
        byte[] png = File.ReadAllBytes(path);
        // Per the PNG standard, the first four bytes begin the signature, and bytes 16 to 23 hold
        // the width and height from the IHDR chunk as big-endian integers, which the test expects
        // to match the screen.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
        Assert.Equal(new byte[] { 0, 0, 0x04, 0x38, 0, 0, 0x07, 0x80 }, png.Skip(16).Take(8));
        Assert.Contains(reports, r => r.StartsWith("share: files [" + path + "], subject \"Layer Up Artwork\", text \"I collected new artwork"));
    }

    [Fact]
    public void TheFirstMusicObjectLivesOnAndPlaysAtTheSavedVolume()
    {
        Open("MainMenu");
        GameObject music = Find("music");
        Assert.True(Playing("music"));
        // The music source itself plays at 0.15, while the saved sound setting shows in the
        // listener volume, 0.5 when sound is on.
        Assert.Equal(0.15f, music.GetComponent<AudioSource>().volume);
        Assert.Equal(0.5f, AudioListener.volume);

        Open("LevelMenu");
        // Single fails on two matches, so the new scene's own music object must be gone and this
        // very instance kept.
        Assert.Same(music, Player.sceneObjects.Single(o => o.name == "music"));

        // Saved restarts the player, so the MainMenu opened next builds a fresh music object and
        // applies the saved mute as a listener volume of 0.
        Saved(0, soundOn: false);
        Open("MainMenu");
        Assert.Equal(0f, AudioListener.volume);
    }

    [Fact]
    public void ADecalIsGoneItsLifeTimeAfterItStartsAndNotBefore()
    {
        GameObject decal = new GameObject("decal");
        // The decal is made outside any scene build. The next frame runs its Start, and the 2 s
        // lifetime counts from there.
        decal.AddComponent<DecalDestroyer>().lifeTime = 2f;
        Player.Frame();

        Host.Wait(1.95f);
        // The comparison with null turns true once the object is destroyed: the decal is still
        // there at 1.95 s and gone at 2 s.
        Assert.True(decal != null);
        Host.Wait(0.05f);
        Assert.True(decal == null);
    }

    [Fact]
    public void ParticlesPutOutTheFiresTheyHitInThatCallOnly()
    {
        GameObject hose = new GameObject("hose");
        ParticleSystem spray = hose.AddComponent<ParticleSystem>();
        hose.AddComponent<ParticleCollision>();
        ParticleSystem Fire(string name, bool extinguishable)
        {
            GameObject go = new GameObject(name);
            if (extinguishable) go.AddComponent<ExtinguishableFire>();
            ParticleSystem flames = go.AddComponent<ParticleSystem>();
            flames.Play();
            return flames;
        }
        ParticleSystem first = Fire("first", true), second = Fire("second", true), plain = Fire("plain", false);
        // One frame starts the scripts before any collision.
        Player.Frame();

        // first is among the systems passed even though the object passed is plain. first stops,
        // while plain, which has no ExtinguishableFire, keeps burning.
        spray.Collide(plain.gameObject, plain, first);
        Assert.False(first.isPlaying);
        Assert.True(plain.isPlaying);

        // A fire relit after being put out is left alone by a later call that hits only second.
        first.Play();
        spray.Collide(second.gameObject, second);
        Assert.False(second.isPlaying);
        Assert.True(first.isPlaying);
    }
}
