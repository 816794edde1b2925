using UnityEngine;

// A shooting enemy; fireRate is the time between its shots, set by its spawner.
public class EnemyBaseShooting : MonoBehaviour
{
    public float fireRate;
}
