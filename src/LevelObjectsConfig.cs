/*
 * Asset naming a level and listing object spawn entries, each with a position, camera position,
 * data string, collider shape, prefab and offset.
 */
using System;
using UnityEngine;

public class LevelObjectsConfig : ScriptableObject
{
    public string levelName;
    [SerializeField] public ObjectSpawnData[] data;
}

[Serializable]
public class ObjectSpawnData
{
    public Vector3 pos;
    public CamPos camPos;
    public string data;
    public Rect collider;
    public Vector2[] colliderPoint;

    public GameObject objectToSpawn;
    public Vector3 offSet;
}
