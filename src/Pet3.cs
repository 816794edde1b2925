/*
 * A pet that fires a pooled missile. Once its 4 s cooldown has run out and an active enemy is
 * within rangeAttack, BeginAttack sets the Attack animator trigger. The lowercase attack() spawns
 * the missile and marks the attack finished, after which the cooldown counts down again.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;

public class Pet3 : BasePet
{
  [SerializeField] private Animator petAnimator;

  [SerializeField] private float Cooldown = 4;

  private bool finishAttack = true;

  private bool hitEnemy;

  public override bool CanAttack()
  {
    if (Cooldown <= 0)
    {
      hitEnemy = FindNearestTarget();

      return hitEnemy;
    }
    return false;
  }

  public override void BeginAttack()
  {
    petAnimator.SetTrigger("Attack");
    finishAttack = false;
  }

  public override void Attack() { }

  public override void EndAttack()
  {
    petAnimator.ResetTrigger("Attack");
    Cooldown = 4;
  }

  public override bool IsFinishAttack()
  {
    return finishAttack;
  }

  protected override void PetUpdate()
  {
    if (finishAttack)
    {
      Cooldown -= Time.deltaTime;
    }
  }

  private bool FindNearestTarget()
  {
    var allItem = FindObjectsOfType<ItemHealth>();
    for (var i = 0; i < allItem.Length; i++)
    {
      var dis = transform.position - allItem[i].transform.position;
      if (allItem[i].isActiveAndEnabled && allItem[i].CompareTag("Enemies"))
      {
        var distance = dis.magnitude;
        // The search returns on the first enemy in range and stores no target.
        if (Mathf.Abs(distance) < rangeAttack) return true;
      }
    }

    return false;
  }
  [SerializeField] PathologicalGames.SpawnPool poolManager;
  [SerializeField] Transform missilePrefab;
  public void attack()
  {
    var t = poolManager.Spawn(missilePrefab, transform.position, Quaternion.identity);
    // The missile is moved to the pool's transform position and unparented, so it no longer
    // follows any parent transform.
    t.transform.position = poolManager.transform.position;
    t.SetParent(null);
    // Tilt follows the pet's x scale: scale 1 gives -75 degrees and scale -1 gives 75.
    t.localEulerAngles = new Vector3(0, 0, transform.localScale.x * -75);
    t.GetComponent<Missile>().Shoot();

    finishAttack = true;
  }
}
