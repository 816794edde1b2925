/*
 * Asset listing missions, each with an ID, name, target count and target ID, reward and bonus,
 * icon, zone and an active flag that defaults to true; it can be created from the asset menu.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
[CreateAssetMenu(menuName = "ScriptableObject/MissionDatabase",fileName = "MissionDatabase.asset")]
public class MissionDatabase : ScriptableObject
{
    public List<Mission> listMission;
}
[Serializable]
public class Mission
{
    public string ID;
    public string missionName;
    public int total;
    public string targetID;
    public int reward;
    public int bonus;
    public Sprite icon;
    public int zone;
    public bool isActive=true;
}
