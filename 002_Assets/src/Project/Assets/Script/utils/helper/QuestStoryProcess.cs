/*
 * Saves the furthest mission reached to PlayerPrefs as a single integer built from story, area,
 * stage and mission numbers, and overwrites it only when a later mission is recorded.
 */
using System;
using UnityEngine;

public static class QuestStoryProcess
{
	private const string MISSION_RECORD = "MissionRecord";

    private static int CurrentProcess
    {
        get
        {
            return PlayerPrefs.GetInt(MISSION_RECORD, 0);
        }
    }

    public static void Record(System.Object story, System.Object area, System.Object stage, System.Object mission)
    {
        Record(ParseProcess(story, area, stage, mission));
    }

    private static void Record(int process)
    {
        if (IsNewMission(process))
        {
            PlayerPrefs.SetInt(MISSION_RECORD, process);
        }
    }

    private static int ParseProcess(System.Object story, System.Object area, System.Object stage, System.Object mission)
    {
        // Each later part is padded to two digits, so story 1, area 2, stage 3, mission 4 gives
        // 1020304, and comparing these integers matches story-first ordering.
        string process = string.Format("{0}{1:D2}{2:D2}{3:D2}", story, area, stage, mission);
        return int.Parse(process);
    }

    public static bool IsNewMission(System.Object story, System.Object area, System.Object stage, System.Object mission)
    {
        int process = ParseProcess(story, area, stage, mission);
        return IsNewMission(process);
    }

    private static bool IsNewMission(int process)
    {
        // The test is strictly greater, so replaying a saved or earlier mission is not new; with
        // nothing saved, the default 0 makes any positive value new.
        if (process > CurrentProcess)
        {
            return true;
        }
        return false;
    }
}
