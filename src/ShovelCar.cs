/*
 * A wall-crawling enemy that halts every FireRate seconds to fire a burst of pooled bullets. If
 * disabled after being enabled for at least a second, it drops a walking security enemy. An attack
 * sets moveController.IsDie, which UpdateAnimator treats as standing still. SpawnBullet ends the
 * attack after numberBulletEachShoot bullets.
 */
using System.Collections;
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using PathologicalGames;
using UnityEngine;

[RequireComponent(typeof(EnemyMoveOnWall))]
public class ShovelCar : MonoBehaviour
{
    public EnemyMoveOnWall moveController;

    [Header("Config Fire")]
    public float FireRate;
    public GameObject gunObj;
    public GameObject bulletPrefab;
    public int numberBulletEachShoot;
    public Transform bulletSpawnPos;
    public GameObject gunBurst;
    public Vector3[] gunPos;
    public AudioClip shootSound;
    [Header("Security")]
    public GameObject securityPrefab;

    Animator animator;
    float timeOutFire;
    float currentSpeed;
    bool isAttack;
    int numberBulletShooted;
    bool isInit;
    void Awake()
    {
        animator = GetComponent<Animator>();
    }
    void OnEnable()
    {
        timeOutFire = FireRate;
        isInit = false;
        // OnDisable spawns the enemy only after this has run, so a car disabled within a second of
        // enabling leaves nothing. Clearing isInit there limits each disable to one spawn.
        StartCoroutine(IEInit());
    }
    IEnumerator IEInit()
    {
        yield return new WaitForSeconds(1f);
        isInit = true;
    }
    void Update()
    {
        if (!isAttack)
        {
            if (timeOutFire > 0)
            {
                timeOutFire -= Time.deltaTime;
            }
            else
            {
                isAttack = true;
                moveController.IsDie = true;
            }
        }

        UpdateAnimator();
    }
    public void StartAttack()
    {
        if (shootSound != null)
        {
            PersistentSingleton<SoundManager>.Instance.PlayOneShot(shootSound, 1f);
        }
        if(gunBurst.activeInHierarchy == false)
        {
            gunBurst.SetActive(true);
        }
    }
    public void EndAttack()
    {
        // If EndAttack follows each SpawnBullet, shots 1 and 2 move the gun to gunPos[1] and
        // gunPos[2]. Shot 3 resets the count, returning the gun to gunPos[0] and clearing IsDie.
        if (numberBulletShooted == 3)
        {
            numberBulletShooted = 0;
            moveController.IsDie = false;
        }
        gunObj.transform.localPosition = gunPos[numberBulletShooted];
    }
    public void SpawnBullet()
    {
        numberBulletShooted++;
        var bullet = PoolManager.Pools["Objects"].Spawn(bulletPrefab, bulletSpawnPos.position + new Vector3(0, 0, 0.1f), Quaternion.identity);
        bullet.transform.localEulerAngles = Vector3.zero;
        bullet.gameObject.SetActive(true);
        bullet.GetComponent<BulletBehavior>().canFly = true;
        if (numberBulletShooted == numberBulletEachShoot)
        {
            isAttack = false;
            timeOutFire = FireRate;
        }
    }
    void UpdateAnimator()
    {
        // Animator Speed is the negated wall speed, forced to 0 while attacking or while IsDie is
        // set.
        currentSpeed = moveController.CurrentSpeed.x;
        if (moveController.IsDie || isAttack)
        {
            currentSpeed = 0;
        }
        MMAnimator.UpdateAnimatorFloat(animator, "Speed", -currentSpeed);
        MMAnimator.UpdateAnimatorBool(animator, "Attack", isAttack);
    }
    void OnDisable()
    {
        if (isInit)
        {
            isInit = false;
            SpawnEnemy();
        }
    }
    void SpawnEnemy()
    {
        var enemy = PathologicalGames.PoolManager.Pools["Objects"].Spawn(securityPrefab, transform.position + new Vector3(0, 1.2f, 0), Quaternion.identity);
        enemy.GetComponent<AISimpleWalk>().SetDirection(false);
    }
}
