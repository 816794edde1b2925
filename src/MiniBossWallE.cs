/*
 * Drives a mini boss that patrols a horizontal strip, drops a rocket barrage, fires gun volleys
 * and flashes red when hit. Start builds a four-state FSM whose actions call back into this class.
 * Each action takes its next event from GetTask, which walks the fixed sequene array, so the boss
 * repeats one scripted loop. taskIndex is shared: GetTask advances it and IsCompleteMove reads it
 * to find the current leg's target. The actions poll IsShootRocketComplete and ShootComplete to
 * know when an attack has finished.
 */
using System.Collections;
using System.Collections.Generic;
using Common.FSM;
using DG.Tweening;
using PathologicalGames;
using Spine.Unity;
using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

public class MiniBossWallE : BaseMonster
{
	[Header("WallE Config")]
    public Animator _animator;
    
    protected CorgiController _controller;

    public SkeletonRenderer skeletonRenderer;
    
    private float initPositionX;
    protected Vector2 _direction;
    private float moveSpeed;

    [SerializeField] [Header("Rocket")] private Transform rocketShootPosition;

    [SerializeField]
    private Transform rocket;

    [SerializeField] [Header("Shoot")] private Transform gun1Position;

    [SerializeField]
    private Transform gun2Position;


    public GameObject rocketPrefab;
    public GameObject bulletPrefab;

    private bool isShootRocketComplete;
    private string poolName;

    private FSM fsm;
    private FSMState Attack1State;
    private FSMState Attack2State;
    private FSMState IdleState;
    private FSMState MoveState;
    private WallEAttack1Action Attack1Action;
    private WallEAttack2Action Attack2Action;
    private WallEIdleAction idleAction;
    private WallEMoveAction MoveAction;

    /// <summary>
    /// Cleared when the rocket launches and set once the barrage has spawned; WallEAttack1Action
    /// polls it.
    /// </summary>
    public bool IsShootRocketComplete { get; private set; }
    /// <summary>
    /// Cleared when ShootMulti starts and set after its last volley; WallEAttack2Action polls it.
    /// </summary>
    public bool ShootComplete { get; private set; }

    #region Khởi tạo

    private void Awake()
    {
        _controller = GetComponent<CorgiController>();
    }

    private void Start()
    {
        // The patrol points lie left of the spawn point: with spawn x = 20 and MoveRange 10,
        // targetPos becomes {18, 13, 8} (start, midpoint, far end).
        initPositionX = transform.position.x - 2;
        targetPos[0] = initPositionX;
        targetPos[1] = initPositionX - Mathf.RoundToInt(MoveRange / 2);
        targetPos[2] = initPositionX - MoveRange;
        
        _direction = GoesRightInitially ? Vector2.right : -Vector2.right;
        moveSpeed = Speed;
        poolName = rocketPrefab.GetComponent<BaseEnemyBullets>().poolName;
        //Init FSM 
        fsm = new FSM("MiniBoss WallE");
        //Add state

        Attack1State = fsm.AddState("Attack1");
        Attack2State = fsm.AddState("Attack2");
        IdleState = fsm.AddState("Idle");
        MoveState = fsm.AddState("Move");

        //Init action
        Attack1Action = new WallEAttack1Action(Attack1State);
        Attack2Action = new WallEAttack2Action(Attack2State);
        idleAction = new WallEIdleAction(IdleState);
        MoveAction = new WallEMoveAction(MoveState);


        Attack1State.AddAction(Attack1Action);
        Attack2State.AddAction(Attack2Action);
        IdleState.AddAction(idleAction);
        MoveState.AddAction(MoveAction);

        //Transition
        Attack1State.AddTransition("Attack2", Attack2State);
        Attack1State.AddTransition("Move", MoveState);
        Attack2State.AddTransition("Move", MoveState);
        IdleState.AddTransition("Move", MoveState);
        MoveState.AddTransition("Idle", IdleState);
        MoveState.AddTransition("Attack1", Attack1State);

        Attack1Action.Init(this, "Attack2");
        Attack2Action.Init(this, "Idle");
        idleAction.Init(this, new string[] {"Move", "Move", "Attack1", "Attack2"});
        MoveAction.Init(this,
            new string[]
            {
                "Idle", "Idle", "Move", "Attack1",
                "Attack2"
            });

        fsm.Start("Move");
    }

    #endregion

    /// <summary>
    /// One entry is read per GetTask call, and indextargets runs parallel, giving each Move entry
    /// the targetPos index that ends the leg. Trace: 0 Move to [1], 1 Attack1, 2 Attack2, 3 Move to
    /// [2] and turn, 4 Move to [1], 5 Attack1, 6 Move to [0] and turn, 7 Idle, then wrap.
    /// </summary>
    private string[] sequene = new string[] {"Move", "Attack1", "Attack2", "Move", "Move", "Attack1", "Move", "Idle"};
    private float[] targetPos = new float[3];
    private int[] indextargets = new int[]{1,-1,-1, 2,1,-1,0,-1};

