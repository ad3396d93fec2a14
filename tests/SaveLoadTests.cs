/*
 * Tests how the SaveLoad component keeps DataScript.data. Save then Load restores values into a
 * fresh object, and Load leaves state alone when no file exists. A save file holding a serialized
 * object of the wrong type is reported when the main menu opens, play goes on, and entering a
 * level writes a readable save. Each round-trip test takes the component from the main camera of
 * the ExtrasMenu scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveLoadTests : GameTest
{
    SaveLoad SceneSaveLoad()
    {
        Player.Load("ExtrasMenu");
        return Find("mainCamera").GetComponent<SaveLoad>();
    }

    [Fact]
    public void SaveThenLoadBringsBackEachValueToItsOwnLevel()
    {
        SaveLoad saveLoad = SceneSaveLoad();
        DataScript.data.levelSelected = 27;
        DataScript.data.soundOn = false;
        for (int level = 1; level <= 40; level++)
            UnlockFlag(level).SetValue(DataScript.data, level % 3 == 1);
        saveLoad.Save();

        // A new instance clears all values, so the asserts can pass only through Load.
        DataScript.data = new DataScript();
        saveLoad.Load();

        Assert.Equal(27, DataScript.data.levelSelected);
        Assert.False(DataScript.data.soundOn);
        for (int level = 1; level <= 40; level++) Assert.True(Unlocked(level) == (level % 3 == 1), "level " + level);
    }

    [Fact]
    public void LoadWithNoFileChangesNothing()
    {
        SaveLoad saveLoad = SceneSaveLoad();
        DataScript.data.levelSelected = 5;
        DataScript.data.level5Unlocked = true;

        saveLoad.Load();

        Assert.Equal(5, DataScript.data.levelSelected);
        // soundOn was never set here, so this shows Load did not replace the data.
        Assert.True(DataScript.data.soundOn);
        Assert.True(DataScript.data.level5Unlocked);
    }

    [Fact]
    public void AFileOfAnotherTypeIsReportedAndTheGameGoesOnToWriteAGoodOne()
    {
        // A List<int> under the save file name makes reading it yield an unexpected type.
        using (FileStream file = File.Create(Path.Combine(dataPath, "LayerUpGameData.dat")))
            new BinaryFormatter().Serialize(file, new List<int> { 1, 2 });
        DataScript.data.levelSelected = 9;

        Open("MainMenu");

        Assert.Contains(reports, r => r.StartsWith("exception in MainMenuManager.Start: Unexpected type in save file"));
        Assert.Equal(9, DataScript.data.levelSelected);
        Assert.True(DataScript.data.soundOn);
        TapAndLoad("TapPlayButton");
        Assert.Equal("LevelMenu", Player.currentScene);
        TapAndLoad("TapLevel5Button");
        Assert.Equal("GameScene5", Player.currentScene);
        // After entering level 5, the save read back holds 5, so the bad file was overwritten.
        ReadSave();
        Assert.Equal(5, DataScript.data.levelSelected);
    }
}
