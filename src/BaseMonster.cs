using UnityEngine;
using MoreMountains.CorgiEngine;

// Base of the bosses: every hit runs the TakeDamage() hook, and at 0 health Die().
public class BaseMonster : MonoBehaviour, CanTakeDamage
{
    public int Health = 10;
    // Seconds the monster stands still.
    public float StopTime { get; set; }
    public bool IsDie { get; protected set; }

    protected virtual void Update()
    {
    }

    public void TakeDamage(int damage, GameObject instigator)
    {
        if (IsDie)
        {
            return;
        }
        Health -= damage;
        TakeDamage();
        if (Health <= 0)
        {
            Die();
        }
    }

    public virtual void TakeDamage()
    {
    }

    public virtual void Die()
    {
        IsDie = true;
    }

    public virtual void Reset()
    {
    }

    public void StopMove(float time)
    {
        StopTime = time;
    }
}