    //Các hằng số của nhân vật
    public float MoveRange = 10f;

    [Header("Move Speed")] public float Speed = 1f;
    public bool GoesRightInitially = true;

    [SerializeField] private float rocketHeight = 12f;
    [SerializeField] private float shooTime = 2f;

    /// <summary>
    /// While the game reports stop, everything freezes, including the StopTime countdown and the
    /// animator update.
    /// </summary>
    protected override void Update()
    {
        if (GameManager.Instance.IsStop)
        {
            return;
        }

        // Move treats any positive StopTime as a pause, and IsMoving turns true once it has
        // counted down to zero or below.
        if (StopTime > 0)
        {
            StopTime -= Time.deltaTime;
        }

        if (!IsDie)
        {
            fsm.Update();
        }

        UpdateAnimator();
    }

    protected virtual void UpdateAnimator()
    {
        if (_animator != null)
        {
            MMAnimator.UpdateAnimatorFloat(_animator, "Speed", Mathf.Abs(_controller.Speed.x));
        }
    }

    //Tắt di chuyển
    public void StopMove()
    {
        _controller.StopMoveHorizontal();
    }

    //Di chuyển
    public void Move()
    {
        // WallEMoveAction calls this every frame, so the pause only lasts while StopTime stays
        // positive.
        if (StopTime > 0)
        {
            moveSpeed = 0;
        }
        else
        {
            moveSpeed = Speed;
        }

        _controller.SetHorizontalForce(_direction.x * moveSpeed);
    }
    //Di chuyển tôi điểm đã chỉ định
    public bool IsCompleteMove()
    {
        // Each check pairs a facing with one Move leg's taskIndex. Legs 3 and 6 end at the patrol
        // ends and turn the boss around, while legs 0 and 4 stop at the midpoint. With targets
        // {18, 13, 8}, leg 3 finishes once x <= 8. Every other combination returns false.
        if (_direction.x == -1 && taskIndex == 3)
        {
            if (transform.position.x <= targetPos[indextargets[taskIndex]])
            {
                ChangeDirection();
                return true;
            }
        }
		if (_direction.x == -1 && taskIndex == 0)
        {
            if (transform.position.x <= targetPos[indextargets[taskIndex]])
            {
                return true;
            }
        }

        if (_direction.x == 1 && taskIndex == 4)
        {
            if (transform.position.x >= targetPos[indextargets[taskIndex]])
            {
                return true;
            }
        }

        if (_direction.x == 1 && taskIndex == 6)
        {
            if (transform.position.x >= targetPos[indextargets[taskIndex]])
            {
                ChangeDirection();
                return true;
            }
        }

        return false;
    }

    //Đảo ngược hướng bay.
    public virtual void ChangeDirection()
    {
        // Mirroring localScale.x turns the sprite and gun mounts as well, and Shoot reads the
        // scale's sign to aim.
        _direction = -_direction;
        transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
    }

    //Lật mặc về phía người chơi
    public void FaceToPlayer()
    {
        // A player to the left (or level) gives sign +1, so _direction.x becomes -1 and scale.x
        // becomes 1. A player to the right gives the opposite. The x scale is set to exactly ±1.
        var dir = Mathf.Sign(transform.position.x - GameManager.Instance.Player.PlayerTransform.localPosition.x);
        _direction.x = -dir;
        transform.localScale = new Vector3(dir, transform.localScale.y, transform.localScale.z);
    }

    private int taskIndex = 0;

    //xử lý khi quái bị trúng đạn
    public override void TakeDamage()
    {
        base.TakeDamage();
        Color flickerColor = new Color32(255, 20, 20, 255);
        StartCoroutine(Flicker(Color.white, flickerColor, .02f));
    }

    protected virtual IEnumerator Flicker(Color initialColor, Color flickerColor, float flickerSpeed)
    {
        if (skeletonRenderer != null)
        {
            // Ten white/red cycles of 0.02 s per half give about 0.4 s of flicker, then the
            // initial colour is restored.
            for (int i = 0; i < 10; i++)
            {
                skeletonRenderer.skeleton.SetColor(initialColor);
                yield return new WaitForSeconds(flickerSpeed);
                skeletonRenderer.skeleton.SetColor(flickerColor);
                yield return new WaitForSeconds(flickerSpeed);
            }

            skeletonRenderer.skeleton.SetColor(initialColor);
        }
    }

