using UnityEngine;
using MoreMountains.CorgiEngine;

// The level's hero prefabs, indexed by character id.
public class CharacterApplying : MonoBehaviour
{
    public CharacterBehavior[] characters;
}
