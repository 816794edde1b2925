using UnityEngine;

// Marks where a decoration stands in a level layout; itemObj is the decoration's prefab.
public class DecorateItem : MonoBehaviour
{
    public GameObject itemObj;
}
