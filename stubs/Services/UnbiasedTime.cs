// Stand-in for the tamper-proof clock service: here it is the system clock.
using System;
using UnityEngine;

public class UnbiasedTime : MonoBehaviour
{
    // The one in the scene, else a new GameObject with it.
    public static UnbiasedTime Instance
    {
        get
        {
            UnbiasedTime time = FindObjectOfType<UnbiasedTime>();
            return time != null ? time : new GameObject("UnbiasedTime").AddComponent<UnbiasedTime>();
        }
    }

    public DateTime Now()
    {
        return DateTime.Now;
    }
}
