/*
 * Asset listing decoration prefabs, each paired with its world position.
 */
using System;
using UnityEngine;

public class LevelDecorateConfig : ScriptableObject
{
    public ItemDecorate[] data;

    
}
[Serializable]
public class ItemDecorate
{
    public GameObject item;
    public Vector3 pos;
}
