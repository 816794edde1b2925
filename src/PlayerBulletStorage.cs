using UnityEngine;

// The hero's gun: which weapon he holds.
public class PlayerBulletStorage : MonoBehaviour
{
    public int currentWeaponIndex;

    public void ChangeWeapon(int index)
    {
        currentWeaponIndex = index;
    }
}
