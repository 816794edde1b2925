/*
 * A pet that dashes through the nearest enemy several times. Its 4 s cooldown counts down only
 * while no attack is in progress; after that, CanAttack picks the closest active enemy within
 * rangeAttack. BeginAttack enables the damage collider and tweens a 1.5 s dash past the target.
 * Attack then chains 0.5 s dashes back and forth and sets finishAttack after three of them
 * complete. EndAttack resets the animator, the cooldown and the collider, and enemies touched
 * while the collider is on take Damage.
 */
using DG.Tweening;
using MoreMountains.CorgiEngine;
using UnityEngine;

public class Pet2 : BasePet
{
  [SerializeField] private Animator petAnimator;

  [SerializeField] private Collider2D colliderAttack;

  [SerializeField] private float Cooldown = 4f;

  private GameObject enemyTarget;

  /// <summary>
  /// Dashing is true while a DOTween move runs, and it stops a new dash from starting.
  /// </summary>
  private bool Dashing;

  [SerializeField] private float attackCount = 3;

  /// <summary>
  /// finishAttack is true between attacks, so PetUpdate counts the cooldown down only then.
  /// </summary>
  private bool finishAttack = true;
  [SerializeField] private int Damage = 5;

  private bool hitEnemy;

  private float nearnestDistance;

  private int nearnestIndex = -1;

  private bool dashToRight = true;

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
    colliderAttack.enabled = true;
    petAnimator.SetBool("Attack", true);
    finishAttack = false;
    if (enemyTarget != null)
    {
      Dashing = true;
      FaceToTarget();
      // dashToRight is true when the pet starts left of the target, so the dash ends 3 units beyond
      // the target on the far side.
      dashToRight = transform.position.x < enemyTarget.transform.position.x;
      transform.DOMove(
          new Vector3(enemyTarget.transform.position.x + 3 * (dashToRight ? 1 : -1), enemyTarget.transform.position.y, enemyTarget.transform.position.z), 1.5f)
        .OnComplete(
          () =>
          {
            Dashing = false;
            dashToRight = !dashToRight;
          });
      // Three return dashes follow the opening one.
      attackCount = 3;
    }
    else
    {
      // Without a target, the attack ends at once.
      finishAttack = true;
    }
  }

  public override void Attack()
  {
    if (!Dashing && attackCount > 0)
    {
      Dashing = true;
      // When the target has gone inactive, a new one is searched for; if none is found,
      // enemyTarget stays the old inactive object and the attack ends.
      if (!enemyTarget.activeInHierarchy) CanAttack();
      if (!enemyTarget.activeInHierarchy)
      {
        finishAttack = true;
        return;
      }


      FaceToTarget();
      // Return dashes take 0.5 s against 1.5 s for the opening dash, and flipping dashToRight makes
      // the next pass land on the opposite side.
      transform.DOMove(
          new Vector3(enemyTarget.transform.position.x + 3 * (dashToRight ? 1 : -1), enemyTarget.transform.position.y, enemyTarget.transform.position.z), 0.5f)
        .OnComplete(
          () =>
          {
            Dashing = false;
            attackCount--;
            dashToRight = !dashToRight;
          });
    }

    // This is checked on every call, so the attack ends on the call after the third return dash
    // completes.
    if (attackCount <= 0 && !Dashing) finishAttack = true;
  }

  public override void EndAttack()
  {
    petAnimator.SetBool("Attack", false);
    // Cooldown resets to a fixed 4 s, not to the serialized starting value.
    Cooldown = 4;
    colliderAttack.enabled = false;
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

  protected virtual void OnTriggerEnter2D(Collider2D collider)
  {
    if (collider != null)
    {
      var canTakeDamage = (CanTakeDamage)collider.GetComponent(typeof(CanTakeDamage));
      // Only colliders tagged Enemies that have a CanTakeDamage component are hurt, once per
      // trigger entry.
      if (canTakeDamage != null && collider.CompareTag("Enemies"))
      {
        canTakeDamage.TakeDamage(Damage, gameObject);
        return;
      }
    }
  }

  private bool FindNearestTarget()
  {
    var allItem = FindObjectsOfType<ItemHealth>();
    // -1 marks that no candidate has been found yet.
    nearnestDistance = -1;
    nearnestIndex = -1;
    for (var i = 0; i < allItem.Length; i++)
    {
      var dis = transform.position - allItem[i].transform.position;
      if (allItem[i].isActiveAndEnabled && allItem[i].CompareTag("Enemies"))
      {
        var distance = dis.magnitude;
        if (Mathf.Abs(distance) < rangeAttack)
        {
          // The first enemy in range seeds nearnestDistance and then passes the <= test, so ties
          // go to the later enemy. With distances 5 then 2, index 0 is taken first and then
          // replaced by index 1.
          if (nearnestDistance < 0)
          {
            nearnestDistance = Mathf.Abs(distance);
            Debug.Log(distance + "nearnestDistance" + nearnestDistance);
          }

          if (Mathf.Abs(distance) <= nearnestDistance)
          {
            nearnestDistance = distance;
            nearnestIndex = i;
          }
        }
      }
    }

    if (nearnestIndex >= 0)
    {
      enemyTarget = allItem[nearnestIndex].gameObject;
      return true;
    }

    return false;
  }

  private void FaceToTarget()
  {
    // Flip receives true when the target lies to the pet's right.
    if (enemyTarget != null) Flip(transform.position.x < enemyTarget.transform.position.x);
  }
}
