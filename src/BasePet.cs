/*
 * Drives a pet that trails the hero's pet anchor through a three-state machine built in Start:
 * Move follows the anchor, Idle wanders around it, and Attack runs the attack hooks. Each frame
 * Update ticks the machine, whose nested actions call back into this pet, and then runs PetUpdate.
 * Idle and Move switch to Attack when CanAttack is true, and Attack goes back to Move once
 * IsFinishAttack reports true. Move drops to Idle after the pet has rested at the anchor for 2
 * seconds while the hero stands still, and Idle returns to Move as soon as the hero moves.
 * Subclasses override CanAttack, BeginAttack, Attack, IsFinishAttack, EndAttack and PetUpdate to
 * supply the attack itself.
 */
using System.Collections;
using Common.FSM;
using DG.Tweening;
using UnityEngine;

using MoreMountains.CorgiEngine;
using MoreMountains.Tools;


public class BasePet : MonoBehaviour
{
    /// <summary>
    /// Base gate returned by CanAttack; subclasses can combine it with conditions of their own.
    /// </summary>
    public bool canAttack;

    /// <summary>
    /// Radius around the anchor within which ChangeTargetPosition picks idle wander points.
    /// </summary>
    [Tooltip("Move idle in range")]
    public float rangeIdle = 1;
    public float MoveSpeed = 5.5f;
    public float IdleSpeed = 1f;
    public bool followAttack = true;
    [Tooltip("Attack in range")]
    public float rangeAttack = 1;

    [SerializeField]
    protected LayerMask targetMask;



    #region Pet Move
    /// <summary>
    /// Current wander destination, set by ChangeTargetPosition and approached by RandomIdle.
    /// </summary>
    private Vector3 targetPosition;
    #endregion

    #region FSM
    private FSM fsm;
    private FSMState IdleState;
    private FSMState MoveState;
    private FSMState AttackState;

    private IdleAction idleAction;
    private MoveAction moveAction;
    private AttackAction attackAction;
    #endregion
    void Start()
    {
        fsm = new FSM("AITest FSM Two");
        // These names are the event keys passed to AddTransition and SendEvent below, so the
        // strings must match exactly.
        IdleState = fsm.AddState("IdleState");
        MoveState = fsm.AddState("MoveState");
        AttackState = fsm.AddState("AttackState");


        // Each action is bound to its state and then handed this pet, because every action calls
        // back into the pet on each update.
        idleAction = new IdleAction(IdleState);
        idleAction.Init(this);
        moveAction = new MoveAction(MoveState);
        moveAction.Init(this);
        attackAction = new AttackAction(AttackState);
        attackAction.Init(this);

        IdleState.AddAction(idleAction);
        MoveState.AddAction(moveAction);
        AttackState.AddAction(attackAction);

        IdleState.AddTransition("MoveState", MoveState);
        IdleState.AddTransition("AttackState", AttackState);

        MoveState.AddTransition("IdleState", IdleState);
        MoveState.AddTransition("AttackState", AttackState);

        // Attack's only way out is Move, so an attack never ends straight in Idle.
        AttackState.AddTransition("MoveState", MoveState);


        // Starting in Move makes the pet follow the hero from the first frame.
        fsm.Start("MoveState");

        // Places the pet on the anchor once a hero exists.
        StartCoroutine(FindPlayer());

    }

    // Update is called once per frame
    void Update()
    {
        // The state machine runs before PetUpdate, so the subclass hook sees the state the actions
        // left this frame.
        fsm.Update();
        PetUpdate();
    }


    public virtual void StartIdle()
    {
        ChangeTargetPosition();
    }

