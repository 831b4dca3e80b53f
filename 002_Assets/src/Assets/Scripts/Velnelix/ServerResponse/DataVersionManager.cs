/*
 * Compares and stores a single master data version in PlayerPrefs under MasterVersion. GetVersion
 * reads master_version from DataBasicInfo whatever key it is given, IsUpToDate compares that with
 * the stored value, and UpdateVersion stores it. The versionKey arguments change only the key name
 * that RemoveVersion deletes.
 */
using UnityEngine;

public class DataVersionManager
{
    public static bool IsUpToDate(string versionKey)
    {
        float MasterVersion = PlayerPrefs.GetFloat("MasterVersion");

        // GetFloat also yields 0 when the key is absent, so a missing or zero stored version
        // counts as out of date.
        if (MasterVersion == 0F)
        {
            return false;
        }

        float ServerVersion = GetVersion(versionKey);

        Debug.Log("Checking Version: " + ServerVersion + ", Current Version: " + MasterVersion);

        if (ServerVersion == -1F)
        {
            return false;
        }

        // For example, server 12 with stored 12 gives true, and server 13 with stored 12 gives
        // false.
        return ServerVersion <= MasterVersion;
    }

    public static void UpdateVersion(string versionKey)
    {
        if(versionKey == null || versionKey == string.Empty)
        {
            return;
        }

        float ServerVersion = GetVersion(versionKey);

        if (ServerVersion != -1F)
        {

            PlayerPrefs.SetFloat("MasterVersion", ServerVersion);
        }
    }

    /// <summary>
    /// Get Server Version for MetaData
    /// </summary>
    private static float GetVersion(string versionKey)
    {
        if (Velnelix.ServerResponse.DataBasicInfo.Instance == null)
        {
            return -1F;
        }

        // The integer is turned to text and parsed back, so master_version 12 becomes 12f; -1 is
        // kept for the case with no loaded data.
        return float.Parse(Velnelix.ServerResponse.DataBasicInfo.Instance.item.master_version.ToString());
    }

    /// <summary>
    /// Clean data version
    /// </summary>
    public static void RemoveVersion(string versionKey)
    {
        PlayerPrefs.DeleteKey("version_" + versionKey);
    }

    /// <summary>
    /// Clean all data version
    /// </summary>
    public static void CleanAllDataVersion()
    {
        RemoveVersion("unit_friendly_list");
        RemoveVersion("honor_list");
        RemoveVersion("story_settings");
        RemoveVersion("leader_skill_label_list");
        RemoveVersion("skill_label_list");
        RemoveVersion("equipment_list");

        PlayerPrefs.DeleteKey("APIQuestStory_StoryVersion");
        PlayerPrefs.DeleteKey("MasterVersion");

        PlayerPrefs.Save();
    }
}
