using UnityEngine;
using MoreMountains.CorgiEngine;

// An enemy's health; at 0 the enemy is deactivated.
public class ItemHealth : MonoBehaviour, CanTakeDamage
{
    public int Health = 10;

    public void TakeDamage(int damage, GameObject instigator)
    {
        Health -= damage;
        if (Health <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
