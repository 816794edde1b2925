using UnityEngine;

// A flying carrier that drops a weapon; indexWeapon is the weapon it carries.
public class ItemShip : MonoBehaviour
{
    public int indexWeapon;

    public void SetWeapon(int index)
    {
        indexWeapon = index;
    }
}
