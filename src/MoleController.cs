/*
 * An enemy that, every fireRate seconds, sets either the Attack1 or the Attack2 animator flag.
 * Nothing in the class calls Attack1, Attack2, StartAttack or EndAttack. Attack1 and Attack2 clear
 * their flags, and Attack2 also releases a ring of pooled bullets. StartAttack hides the shield
 * and EndAttack shows it.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using PathologicalGames;
using UnityEngine;

public class MoleController : MonoBehaviour
{
    public float fireRate;
    public int numberBulletCircle;
    public GameObject bulletPrefab;

    public float raycastLength;
    float timeOut;

    Animator animator;
    public LayerMask layerPlayer;
    public GameObject shield;
    public Collider2D noseCollider;
    void Awake()
    {
        animator = GetComponent<Animator>();
    }
    void Start()
    {

    }
    void OnEnable()
    {
        
    }
    void Update()
    {
        if (timeOut > 0)
        {
            timeOut -= Time.deltaTime;
        }
        else
        {
            var direction = transform.localScale.x > 0 ? -1 : 1;
            // The ray goes toward the facing side (positive scale faces left) from 0.2 above the
            // pivot and is drawn red. Integer Random.Range(0, 2) returns 0 or 1, giving each
            // attack even odds.
            RaycastHit2D hit = MMDebug.RayCast(transform.position + new Vector3(0f, 0.2f, 0f), Vector2.right * direction, raycastLength, layerPlayer, Color.red, true);
            if (Random.Range(0, 2) > 0)
            {
                MMAnimator.UpdateAnimatorBool(animator, "Attack1", true);
            }
            else
            {
                MMAnimator.UpdateAnimatorBool(animator, "Attack2", true);
            }
            timeOut = fireRate;
        }
    }
    public void Attack1()
    {
        MMAnimator.UpdateAnimatorBool(animator, "Attack1", false);
    }
    public void Attack2()
    {
        // Bullets are spaced evenly: 8 bullets sit at 0°, 45° … 315°. Each is parented to the mole
        // only to take local position (0, 0.5, 0.1), then detached.
        for (int i = 0; i < numberBulletCircle; i++)
        {
            var bullet = PoolManager.Pools["Objects"].Spawn(bulletPrefab.transform);
            bullet.transform.parent = this.transform;
            bullet.transform.localPosition = new Vector3(0f, 0.5f, 0.1f);
            bullet.transform.localEulerAngles = new Vector3(0, 0, i * (360f / numberBulletCircle));
            bullet.transform.parent = null;
            bullet.GetComponent<BulletBehavior>().canFly = true;
            MMAnimator.UpdateAnimatorBool(animator, "Attack2", false);
        }
    }
    void StartAttack()
    {
        shield.SetActive(false);
    }
    public void EndAttack()
    {
        shield.SetActive(true);
    }
}
