/*
 * An enemy that loops through idle waits, two-gun firing bursts and a roll to the opposite wall,
 * tracking the player vertically while not rolling. The state walks currentBehavior, advanced from
 * three places: HandleIdle when its timer ends, SpawnBullet2 after the last pair, and
 * HandleMoveForward on hitting a wall. isFire, isRoll and isStartRoll are pushed to the animator
 * every frame. SpawnBullet1, SpawnBullet2 and Transform are public entry points, and the class
 * itself calls only Transform. While a transform is being handled, idle, rolling and tracking are
 * all suspended.
 */
using System.Collections;
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using PathologicalGames;
using UnityEngine;

public class PangolinController : MonoBehaviour
{
    [Header("Firing Config")]
    public float fireRate;
    public int numberShoot;
    public GameObject bulletPrefab;
    public Transform bulletSpawnPos1;
    public Transform bulletSpawnPos2;
    public GameObject gun1Effect;
    public GameObject gun2Effect;
    public Transform objectFindPlayerPos;
    int indexBullet;

    [Header("Rolling Config")]
    public float speedRotate;
    public float speedRoll;
    public GameObject objectToRotate;
    public Transform rotatePos;
    public GameObject effectRolling;
    public float timeTransform;
    public float raycastLength;

    [Header("Idle State")]

    public float timeIdle;
    [Header("Audio")]
    public AudioClip soundRoll;
    [Header("Audio")]
    public AudioClip soundAttack;
    Animator animator;

    bool isFire;
    public bool isStartRoll;
    bool isRoll;
    public PangolinState currentState;

    /// <summary>
    /// In this list Attack is always followed by Idle and StartRoll by a wrap to Idle, so each
    /// burst or roll ends in a wait.
    /// </summary>
    PangolinState[] listBehavior1 = new PangolinState[]
    {
        PangolinState.Idle,
        PangolinState.Attack,
        PangolinState.Idle,
        PangolinState.Attack,
        PangolinState.Idle,
        PangolinState.StartRoll
    };

    PangolinState[] listBehavior2 = new PangolinState[]
    {
        PangolinState.Idle,
        PangolinState.Attack,
        PangolinState.Idle,
       
        PangolinState.StartRoll
    };

    PangolinState[] currentBehavior;
    public int indexBehavior;

    CharacterBehavior player;

    float timeOutFire;
    float timeOutTransform;
    float timeOut;
    MaterialPropertyBlock block;
    int direction = -1;
    bool isTransform;
    public bool isHandleTransform;
    public bool isMoveForward;
    public LayerMask wallLayer;

    Vector3 originAngle;
    void Awake()
    {
        animator = GetComponent<Animator>();
        timeOutFire = fireRate;
        block = new MaterialPropertyBlock();
        block.Clear();
        if (GetComponent<MeshRenderer>() != null)
        {
            block.SetVector("_Addictive_Color", new Color(0, 0, 0, 0));
            GetComponent<MeshRenderer>().SetPropertyBlock(block);
        }

        currentBehavior = listBehavior1;
        timeOut = timeIdle;
        // RotateAround spins objectToRotate during a roll, so this angle is restored when the roll
        // ends.
        originAngle = objectToRotate.transform.localEulerAngles;
    }
    void Start()
    {
    }

    void Update()
    {
        if (player == null)
        {
            player = FindObjectOfType<CharacterBehavior>();
        }
        if (isHandleTransform)
        {
            HandleTransform();
        }
        else
        {
            if (currentState == PangolinState.Idle)
            {
                HandleIdle();
            }
            if (isMoveForward)
            {
                HandleMoveForward();
            }
            else
            {
                if (player != null)
                {
                    // An easing chase that moves by the vertical gap times deltaTime. A 2-unit gap
                    // moves it 2 units/s at first, slowing as the gap closes.
                    transform.position += new Vector3(0, 1, 0) * (player.transform.position.y - objectFindPlayerPos.position.y) * Time.deltaTime;
                }
            }
        }

        UpdateAnimator();
    }
    void HandleIdle()
    {
        if (timeOut > 0)
        {
            timeOut -= Time.deltaTime;
        }
        else
        {

            // Entering Attack reloads timeOut for the next Idle. Entering StartRoll sets both roll
            // flags, which drive the animator until a transform starts.
            indexBehavior = (indexBehavior + 1) % currentBehavior.Length;
            currentState = currentBehavior[indexBehavior];
            if (currentState == PangolinState.Attack)
            {
                isFire = true;
                indexBullet = 0;
                timeOut = timeIdle;
            }
            else if (currentState == PangolinState.StartRoll)
            {
                isStartRoll = true;
                isRoll = true;
            }
        }
    }

