/*
 * A pet that drops an egg. Once its 20 s cooldown has elapsed, it can attack when a 20-unit
 * downward raycast hits targetMask. BeginAttack sets the animator trigger and a 1.5 s hold, and
 * Attack counts the hold down before finishing. throw_bullet releases the single Pet4Egg from the
 * pet's position and resets it.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

public class Pet4 : BasePet
{
  [SerializeField] private Animator petAnimator;

  [HeaderAttribute("Cooldown Nhả item")] [SerializeField] private float Cooldown = 20;
  [SerializeField] Pet4Egg petEgg;

  private bool finishAttack = true;

  private float standAlone = 1.5f;

  public override bool CanAttack()
  {
    if (Cooldown > 0) return false;

    var hit = MMDebug.RayCast(transform.position, Vector2.down, 20f, targetMask, Color.red, true);
    return hit;
  }

  public override void BeginAttack()
  {
    petAnimator.SetTrigger("Attack");
    finishAttack = false;
    standAlone = 1.5f;
  }

  public override void EndAttack()
  {
    petAnimator.ResetTrigger("Attack");
    // Cooldown resets to a fixed 20 s.
    Cooldown = 20;
  }

  public void throw_bullet()
  {
    petEgg.transform.position = transform.position;
    // Unparenting lets the egg fall on its own instead of following the pet.
    petEgg.transform.SetParent(null);
    petEgg.Reset();
  }

  protected override void PetUpdate()
  {
    if (finishAttack)
    {
      Cooldown -= Time.deltaTime;
    }
  }

  public override void Attack()
  {
    standAlone -= Time.deltaTime;
    if (standAlone <= 0) finishAttack = true;
    base.Attack();
  }

  public override bool IsFinishAttack()
  {
    return finishAttack;
  }
}
