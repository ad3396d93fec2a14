/*
 * Plays the puzzle levels end to end through the host's taps, drags, twists and waits. It checks
 * the win state, the save file and the level menu tile after a win. It also checks the rules for
 * moving layers: no touch moves a layer during the intro, a drag leaves the layer gliding and
 * slowing, layers stop at the borders, the hold at the centre restarts when the layer leaves it,
 * and touches are ignored for half a second after a layer button. Solve steers each layer home
 * from whatever pose it has, and the tests that pin start poses do so for levels 1, 2, 3 and 10.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>Pixels of a one-frame drag that glide a layer one unit.</summary>
    const float PixelsPerUnit = 1f / (0.0004f * 30f);

    /// <summary>Opens a level as the level menu does, with the level saved as selected, and waits out its intro.</summary>
    static void Play(int level, float intro)
    {
        // Saved writes the file and then restarts, so the scene opened next reads the selected
        // level as a new run would.
        Saved(level);
        Open("GameScene" + level);
        Host.Wait(intro);
    }

    /// <summary>Twists a layer upright, then drags it to the centre and lets it glide there.</summary>
    static void Solve(string layer, string selectButton = null)
    {
        // Waiting half a second outlasts the time in which touches are ignored after a layer
        // button, so the twist and drag below reach the selected layer.
        if (selectButton != null)
        {
            Host.Tap(selectButton);
            Host.Wait(0.5f);
        }
        // DeltaAngle gives the signed angle in -180..180, so 145° stays 145 and 240° becomes -120;
        // dividing by π/2 gives the amount Host.Twist takes, the same scale the hold test uses for
        // 120°.
        float angle = Mathf.DeltaAngle(0f, Find(layer).transform.eulerAngles.z);
        if (angle != 0f) Host.Twist(-angle / (Mathf.PI / 2f));
        Vector3 at = At(layer);
        // Dragging by the negated position, in glide units, lands the layer at the origin; for
        // level 10's start at (-1.2, 1.25) that is about (100, -104.2) pixels.
        Host.Drag(-at.x * PixelsPerUnit, -at.y * PixelsPerUnit);
        // Three seconds covers the glide plus the hold of about one second at the centre that the
        // win waits for.
        Host.Wait(3f);
    }

    static void AssertWon(string winSound)
    {
        Assert.True(Active("winText"));
        Assert.True(Active("forwardButton"));
        Assert.False(Active("hintButton"));
        Assert.True(Playing(winSound));
        Assert.True(Find("starParticles1").GetComponent<ParticleSystem>().isPlaying);
    }

    /// <summary>After the win, Forward loads the level menu, where the level's tile shows its picture.</summary>
    static void AssertTileSolved(int level)
    {
        TapAndLoad("TapForwardButton");
        Assert.Equal("LevelMenu", Player.currentScene);
        // Load only awakens the new objects; this frame runs their Start, and after it the tile
        // shows its picture.
        Player.Frame();
        Assert.Equal("picture" + level, Find("tile" + level).GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.True(Active("imageButton" + level));
    }

    [Fact]
    public void TheFirstTutorialIsWonByDraggingTheLayerHome()
    {
        Open("GameScene1");
        Host.Wait(1.5f);
        Assert.True(Active("baseLayerText"));
        Assert.False(Active("swipeObject"));
        // By 5.5 s the swipe hint has appeared, and the layer still sits at its start point.
        Host.Wait(4f);
        Assert.True(Active("swipeObject"));
        Assert.Equal(new Vector3(2f, 0.75f, 0f), At("layer1"));

        Solve("layer1");

        Assert.False(Active("swipeObject"));
        AssertWon("PuzzleMovementTutorial");
        Assert.True(At("layer1").x < 0.01f);
        TapAndLoad("TapForwardButton");
        Assert.Equal("GameScene2", Player.currentScene);
        ReadSave();
        Assert.True(DataScript.data.level1Unlocked);
    }

    [Fact]
    public void TheSecondTutorialIsWonByTwistingTheLayerUpright()
    {
        Open("GameScene2");
        Host.Wait(5.5f);
        Assert.True(Active("rotateObject"));
        Assert.Equal(85f, Find("layer1").transform.eulerAngles.z, 3);

        // This twist alone does not win; Solve then measures whatever angle is left.
        Host.Twist(-30f);
        Host.Wait(1f);
        Assert.False(Active("winText"));
        Solve("layer1");

        Assert.False(Active("rotateObject"));
        AssertWon("PuzzleMovementTutorial2");
        Assert.True(DataScript.data.level2Unlocked);
        TapAndLoad("TapForwardButton");
        Assert.Equal("LevelMenu", Player.currentScene);
    }

    [Fact]
    public void AOneLayerLevelIsWonAndSavesOnlyThatLevel()
    {
        Play(10, 5.5f);
        Assert.Equal(new Vector3(-1.2f, 1.25f, 0f), At("layer1"));
        Assert.Equal(145f, Find("layer1").transform.eulerAngles.z, 3);

        Solve("layer1");

        AssertWon("PuzzleMovement");
        AssertTileSolved(10);
        ReadSave();
        // Range(1, 40) filtered by the Unlocked method group lists every unlocked level from 1 to
        // 40, and level 10 must be the only one.
        Assert.Equal(new[] { 10 }, Enumerable.Range(1, 40).Where(Unlocked));
    }

    [Fact]
    public void ATwoLayerLevelIsWonWithTheLayerButtons()
    {
        Play(11, 7f);
        Assert.True(Active("tapImageObject"));

        Solve("layer1");
        // With only layer1 home, the level is not won yet.
        Assert.False(Active("winText"));
        Solve("layer2", "Layer2Selected");

        // The highlight follows the last layer button tapped, here Layer2Selected.
        Assert.True(Active("layer2ButtonHighlight"));
        Assert.False(Active("layer1ButtonHighlight"));
        Assert.False(Active("tapImageObject"));
        AssertWon("gameWinSound");
        Assert.True(DataScript.data.level11Unlocked);
        AssertTileSolved(11);
    }

    [Theory]
    [InlineData(21, 3, 8.5f)]
    [InlineData(31, 4, 10f)]
    public void AThreeOrFourLayerLevelIsWonLayerByLayer(int level, int layers, float intro)
    {
        Play(level, intro);

        Solve("layer1");
        // Each layer after the first is picked with its own button before it is solved, and
        // winText stays off until the last one is home.
        for (int layer = 2; layer <= layers; layer++)
        {
            Assert.False(Active("winText"));
            Solve("layer" + layer, $"Layer{layer}Selected");
        }

        AssertWon("gameWinSound");
        Assert.True(Unlocked(level));
        AssertTileSolved(level);
    }

    [Theory]
    [InlineData(12)]
    [InlineData(22)]
    [InlineData(32)]
    public void SomeLevelsAskForAStoreReview(int level)
    {
        // With an intro wait of zero, the request must already be reported by the first frame.
        Play(level, 0f);
        Assert.Contains("store review requested", reports);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(13)]
    [InlineData(23)]
    [InlineData(33)]
    public void TheHintShowsAndHidesAndHomeLoadsTheMainMenu(int level)
    {
        Play(level, 0f);

        // The hint button toggles its text on and off.
        Host.Tap("TapHintButton");
        Assert.True(Active("hintButtonText"));
        Host.Tap("TapHintButton");
        Assert.False(Active("hintButtonText"));

        TapAndLoad("TapHomeButton");
        Assert.Equal("MainMenu", Player.currentScene);
    }

    [Fact]
    public void NoTouchMovesALayerBeforeTheIntroEnds()
    {
        // The touches come at 1 s, inside the intro; five seconds later the first layer of level 3
        // still has its start pose.
        Play(3, 1f);
        Host.Drag(200f, 200f);
        Host.Twist(40f);

        Host.Wait(5f);

        Assert.Equal(new Vector3(-2f, 1f, 0f), At("layer1"));
        Assert.Equal(240f, Find("layer1").transform.eulerAngles.z, 3);
    }

    [Fact]
    public void ADragLeavesTheLayerGlidingAndSlowing()
    {
        Play(3, 5.5f);
        float start = At("layer1").x;
        // The first frame moves the layer 50 × 0.0004 = 0.02 units. Half a second later, a single
        // frame still moves it at least 0.001 but at most 90% of that, so the layer is still
        // gliding and slowing.
        Host.Drag(50f, 0f);
        float first = At("layer1").x - start;
        Host.Wait(0.5f);
        float before = At("layer1").x;
        Player.Frame();
        float later = At("layer1").x - before;

        Assert.Equal(50f * 0.0004f, first, 4);
        Assert.InRange(later, 0.001f, first * 0.9f);
    }

    [Fact]
    public void ALayerStopsAtTheBorders()
    {
        Play(3, 5.5f);

        // This drag is far larger than the screen: x stops exactly at borderRight's x, 2.8125, and
        // y stops at 4.
        Host.Drag(5000f, 5000f);
        Host.Wait(1f);

        Assert.Equal(Find("borderRight").transform.position.x, At("layer1").x);
        Assert.Equal(4f, At("layer1").y);
        Assert.Equal(2.8125f, Find("borderRight").transform.position.x, 4);
    }

    static bool Centred(string layer) => Mathf.Abs(At(layer).x) < 0.1f && Mathf.Abs(At(layer).y) < 0.1f;

    [Fact]
    public void LeavingTheCentreRestartsTheHold()
    {
        Play(3, 5.5f);
        // Twisting by 120/(π/2) turns level 3's layer from 240° upright, as Solve would, so only
        // its position decides the win.
        Host.Twist(120f / (Mathf.PI / 2f));
        Host.Drag(2f * PixelsPerUnit, -1f * PixelsPerUnit);
        // The loop allows up to 600 frames, ten seconds at 1/60 s each, to reach the centre; half
        // a second there is too short for a win.
        for (int i = 0; i < 600 && !Centred("layer1"); i++) Player.Frame();
        Host.Wait(0.5f);
        Assert.False(Active("winText"));

        // Leaving the centre by one unit and coming back must start the hold again.
        Host.Drag(PixelsPerUnit, 0f);
        Host.Wait(3f);
        Host.Drag(-At("layer1").x * PixelsPerUnit, 0f);
        int held = 0;
        for (int i = 0; i < 600 && !Active("winText"); i++)
        {
            Player.Frame();
            if (Centred("layer1")) held++;
        }

        // About 60 frames centred, one second of 1/60 s frames, come before the win, so the time
        // spent centred before leaving did not count.
        Assert.InRange(held, 59, 61);
    }

    [Fact]
    public void TouchesAreIgnoredForHalfASecondAfterALayerButton()
    {
        Play(13, 7f);
        Vector3 layer1 = At("layer1"), layer2 = At("layer2");

        // After Layer2Selected, a drag within 0.4 s moves neither layer. A drag at about 0.6 s
        // moves only layer2, the selected one, and leaves layer1 in place.
        Host.Tap("Layer2Selected");
        Host.Drag(100f, 0f);
        Host.Wait(0.4f);
        Assert.Equal(layer1, At("layer1"));
        Assert.Equal(layer2, At("layer2"));

        Host.Drag(100f, 0f);
        Host.Wait(0.2f);
        Host.Drag(100f, 0f);
        Assert.Equal(layer1, At("layer1"));
        Assert.NotEqual(layer2.x, At("layer2").x);
    }
}
