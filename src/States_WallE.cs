/*
 * FSM actions binding the WallE boss's four states to its methods. Each OnEnter starts the state's
 * behaviour, and each OnUpdate polls a condition on the boss before sending the next event from
 * GetTask. GetTask advances the boss's shared sequence on every call, so the event is fetched only
 * once the state's check passes.
 */
using Common.FSM;
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

public class WallEAttack1Action : FSMAction
{
	private MiniBossWallE wallE;
     string finishEvent;

     public WallEAttack1Action(FSMState owner) : base(owner)
     {
     }
     
     public void Init(MiniBossWallE wallE, string finishEvent = null)
     {
         this.wallE = wallE;
         this.finishEvent = finishEvent;
     }

     public override void OnEnter()
     {
         base.OnEnter();
		 wallE.StopMove();
         wallE.ShootRocket();
     }
     public override void OnUpdate()
     {
		 // The flag stays false until the rocket barrage has spawned.
		 if(wallE.IsShootRocketComplete)
		 {
			GetOwner().SendEvent(wallE.GetTask());
		 }
     }
}

public class WallEAttack2Action : FSMAction
{
	private MiniBossWallE wallE;
     string finishEvent;

     public WallEAttack2Action(FSMState owner) : base(owner)
     {
     }
     
     public void Init(MiniBossWallE wallE, string finishEvent = null)
     {
         this.wallE = wallE;
         this.finishEvent = finishEvent;
     }

     public override void OnEnter()
     {
		 base.OnEnter();
		 wallE.StopMove();
		 wallE.ShootBullet();
     }
     public override void OnUpdate()
     {
		 if(wallE.ShootComplete)
		 {
			GetOwner().SendEvent(wallE.GetTask());
		 }
     }
}

public class WallEIdleAction : FSMAction
{
	private string[] finishEvent;
	private MiniBossWallE wallE;
	
     public WallEIdleAction(FSMState owner) : base(owner)
     {
     }
     
     public void Init(MiniBossWallE wallE, string[] finishEvent = null)
     {
         this.wallE = wallE;
         this.finishEvent = finishEvent;
	 }

     public override void OnEnter()
     {
         base.OnEnter();
		 // Integer Random.Range excludes the upper bound, so time is 1 or 2. It goes to the
		 // StopMove overload that takes an argument, before horizontal movement is halted.
		 int time = Random.Range(1, 3);
		 wallE.StopMove(time);
		 wallE.StopMove();
     }
     public override void OnUpdate()
     {
		 // Leaves once the boss's StopTime has run out.
		 if(wallE.IsMoving())
		 {
			int index = Random.Range (0, finishEvent.Length);
			GetOwner().SendEvent(wallE.GetTask());
		 }
     }
}

public class WallEMoveAction : FSMAction
{
	private string[] finishEvent;
	private MiniBossWallE wallE;
	
     public WallEMoveAction(FSMState owner) : base(owner)
     {
     }
     
     public void Init(MiniBossWallE wallE, string[] finishEvent = null)
     {
         this.wallE = wallE;
         this.finishEvent = finishEvent;
     }

     public override void OnEnter()
     {
         base.OnEnter();
     }
     public override void OnUpdate()
     {
		 // Force is reapplied every frame before checking whether this leg's target has been
		 // reached.
		 wallE.Move();
		 if(wallE.IsCompleteMove())
		 {
			GetOwner().SendEvent(wallE.GetTask());
		 }
     }
}
