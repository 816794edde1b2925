using UnityEngine;

// A wall gun; fireRate and whether it fires in a circle are set by its spawner.
public class WallGunController : MonoBehaviour
{
    public float fireRate;
    public bool canFireCircle;
}