    //Phóng hỏa tiễn
    public void ShootRocket()
    {
        // The rocket is a reused child object. It is reactivated at its launch point and tweened
        // to local height rocketHeight over 1 s after a 0.5 s delay. The completion callback
        // spawns the barrage and hides it again.
        rocket.gameObject.SetActive(true);
        rocket.position = rocketShootPosition.position;
        IsShootRocketComplete = false;
        rocket.DOLocalMoveY(rocketHeight, 1f).SetDelay(0.5f).OnComplete(() =>
        {
            var cameraTransform = Camera.main.transform;
            //Init rocket
            for (int i = 0; i < 6; i++)
            {
                // Six rockets are spread across the camera view at x offsets -7.5, -4.5 … +7.5, at
                // heights rocketHeight + 0 … 2.5 (12 to 14.5 with defaults). Each is detached from
                // any parent and initialised moving down.
                var t = PoolManager.Pools[poolName].Spawn(rocketPrefab);
                listBulletPool.Add(t);
                t.SetParent(null);
                t.transform.position = new Vector3(cameraTransform.position.x + (-7.5f + 3 * i),
                    rocketHeight + i * .5f, 0);
                t.GetComponent<BaseEnemyBullets>().Initialize(this.gameObject, Vector2.down, Vector2.down * 5);
            }

            rocket.gameObject.SetActive(false);
            IsShootRocketComplete = true;
        });
        _animator.SetTrigger("Attack1");
    }

    //Nhả đạn
    public void ShootBullet()
    {
        _animator.SetTrigger("Attack2");
        StartCoroutine(ShootMulti());
    }

    void Shoot()
    {
        var t1 = PoolManager.Pools[poolName].Spawn(bulletPrefab);
        listBulletPool.Add(t1);
        // Both bullets take their travel direction from gun1's parent rotation, but each sprite
        // uses its own gun's parent angle. With positive scale the direction is kept and the
        // sprite turned 90° plus the angle. When mirrored, the direction is negated and 270° is
        // used.
        Vector2 shootDirection = Quaternion.Euler(0, 0, gun1Position.parent.eulerAngles.z) * Vector2.right;
        var position = gun1Position.position;
        position.z = -1;
        t1.transform.position = position;
        if (transform.localScale.x > 0)
        {
            t1.GetComponent<BaseEnemyBullets>().Initialize(this.gameObject, shootDirection,
                Vector2.left * BulletSpeed);
            t1.eulerAngles = new Vector3(0f, 0f, 90f + gun1Position.parent.eulerAngles.z);
        }
        else
        {
            t1.GetComponent<BaseEnemyBullets>().Initialize(this.gameObject, -shootDirection,
                Vector2.left * BulletSpeed);
            t1.eulerAngles = new Vector3(0f, 0f, 270f + gun1Position.parent.eulerAngles.z);
        }

        var t2 = PoolManager.Pools[poolName].Spawn(bulletPrefab);
        listBulletPool.Add(t2);
        var gun2Position1 = gun2Position.position;
        gun2Position1.z = -1;
        t2.transform.position = gun2Position1;
        if (transform.localScale.x > 0)
        {
            t2.GetComponent<BaseEnemyBullets>().Initialize(this.gameObject, shootDirection,
                Vector2.left * BulletSpeed);
            t2.eulerAngles = new Vector3(0f, 0f, 90f + gun2Position.parent.eulerAngles.z);
        }
        else
        {
            t2.GetComponent<BaseEnemyBullets>().Initialize(this.gameObject, -shootDirection,
                Vector2.left * BulletSpeed);
            t2.eulerAngles = new Vector3(0f, 0f, 270f + gun2Position.parent.eulerAngles.z);
        }
    }

    IEnumerator ShootMulti()
    {
        // After a 1.2 s wind-up come 8 volleys of two bullets, one every shootCooldown. With
        // defaults that is 16 bullets, and ShootComplete is set after about 1.2 + 8 × 0.2 = 2.8 s.
        ShootComplete = false;
        yield return new WaitForSeconds(1.2f);
        for (int i = 0; i < 8; i++)
        {
            Shoot();
            yield return new WaitForSeconds(shootCooldown);
        }

        ShootComplete = true;
    }

    public float BulletSpeed = 5f;
    private float shootCooldown = .2f;

    public override void Reset()
    {
    }
    
    /// <summary>
    /// Every rocket and bullet spawned is appended here and none is removed, so Die can hide all of
    /// them.
    /// </summary>
    private List<Transform> listBulletPool = new List<Transform>();

    private float moveStep = 0;

    public bool IsMoving()
    {
        // True once StopTime has run out; WallEIdleAction waits on it.
        return StopTime <= 0;
    }
    //lấy giá trị taskIndex
    public string GetTask()
    {
        // Advances before reading, so the first call returns sequene[1] ("Attack1"), and past the
        // last entry it wraps to 0.
        taskIndex++;
        if (taskIndex >= sequene.Length)
        {
            taskIndex = 0;
        }

        return sequene[taskIndex];
    }

    public override void Die()
    {
        base.Die();
		
		// After the base death handling, hides every projectile this boss spawned that still
		// exists.
		foreach (Transform t in listBulletPool)
        {
            if( t != null && t.gameObject != null )
                t.gameObject.SetActive( false );
        }
    }
}
