/// <summary>
/// The game's shared state: the selected level, the sound setting and the 40 unlock flags, which
/// SaveLoad copies to and from the save file. The one instance exists from the start, whichever
/// scene comes first.
/// </summary>
public class DataScript
{
    public static DataScript data = new DataScript();

    /// <summary>
    /// Set once the main menu has played its first fade; not saved.
    /// </summary>
    public static bool introPlayed;

    public int levelSelected;
    public bool soundOn = true;

    public bool level1Unlocked;
    public bool level2Unlocked;
    public bool level3Unlocked;
    public bool level4Unlocked;
    public bool level5Unlocked;
    public bool level6Unlocked;
    public bool level7Unlocked;
    public bool level8Unlocked;
    public bool level9Unlocked;
    public bool level10Unlocked;

    public bool level11Unlocked;
    public bool level12Unlocked;
    public bool level13Unlocked;
    public bool level14Unlocked;
    public bool level15Unlocked;
    public bool level16Unlocked;
    public bool level17Unlocked;
    public bool level18Unlocked;
    public bool level19Unlocked;
    public bool level20Unlocked;

    public bool level21Unlocked;
    public bool level22Unlocked;
    public bool level23Unlocked;
    public bool level24Unlocked;
    public bool level25Unlocked;
    public bool level26Unlocked;
    public bool level27Unlocked;
    public bool level28Unlocked;
    public bool level29Unlocked;
    public bool level30Unlocked;

    public bool level31Unlocked;
    public bool level32Unlocked;
    public bool level33Unlocked;
    public bool level34Unlocked;
    public bool level35Unlocked;
    public bool level36Unlocked;
    public bool level37Unlocked;
    public bool level38Unlocked;
    public bool level39Unlocked;
    public bool level40Unlocked;
}
