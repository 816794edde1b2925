using UnityEngine;

// A tank; originPos is the point it keeps to, set by its spawner.
public class TankController : MonoBehaviour
{
    public Vector3 originPos;
}
