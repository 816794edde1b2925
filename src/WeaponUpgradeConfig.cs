/*
 * An empty MonoBehaviour whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class WeaponUpgradeConfig : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
