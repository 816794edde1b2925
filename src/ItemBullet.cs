using UnityEngine;

// A weapon pickup; indexWeapon is the weapon it gives.
public class ItemBullet : MonoBehaviour
{
    public int indexWeapon;
}
