using UnityEngine;

// A flying droid; originPos is the point it keeps to, set by its spawner.
public class DroidController : MonoBehaviour
{
    public Vector3 originPos;
}
