using System;
using System.Globalization;
using UnityEngine;

// The player's saved progress, in PlayerPrefs under these keys (land, level, ids as numbers):
// golds; showIntro, firstPlay, lastVersionCode; dailyRewarded_{day}, lastDayRewardIndex,
// dailyTimestamp; card_{type}_{id}, petLevel_{id}, cube_{id}; mission, missionNotified,
// missionProgress_{target}; checkpoint_{land}_{level}, passedLevel_{land}_{level},
// freeContinue_{land}_{level}; isVIP; numberTicket; ownedCharacter_{id}, currentCharacter,
// weaponLevel_{character}_{weapon}.
public static class LWDataManager
{
    // The map: 3 lands of 3 levels.
    const int Lands = 3;
    const int LevelsPerLand = 3;

    public static int GetGolds()
    {
        return PlayerPrefs.GetInt("golds", 0);
    }

    public static void AddGolds(int golds)
    {
        PlayerPrefs.SetInt("golds", GetGolds() + golds);
    }

    public static void MinusGolds(int golds)
    {
        PlayerPrefs.SetInt("golds", GetGolds() - golds);
    }

    public static bool isShowIntro()
    {
        return PlayerPrefs.GetInt("showIntro", 0) == 1;
    }

    public static void SetShowIntro()
    {
        PlayerPrefs.SetInt("showIntro", 1);
    }

    // True until the first play has started.
    public static bool IsFirstPlay()
    {
        return PlayerPrefs.GetInt("firstPlay", 1) == 1;
    }

    public static void SetFirstPlay()
    {
        PlayerPrefs.SetInt("firstPlay", 0);
    }

    public static int LastVersionCode()
    {
        return PlayerPrefs.GetInt("lastVersionCode", 0);
    }

    public static void SetLastVersionCode()
    {
        PlayerPrefs.SetInt("lastVersionCode", Config.versionCode);
    }

    public static bool IsGetRewarded(int dayIndex)
    {
        return PlayerPrefs.GetInt("dailyRewarded_" + dayIndex, 0) == 1;
    }

    public static void SetGetRewarded(int dayIndex, bool rewarded)
    {
        PlayerPrefs.SetInt("dailyRewarded_" + dayIndex, rewarded ? 1 : 0);
    }

    // -1 before any claim, so the first slot is 0.
    public static int GetLastDayRewardIndex()
    {
        return PlayerPrefs.GetInt("lastDayRewardIndex", -1);
    }

    public static void SetLastDayRewardIndex(int index)
    {
        PlayerPrefs.SetInt("lastDayRewardIndex", index);
    }

    public static DateTime ReadTimestamp(DateTime defaultValue)
    {
        long binary;
        if (long.TryParse(PlayerPrefs.GetString("dailyTimestamp", string.Empty), NumberStyles.Integer,
            CultureInfo.InvariantCulture, out binary))
        {
            return DateTime.FromBinary(binary);
        }
        return defaultValue;
    }

    public static void WriteTimestamp(DateTime time)
    {
        PlayerPrefs.SetString("dailyTimestamp", time.ToBinary().ToString(CultureInfo.InvariantCulture));
    }

    public static int GetNumberCard(int id, CARD_TYPE type)
    {
        return PlayerPrefs.GetInt("card_" + type + "_" + id, 0);
    }

    // 0 while the pet is not owned.
    public static int GetPetLevel(int id)
    {
        return PlayerPrefs.GetInt("petLevel_" + id, 0);
    }

    public static int GetNumberCube(int id)
    {
        return PlayerPrefs.GetInt("cube_" + id, 0);
    }

    public static void SetNumberCube(int id, int number)
    {
        PlayerPrefs.SetInt("cube_" + id, number);
    }

    // The active mission IDs joined by '-'.
    public static string Mission
    {
        get { return PlayerPrefs.GetString("mission", string.Empty); }
        set { PlayerPrefs.SetString("mission", value); }
    }

    // The IDs of missions whose completion was announced, joined by '-'.
    public static string MissionNotified
    {
        get { return PlayerPrefs.GetString("missionNotified", string.Empty); }
        set { PlayerPrefs.SetString("missionNotified", value); }
    }

    public static int GetMissionProgress(string targetID)
    {
        return PlayerPrefs.GetInt("missionProgress_" + targetID, 0);
    }

    public static void SetMissionProgress(string targetID, int progress)
    {
        PlayerPrefs.SetInt("missionProgress_" + targetID, progress);
    }

    public static bool IsMissionComplete(Mission mission)
    {
        return GetMissionProgress(mission.targetID) >= mission.total;
    }

    // "land-level" of the furthest level reached: the first one in map order not passed yet.
    public static string GetCurrentProcess()
    {
        for (int land = 0; land < Lands; land++)
        {
            for (int level = 0; level < LevelsPerLand; level++)
            {
                if (!PassedLevel(land, level))
                {
                    return land + "-" + level;
                }
            }
        }
        return (Lands - 1) + "-" + (LevelsPerLand - 1);
    }

    // The checkpoint reached in that level, 0 at its start.
    public static int CurrentCheckpoint(int land, int level)
    {
        return PlayerPrefs.GetInt("checkpoint_" + land + "_" + level, 0);
    }

    public static bool PassedLevel(int land, int level)
    {
        return PlayerPrefs.GetInt("passedLevel_" + land + "_" + level, 0) == 1;
    }

    // All checkpoints of a passed level, else those before the one reached.
    public static bool PassedCheckpoint(int land, int level, int checkpoint)
    {
        return PassedLevel(land, level) || checkpoint < CurrentCheckpoint(land, level);
    }

    public static void SetFreeCOntinue(int land, int level, int value)
    {
        PlayerPrefs.SetInt("freeContinue_" + land + "_" + level, value);
    }

    // The VIP flag: continues cost half.
    public static bool IsDiscount()
    {
        return PlayerPrefs.GetInt("isVIP", 0) == 1;
    }

    public static int numberTicket
    {
        get { return PlayerPrefs.GetInt("numberTicket", 5); }
        set { PlayerPrefs.SetInt("numberTicket", value); }
    }

    public static bool IsOwnedCharacter(int id)
    {
        return id == 0 || PlayerPrefs.GetInt("ownedCharacter_" + id, 0) == 1;
    }

    public static int currentCharacter
    {
        get { return PlayerPrefs.GetInt("currentCharacter", 0); }
    }

    public static int WeaponLevel(int character, string weaponID)
    {
        return PlayerPrefs.GetInt("weaponLevel_" + character + "_" + weaponID, 0);
    }
}
