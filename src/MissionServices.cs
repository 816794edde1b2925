/*
 * Persistent singleton that owns the mission set. It draws missions from the database, saves their
 * IDs as a dash-separated string and resets their progress. A coroutine started in Start checks
 * every 3 seconds for newly completed missions, announcing each once through
 * LWDataManager.MissionNotified. When all missions are done, it announces the total reward and
 * draws a new set.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using MoreMountains.Tools;

public class MissionServices : PersistentSingleton<MissionServices>
{
    [SerializeField]
    private MissionDatabase database;

    [SerializeField]
    private Sprite completeSprite;

    [SerializeField]
    private Sprite newMissionSprite;

    [SerializeField]
    private AudioClip soundMissionCompleted;

    [SerializeField]
    private AudioClip soundQuestCompleted;

    [SerializeField]
    private AudioClip soundNewQuest;

    int reward;
    void Start()
    {
        StartCoroutine(MissionState());
    }

    public Mission GetMission(string missionID)
    {
        // First throws InvalidOperationException when no mission has this ID.
        var mission = database.listMission.Where(ms => ms.ID.Equals(missionID)).First();
        return mission;
    }

    public List<Mission> GetRandom()
    {
        // The land is the integer before the first '-' in the saved progress (for example, "2-1"
        // gives 2). Only active missions from that zone or an earlier one qualify.
        string[] currentArea = LWDataManager.GetCurrentProcess().Split('-');
        int current_land = int.Parse(currentArea[0]);
        return database.listMission.Where((zo) =>
        {
            return zo.zone <= current_land && zo.isActive;
        }).GetRandomItems(3).ToList();
    }

    public void ChangeMission()
    {
        var missions = GetRandom();
        string mission = string.Empty;
        foreach(var miss in missions)
        {
            LWDataManager.SetMissionProgress(miss.targetID, 0);
            // IDs are joined with a trailing '-', which Remove strips, so "a-b-c-" becomes
            // "a-b-c". Clearing MissionNotified lets the new set be announced.
            mission += miss.ID + "-";
        }
        mission = mission.Remove(mission.Length - 1);
        LWDataManager.Mission = mission;
        LWDataManager.MissionNotified = string.Empty;
    }

    IEnumerator MissionState()
    {
        while (true)
        {
            yield return new WaitForSeconds(3);
            if (string.IsNullOrEmpty(LWDataManager.Mission))
                ChangeMission();

            string[] current_mission = LWDataManager.Mission.Split('-');
            string notifed_str = LWDataManager.MissionNotified;
            // Entries are appended with a leading '-', so an empty first element appears in the
            // split; it matches no ID.
            string[] notified_mission = notifed_str.Split('-');
            bool isAllComplete = true;
            reward = 0;
            for (int i = 0; i < current_mission.Length; i++)
            {
                if (string.IsNullOrEmpty(current_mission[i]))
                    continue;

                Mission mission = GetMission(current_mission[i]);
                reward += (mission.reward + Mathf.RoundToInt((mission.reward * mission.bonus / 100)));
                // Missions already announced count in the reward but are skipped and leave
                // isAllComplete unchanged.
                if (notified_mission.Contains(current_mission[i]))
                    continue;

                bool isComplete = LWDataManager.IsMissionComplete(mission);
                if (isComplete)
                {
                    Context.Notification.PopupMessage(mission.missionName + "\nCOMPLETED", mission.icon, 3, Color.white, soundMissionCompleted);
                    notifed_str = notifed_str + "-" + mission.ID;
                    LWDataManager.MissionNotified = notifed_str;
                }
                else
                {
                    isAllComplete = false;
                }
            }

            // Stays true only when every listed mission is either complete now or already
            // announced. The 2-second wait uses real time before the set is replaced.
            if (isAllComplete)
            {
                Context.Notification.PopupMessage("Missions Completed\n" + reward + " Coins", completeSprite, 3, "#9AFF54FF".TryParseColorString(), soundQuestCompleted);
                yield return new WaitForSecondsRealtime(2);
                ChangeMission();
                Context.Notification.PopupMessage("New Missions Received ", newMissionSprite, 3, "#28F6F6FF".TryParseColorString(), soundNewQuest);
            }
        }
    }
}
