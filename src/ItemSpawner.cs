/*
 * An empty MonoBehaviour whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class ItemSpawner : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
