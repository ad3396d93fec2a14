/*
 * Moves saved progress between the static DataScript.data and one binary file under
 * Application.persistentDataPath. Save copies levelSelected, soundOn and the forty level unlock
 * flags into a new SaveManager and serializes it with BinaryFormatter, replacing the file. Load,
 * when the file exists, deserializes through SaveManagerBinder, which admits only the SaveManager
 * type, and copies every field back. SaveManager's fields end in Unlock while DataScript.data's
 * end in Unlocked, so each flag is paired by hand in both methods.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Other components reach this through GetComponent on the main camera, calling Load in their Start
/// and Save when progress changes.
/// </summary>
public class SaveLoad : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Writes a full snapshot, not a merge: whatever DataScript.data holds at call time replaces
    /// the whole file, so callers load first if they want earlier progress kept.
    /// </summary>
    public void Save()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create truncates an existing file; using closes the stream even if Serialize
        // throws.
        using FileStream file = File.Create(Application.persistentDataPath + "/LayerUpGameData.dat");

        // A new SaveManager starts with 0 and false in every field, so a field left uncopied here
        // is saved as locked.
        SaveManager data = new SaveManager();
        data.levelSelected = DataScript.data.levelSelected;
        data.soundOn = DataScript.data.soundOn;

        // Adding a level means a field in SaveManager plus one line here and one in Load. The
        // numbers must match on both sides, as level2 maps to level2.
        data.level1Unlock = DataScript.data.level1Unlocked;
        data.level2Unlock = DataScript.data.level2Unlocked;
        data.level3Unlock = DataScript.data.level3Unlocked;
        data.level4Unlock = DataScript.data.level4Unlocked;
        data.level5Unlock = DataScript.data.level5Unlocked;
        data.level6Unlock = DataScript.data.level6Unlocked;
        data.level7Unlock = DataScript.data.level7Unlocked;
        data.level8Unlock = DataScript.data.level8Unlocked;
        data.level9Unlock = DataScript.data.level9Unlocked;
        data.level10Unlock = DataScript.data.level10Unlocked;

        data.level11Unlock = DataScript.data.level11Unlocked;
        data.level12Unlock = DataScript.data.level12Unlocked;
        data.level13Unlock = DataScript.data.level13Unlocked;
        data.level14Unlock = DataScript.data.level14Unlocked;
        data.level15Unlock = DataScript.data.level15Unlocked;
        data.level16Unlock = DataScript.data.level16Unlocked;
        data.level17Unlock = DataScript.data.level17Unlocked;
        data.level18Unlock = DataScript.data.level18Unlocked;
        data.level19Unlock = DataScript.data.level19Unlocked;
        data.level20Unlock = DataScript.data.level20Unlocked;

        data.level21Unlock = DataScript.data.level21Unlocked;
        data.level22Unlock = DataScript.data.level22Unlocked;
        data.level23Unlock = DataScript.data.level23Unlocked;
        data.level24Unlock = DataScript.data.level24Unlocked;
        data.level25Unlock = DataScript.data.level25Unlocked;
        data.level26Unlock = DataScript.data.level26Unlocked;
        data.level27Unlock = DataScript.data.level27Unlocked;
        data.level28Unlock = DataScript.data.level28Unlocked;
        data.level29Unlock = DataScript.data.level29Unlocked;
        data.level30Unlock = DataScript.data.level30Unlocked;

        data.level31Unlock = DataScript.data.level31Unlocked;
        data.level32Unlock = DataScript.data.level32Unlocked;
        data.level33Unlock = DataScript.data.level33Unlocked;
        data.level34Unlock = DataScript.data.level34Unlocked;
        data.level35Unlock = DataScript.data.level35Unlocked;
        data.level36Unlock = DataScript.data.level36Unlocked;
        data.level37Unlock = DataScript.data.level37Unlocked;
        data.level38Unlock = DataScript.data.level38Unlocked;
        data.level39Unlock = DataScript.data.level39Unlocked;
        data.level40Unlock = DataScript.data.level40Unlocked;

        // Serialize writes the object with its field names; Close flushes it to disk before the
        // method returns.
        bf.Serialize(file, data);
        file.Close();
    }

    /// <summary>
    /// Reads the file back into DataScript.data. With no file, as on a first run, it returns
    /// without touching any value.
    /// </summary>
    public void Load()
    {
        // This path must match the one Save builds, or saved progress is never found.
        if (File.Exists(Application.persistentDataPath + "/LayerUpGameData.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // Only the save data type may be created while reading the file
            bf.Binder = new SaveManagerBinder();
            using FileStream file = File.Open(Application.persistentDataPath + "/LayerUpGameData.dat", FileMode.Open);
            // A corrupt file or a rejected type throws here, before any value in DataScript.data
            // is replaced; using closes the file then too, so a later Save can write it.
            SaveManager data = (SaveManager)bf.Deserialize(file);
            file.Close();

            // Every field is overwritten, false flags included, so the file fully replaces
            // in-memory state: a level unlocked in memory but saved locked becomes locked again.
            DataScript.data.levelSelected = data.levelSelected;
            DataScript.data.soundOn = data.soundOn;

            DataScript.data.level1Unlocked = data.level1Unlock;
            DataScript.data.level2Unlocked = data.level2Unlock;
            DataScript.data.level3Unlocked = data.level3Unlock;
            DataScript.data.level4Unlocked = data.level4Unlock;
            DataScript.data.level5Unlocked = data.level5Unlock;
            DataScript.data.level6Unlocked = data.level6Unlock;
            DataScript.data.level7Unlocked = data.level7Unlock;
            DataScript.data.level8Unlocked = data.level8Unlock;
            DataScript.data.level9Unlocked = data.level9Unlock;
            DataScript.data.level10Unlocked = data.level10Unlock;

            DataScript.data.level11Unlocked = data.level11Unlock;
            DataScript.data.level12Unlocked = data.level12Unlock;
            DataScript.data.level13Unlocked = data.level13Unlock;
            DataScript.data.level14Unlocked = data.level14Unlock;
            DataScript.data.level15Unlocked = data.level15Unlock;
            DataScript.data.level16Unlocked = data.level16Unlock;
            DataScript.data.level17Unlocked = data.level17Unlock;
            DataScript.data.level18Unlocked = data.level18Unlock;
            DataScript.data.level19Unlocked = data.level19Unlock;
            DataScript.data.level20Unlocked = data.level20Unlock;

            DataScript.data.level21Unlocked = data.level21Unlock;
            DataScript.data.level22Unlocked = data.level22Unlock;
            DataScript.data.level23Unlocked = data.level23Unlock;
            DataScript.data.level24Unlocked = data.level24Unlock;
            DataScript.data.level25Unlocked = data.level25Unlock;
            DataScript.data.level26Unlocked = data.level26Unlock;
            DataScript.data.level27Unlocked = data.level27Unlock;
            DataScript.data.level28Unlocked = data.level28Unlock;
            DataScript.data.level29Unlocked = data.level29Unlock;
            DataScript.data.level30Unlocked = data.level30Unlock;

            DataScript.data.level31Unlocked = data.level31Unlock;
            DataScript.data.level32Unlocked = data.level32Unlock;
            DataScript.data.level33Unlocked = data.level33Unlock;
            DataScript.data.level34Unlocked = data.level34Unlock;
            DataScript.data.level35Unlocked = data.level35Unlock;
            DataScript.data.level36Unlocked = data.level36Unlock;
            DataScript.data.level37Unlocked = data.level37Unlock;
            DataScript.data.level38Unlocked = data.level38Unlock;
            DataScript.data.level39Unlocked = data.level39Unlock;
            DataScript.data.level40Unlocked = data.level40Unlock;
        }
    }
}

/// <summary>
/// Called by the formatter for type names read from the stream. It matches on the full type name
/// alone and ignores assemblyName, so only the assembly part of a stored name may differ.
/// </summary>
sealed class SaveManagerBinder : SerializationBinder
{
    public override System.Type BindToType(string assemblyName, string typeName)
    {
        // SaveManager is declared outside any namespace, so its FullName is the bare class name.
        if (typeName == typeof(SaveManager).FullName)
        {
            return typeof(SaveManager);
        }
        // Any other name aborts the read with this exception, which Load does not catch, so it
        // reaches Load's caller.
        throw new SerializationException("Unexpected type in save file: " + typeName);
    }
}

/// <summary>
/// Plain snapshot of saved progress. [Serializable] is what lets BinaryFormatter write it, and its
/// public fields are exactly what the file holds.
/// </summary>
[System.Serializable]
class SaveManager
{
    /// <summary>
    /// levelSelected is the one int; the rest are bool flags, 42 fields in all.
    /// </summary>
    public int levelSelected;
    public bool soundOn;

    public bool level1Unlock;
    public bool level2Unlock;
    public bool level3Unlock;
    public bool level4Unlock;
    public bool level5Unlock;
    public bool level6Unlock;
    public bool level7Unlock;
    public bool level8Unlock;
    public bool level9Unlock;
    public bool level10Unlock;

    public bool level11Unlock;
    public bool level12Unlock;
    public bool level13Unlock;
    public bool level14Unlock;
    public bool level15Unlock;
    public bool level16Unlock;
    public bool level17Unlock;
    public bool level18Unlock;
    public bool level19Unlock;
    public bool level20Unlock;

    public bool level21Unlock;
    public bool level22Unlock;
    public bool level23Unlock;
    public bool level24Unlock;
    public bool level25Unlock;
    public bool level26Unlock;
    public bool level27Unlock;
    public bool level28Unlock;
    public bool level29Unlock;
    public bool level30Unlock;

    public bool level31Unlock;
    public bool level32Unlock;
    public bool level33Unlock;
    public bool level34Unlock;
    public bool level35Unlock;
    public bool level36Unlock;
    public bool level37Unlock;
    public bool level38Unlock;
    public bool level39Unlock;
    public bool level40Unlock;
}
