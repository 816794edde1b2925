/*
 * A falling egg that opens into a weapon pickup. Until it lands, it moves down at a speed that
 * starts at 9.8 and grows each second, stopping when a short downward raycast hits targetMask. It
 * then plays a one-time tween that drops and swings the lid away, fades both halves, spawns a
 * random pooled reward and deactivates itself. Reset restores the pose, colors and flags,
 * re-activates the egg, and runs on every enable.
 */
using System.Collections.Generic;
using DG.Tweening;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;

public class Pet4Egg : MonoBehaviour
{
    [SerializeField] Transform topEgg;
    [SerializeField] Transform downEgg;
    [SerializeField] protected LayerMask targetMask;
    [SerializeField] GameObject particleEgg;
    [SerializeField] float Gravity;
    RaycastHit2D hit;
    bool triggerLand;
    bool openEgg;

    List<GameObject> listReward;
    [SerializeField] GameObject[] awardPrefab;
    /// <summary>
    /// lastSpawn is the previous reward, kept so it can be despawned before a new one appears.
    /// </summary>
    Transform lastSpawn;
    private void OnEnable()
    {
        Reset();
    }
    void Update()
    {
        if (!triggerLand)
        {
            // Gravity works here as a speed that grows by 1 per second, so after 2 s the egg falls
            // at 11.8 units/s.
            transform.position += Vector3.down * Gravity * Time.deltaTime;
            Gravity += Time.deltaTime;
            // The ground check runs after the move and looks 0.3 units below the egg.
            RaycastHit2D hit = MMDebug.RayCast(transform.position, Vector2.down, 0.3f, targetMask, Color.red, true);
            if (hit)
            {
                triggerLand = true;
            }
        }
        else
        {
            if (!openEgg)
            {
                // openEgg is set in the same frame the tween starts, so the tween is built once
                // per landing.
                Sequence sequence=DOTween.Sequence();
                var openLid = topEgg.DOLocalMoveY(topEgg.localPosition.y - 0.1f, 0.1f).OnComplete(() =>
                {
                    topEgg.DORotate(new Vector3(0, 0, -70), 0.3f);
                    topEgg.DOLocalMove(new Vector3(1, 1.25f, 0), 0.3f).SetEase(Ease.InOutQuad).OnComplete(() =>
                     {
                         // The reward spawns when the lid's 0.5 s fade finishes; the lower half
                         // finishes 0.3 s later and the egg deactivates then.
                         topEgg.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).OnComplete(()=>{SpawnReward();});
                         downEgg.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).SetDelay(0.3f).OnComplete(()=>{
                             
                             gameObject.SetActive(false);
                             
                             
                         });
                     });
                });
                sequence.Append(openLid);
                sequence.Play();
                openEgg = true;
            }
        }
    }

    public void Reset()
    {
        Gravity = 9.8f;
        openEgg = false;
        triggerLand = false;
        topEgg.GetComponent<SpriteRenderer>().color = Color.white;
        // Reset returns the lid to its closed pose because the opening tween moves, rotates and
        // fades it.
        topEgg.transform.localPosition = new Vector3(0, 0.342f, 0);
        topEgg.transform.localEulerAngles = Vector3.zero;
        downEgg.GetComponent<SpriteRenderer>().color = Color.white;
        // SetActive(true) lets throw_bullet reuse an egg that deactivated after opening.
        gameObject.SetActive(true);
    }

    void SpawnReward()
    {

        // Only a previous reward that is still active in the hierarchy is returned to the pool.
        if (lastSpawn != null && lastSpawn.gameObject.activeInHierarchy)
        {
            PathologicalGames.PoolManager.Pools["Objects"].Despawn(lastSpawn.transform);
        }
        
        listReward = new List<GameObject>();
        var storage = FindObjectOfType<PlayerBulletStorage>();
        var currentItemWeapon = storage.currentWeaponIndex;
        for (int i = 0; i < awardPrefab.Length; i++)
        {
            // Rewards for the player's current weapon index are excluded, so every awardPrefab
            // needs an ItemBullet component.
            if (awardPrefab[i].GetComponent<ItemBullet>().indexWeapon != currentItemWeapon)
            {
                listReward.Add(awardPrefab[i]);
            }
        }


        //Random Reward
        int indexReward = Random.Range(0, listReward.Count);
        // Random.Range(0, Count) picks an index from 0 to Count - 1, so two eligible prefabs give
        // 0 or 1.
        var reward = PathologicalGames.PoolManager.Pools["Objects"].Spawn(listReward[indexReward], transform.position, Quaternion.identity);
        // A reward with a collider gets it re-enabled along with its controller, and is launched
        // upward with a vertical force of 10.
        if (reward.GetComponent<Collider2D>() != null)
        {
            reward.GetComponent<Collider2D>().enabled = true;
            reward.GetComponent<ItemCorgiController>().enabled = true;
            reward.GetComponent<ItemCorgiController>().AddVerticalForce(10);
        }
        lastSpawn = reward;
    }
}