    public void RandomIdle()
    {
        // Once within 0.01 of the target a new point is chosen, so the pet keeps wandering at
        // IdleSpeed units per second.
        if (Vector2.Distance(transform.position, targetPosition) <= 0.01f)
        {
            ChangeTargetPosition();
        }
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * IdleSpeed);
    }

    /// <summary>
    /// Returns true while more than 0.1 from the anchor, or while there is no hero yet. Speed is 1
    /// within 0.3, MoveSpeed below 3, and MoveSpeed + 3 farther out, so a pet left behind catches up.
    /// </summary>
    public bool FollowCharacter()
    {
        if (GameManager.Instance.Player == null)
        {
            return true;
        }

        var direction =
            GameManager.Instance.Player.PetTransform.position
            - transform.position;

        if (direction.magnitude > 0.1f)
        {

            if (direction.magnitude <= 0.3f)
            {
                transform.Translate(direction.normalized * Time.deltaTime);
            }
            else if (direction.magnitude > 0.3f && direction.magnitude < 3)
            {
                // Example: with MoveSpeed 5.5 a pet 2 units away moves 5.5 units per second, and
                // one 4 units away moves 8.5.
                transform.Translate(direction.normalized * MoveSpeed * Time.deltaTime);
            }
            else
            {
                transform.Translate(direction.normalized * (MoveSpeed + 3) * Time.deltaTime);
            }
            // While moving the pet faces the anchor; once it has arrived it copies the hero's
            // facing.
            Flip(transform.position.x < GameManager.Instance.Player.PetTransform.position.x);
            return true;
        }

        Flip(GameManager.Instance.Player.IsFacingRight);
        return false;
    }

    public virtual bool CanAttack()
    {
        return canAttack;
    }
    /// <summary>
    /// The default hooks do nothing and report the attack finished at once, so a pet that keeps
    /// them returns from Attack to Move on its first attack update.
    /// </summary>
    public virtual bool IsFinishAttack()
    {
        return true;
    }
    public virtual void BeginAttack()
    {
    }
    public virtual void EndAttack()
    {
    }
    public virtual void Attack()
    {

    }


    public void FindTargetInRange()
    {
        // OverlapCircle returns a single collider, so at most one target is marked, and only with
        // a debug arrow.
        var cols = Physics2D.OverlapCircle(transform.position, rangeAttack, targetMask);

        if (cols)
        {
            MMDebug.DebugDrawArrow(cols.transform.position, Vector3.up, Color.red);
        }
    }

    /// <summary>
    /// Polls every 0.5 seconds until a hero exists, then moves the pet onto its anchor once and
    /// ends.
    /// </summary>
    IEnumerator FindPlayer()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            if (GameManager.Instance.Player != null)
            {
                this.transform.position = GameManager.Instance.Player.PetTransform.position;
                break;
            }
        }
        yield return null;
    }

    protected virtual void PetUpdate()
    {

    }

    protected void Flip(bool facingRight)
    {
        Vector3 theScale = transform.localScale;
        // The x scale is set to exactly 1 or -1, which replaces any other x scale the object had.
        theScale.x = facingRight ? 1 : -1;
        transform.localScale = theScale;
    }

    private void ChangeTargetPosition()
    {
        if (GameManager.Instance.Player.PetTransform == null)
        {
            return;
        }
        // Random.insideUnitSphere also offsets z, not only x and y.
        targetPosition = GameManager.Instance.Player.PetTransform.position + Random.insideUnitSphere * rangeIdle;
    }

    void OnDrawGizmos()
    {
        if (GameManager.Instance.Player == null)
        {
            return;
        }
        Gizmos.color = Color.green;
        // Both circles are centred on the hero's anchor, not on the pet.
        Gizmos.DrawWireSphere(GameManager.Instance.Player.PetTransform.position, rangeIdle);
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(GameManager.Instance.Player.PetTransform.position, rangeAttack);
    }

    /// <summary>
    /// Each update wanders first, then checks for an attack before checking whether the hero is
    /// moving, so an attack takes priority over following.
    /// </summary>
    public class IdleAction : FSMAction
    {
        private BasePet pet;

        public IdleAction(FSMState owner) : base(owner)
        {
        }

        public override void OnEnter()
        {
            base.OnEnter();
            pet.StartIdle();
        }

        public void Init(BasePet pet)
        {
            this.pet = pet;
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            pet.RandomIdle();
            if (pet.CanAttack())
            {
                GetOwner().SendEvent("AttackState");
            }
            else if (GameManager.Instance.Player.BehaviorState.Moving)
            {
                GetOwner().SendEvent("MoveState");
            }
        }
    }

    public class MoveAction : FSMAction
    {
        private BasePet pet;
        private bool following;
        /// <summary>
        /// Seconds the pet must stay at the anchor with the hero still before it drops to Idle.
        /// </summary>
        float cooldownIdle = 2f;
        public MoveAction(FSMState owner) : base(owner)
        {
        }

        public void Init(BasePet pet)
        {
            this.pet = pet;
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            following = pet.FollowCharacter();

            if (pet.CanAttack())
            {
                GetOwner().SendEvent("AttackState");
            }
            else if (!following && !GameManager.Instance.Player.BehaviorState.Moving)
            {
                // Example: at 60 frames per second this takes about 120 frames in a row; a single
                // frame of following or hero movement resets it to 2.
                cooldownIdle -= Time.deltaTime;
                if (cooldownIdle <= 0)
                {
                    Finish();
                }
            }
            else
            {
                cooldownIdle = 2f;
            }
        }

        private void Finish()
        {
            GetOwner().SendEvent("IdleState");
        }
    }
    /// <summary>
    /// BeginAttack runs on entry and EndAttack on exit; because IsFinishAttack is read before
    /// Attack, the finish check sees the state the previous frame's Attack left.
    /// </summary>
    public class AttackAction : FSMAction
    {
        private BasePet pet;
        private bool isFinish;
        public AttackAction(FSMState owner) : base(owner)
        {
        }

        public void Init(BasePet pet)
        {
            this.pet = pet;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            pet.BeginAttack();
        }
        public override void OnUpdate()
        {
            base.OnUpdate();
            isFinish = pet.IsFinishAttack();
            // With followAttack set, the pet keeps trailing the hero while the attack runs.
            if (pet.followAttack)
            {
                pet.FollowCharacter();
            }
            if (!isFinish)
            {
                pet.Attack();
            }
            else
            {
                Finish();
            }
        }

        public override void OnExit()
        {
            base.OnExit();
            pet.EndAttack();
        }
        private void Finish()
        {
            GetOwner().SendEvent("MoveState");
        }
    }
}