    void UpdateAnimator()
    {
        MMAnimator.UpdateAnimatorBool(animator, "Firing", isFire);
        MMAnimator.UpdateAnimatorBool(animator, "Rolling", isRoll);
        MMAnimator.UpdateAnimatorBool(animator, "StartRoll", isStartRoll);
    }
    public void StartRolling()
    {
    }
    void HandleFiring()
    {
        
    }
    void HandleMoveForward()
    {
        transform.position += new Vector3(direction * speedRoll * Time.deltaTime, 0f, 0f);
        objectToRotate.transform.RotateAround(rotatePos.position, new Vector3(0, 0, 1f), speedRotate * Time.deltaTime);
        effectRolling.transform.eulerAngles = new Vector3(0, 0, 0);
        // On hitting a wall, isRoll is cleared before Transform, so the transform's first phase
        // ends without restarting the roll.
        RaycastHit2D hit = MMDebug.RayCast(transform.position, new Vector2(direction, 0f), raycastLength, wallLayer, Color.yellow, true);
        if (hit)
        {
            isMoveForward = false;
            isRoll = false;
            isStartRoll = false;
            Transform();
            objectToRotate.transform.localEulerAngles = originAngle;
            StartCoroutine(IEReturnNormalForm());
            direction = -direction;
            // Scale x is -direction, so rolling left (-1) shows scale 1; SpawnBullet relies on
            // this to aim.
            transform.localScale = new Vector3(-direction, 1f, 1f);
            indexBehavior = (indexBehavior + 1) % currentBehavior.Length;
            currentState = currentBehavior[indexBehavior];
            effectRolling.SetActive(false);
            this.GetComponent<Collider2D>().enabled = true;
        }
    }
    IEnumerator IEReturnNormalForm()
    {
        yield return new WaitForSeconds(timeTransform - 0.05f);
        isRoll = false;
    }
    public void SpawnBullet1()
    {
        Debug.Log("Spawn Bullet");
        gun1Effect.SetActive(true);
        SpawnBullet(bulletSpawnPos1);
    }
    public void SpawnBullet2()
    {
        Debug.Log("Spawn Bullet");
        gun2Effect.SetActive(true);
        SpawnBullet(bulletSpawnPos2);
        // indexBullet rises only here, so numberShoot counts gun1/gun2 pairs. After the last pair,
        // firing stops and the behaviour advances, to Idle in listBehavior1.
        indexBullet++;
        if (indexBullet == numberShoot)
        {
            isFire = false;
            indexBullet = 0;
            timeOutFire = fireRate;
            indexBehavior = (indexBehavior + 1) % currentBehavior.Length;
            currentState = currentBehavior[indexBehavior];
            Debug.Log("Completed 1 Turn Fire");
        }
    }
    void SpawnBullet(Transform pos)
    {
        var bullet = PoolManager.Pools["Objects"].Spawn(bulletPrefab.transform);
        // Set on the spawned bullet, so a reused one also flies the way the pangolin now faces.
        bullet.GetComponent<BulletBehavior>().speedDefault = -7 * transform.localScale.x;
        if (soundAttack != null)
        {
            PersistentSingleton<SoundManager>.Instance.PlayOneShot(soundAttack, 1f);
        }
        // Parented to the spawn point only to take local offset (0, 0, -0.1), scale 1.3 and zero
        // rotation there, then detached so it flies on its own.
        bullet.transform.parent = pos;
        bullet.transform.localScale = new Vector3(1.3f, 1.3f, 1f);
        bullet.transform.localPosition = new Vector3(0f, 0f, -0.1f);
        bullet.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        bullet.transform.parent = null;
        bullet.gameObject.SetActive(true);
        bullet.GetComponent<BulletBehavior>().canFly = true;
    }
    void HandleTransform()
    {
        if (timeOutTransform > 0)
        {
            timeOutTransform -= Time.deltaTime;
            if (isTransform)
            {
                // Two timed phases of timeTransform each, while timeOutTransform counts down. In
                // phase one, Lerp(1, 0, t/T) raises the additive colour from 0 to 1. In phase two,
                // Lerp(0, 1, t/T) lowers it back. With T = 0.5, both phases give a = 0.5 at their
                // midpoint.
                a = Mathf.Lerp(0f, 1f, timeOutTransform / timeTransform);
            }
            else
            {
                a = Mathf.Lerp(1f, 0f, timeOutTransform / timeTransform);
            }
            block.Clear();
            if (this.GetComponent<MeshRenderer>() != null)
            {
                block.SetVector("_Addictive_Color", new Color(a, a, a, 0));
                this.GetComponent<MeshRenderer>().SetPropertyBlock(block);
            }
        }
        else
        {
            if (isTransform)
            {
                isHandleTransform = false;
            }
            else
            {
                // Phase one's end clears isStartRoll and, if a roll is pending, starts moving
                // forward with the collider off. Phase two's end finishes the handling.
                isTransform = true;
                timeOutTransform = timeTransform;
                isStartRoll = false;
                if (isRoll)
                {
                    isMoveForward = true;
                    this.GetComponent<Collider2D>().enabled = false;
                    effectRolling.SetActive(true);
                }
            }
        }
    }
    public void Transform()
    {
        block.Clear();
        if (this.GetComponent<MeshRenderer>() != null)
        {
            block.SetVector("_Addictive_Color", new Color(0, 0, 0, 0));
            this.GetComponent<MeshRenderer>().SetPropertyBlock(block);
        }
        // Resets the colour and starts phase one of HandleTransform from a full timer.
        timeOutTransform = timeTransform;
        isTransform = false;
        isHandleTransform = true;
        
        
    }
    float a;
    public void Attack()
    {
        isFire = true;
        indexBullet = 0;
    }
}
