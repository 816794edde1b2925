/*
 * A coin magnet pet built on the base state machine. PetUpdate counts Cooldown down while no
 * magnet run is active; once it reaches zero, canAttack is set and an active coin that is not yet
 * following lies within rangeEffect, CanAttack lets the machine enter Attack. BeginAttack enables
 * the magnet collider and sends every such coin to magnetTarget, Attack counts Duration down from
 * 6 seconds before disabling the magnet and resetting Cooldown, and EndAttack stops the animation
 * and hides the glow.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using DG.Tweening;

public class CoinPet : BasePet, ICoinCollector
{

    [SerializeField]
    private BoxCollider2D magnet;

    [SerializeField]
    private Animator petAnimator;

    [SerializeField]
    private SpriteRenderer glowMagnet;

    [SerializeField]
    private GameObject magnetTarget;

    public float rangeEffect = 5;
    public float Cooldown = 6;
    public float Duration = 6;
    private bool finishAttack = true;

    private void Awake()
    {
        // Fades the glow's alpha toward 0.7 over 0.7 seconds, looping forever.
        glowMagnet.DOFade(.7f, .7f).SetLoops(-1).SetEase(Ease.InQuart);
    }

    /// <summary>
    /// Adds the coin's value as gold and hides the collected coin.
    /// </summary>
    public void GiveCoin(int value, GameObject coin)
    {
        GameManager.Instance.AddGolds(value);
        GUIManager.Instance.CollectCoin(coin);
    }

    public override bool CanAttack()
    {
        // The && order means the scene-wide coin scan only runs once the cooldown is done and
        // canAttack is set.
        return Cooldown <= 0 && canAttack && CanTriggerMagnet();
    }

    public override bool IsFinishAttack()
    {
        return finishAttack;
    }

    public override void BeginAttack()
    {
        Duration = 6f;
        finishAttack = false;
        magnet.gameObject.SetActive(true);
        // Collider width follows rangeEffect; height stays at 5.
        magnet.size = new Vector2(rangeEffect, 5);
        TriggerMagnet();
        petAnimator.SetBool("Attack", true);
    }

    public override void Attack()
    {
        Duration -= Time.deltaTime;
        if (Duration <= 0)
        {
            finishAttack = true;
            magnet.gameObject.SetActive(false);
            // Example: Duration runs 6 seconds down to 0, then PetUpdate counts Cooldown down from
            // 6 only while finishAttack is true, so at least 6 more seconds pass before the next
            // run.
            Cooldown = 6;
        }
    }

    public override void EndAttack()
    {
        base.EndAttack();
        petAnimator.SetBool("Attack", false);
        end_glow();
    }

    public void glow()
    {
        glowMagnet.gameObject.SetActive(true);
    }

    public void end_glow()
    {
        glowMagnet.gameObject.SetActive(false);
    }

    protected override void PetUpdate()
    {
        if (finishAttack)
        {
            Cooldown -= Time.deltaTime;
        }
    }


    /// <summary>
    /// Scans every Coin in the scene and returns true at the first active one that is not already
    /// following and lies nearer than rangeEffect.
    /// </summary>
    private bool CanTriggerMagnet()
    {
        Coin[] allCoins = FindObjectsOfType<Coin>();
        for (int i = 0; i < allCoins.Length; i++)
        {
            if (allCoins[i].isActiveAndEnabled && !allCoins[i].isFollowPlayer)
            {
                var distance = (this.transform.position - allCoins[i].transform.position).magnitude;
                if (Mathf.Abs(distance) < rangeEffect)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Uses the same filter as CanTriggerMagnet but sends every match to magnetTarget instead of
    /// stopping at the first.
    /// </summary>
    private void TriggerMagnet()
    {
        Coin[] allCoins = FindObjectsOfType<Coin>();
        for (int i = 0; i < allCoins.Length; i++)
        {
            if (allCoins[i].isActiveAndEnabled && !allCoins[i].isFollowPlayer)
            {
                var distance = (this.transform.position - allCoins[i].transform.position).magnitude;
                if (Mathf.Abs(distance) < rangeEffect)
                {
                    allCoins[i].FollowPlayer(magnetTarget);
                }
            }
        }
    }
}
