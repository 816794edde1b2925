/*
 * Extends ObjectSpawner.Spawn to configure the spawned enemy from inspector values: fire rate and
 * facing for shooters, fire rate and circle firing for wall guns, and a spawn origin for droids
 * and tanks.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;

public class ObjectEnemySpawner : ObjectSpawner
{
  public float fireRate;
  public bool isFlip;
  public bool canFireCircle =true;
  public override void Spawn()
  {
    base.Spawn();
    if (enemySpawn.GetComponent<EnemyBaseShooting>() != null)
    {
      enemySpawn.GetComponent<EnemyBaseShooting>().fireRate = fireRate;
        // Facing is forced only for shooters without AISimpleWalk. The sign of the x scale sets
        // the direction, negative when isFlip is set, and its magnitude is kept.
        if(enemySpawn.GetComponent<AISimpleWalk>()==null){
            var scale= enemySpawn.transform.localScale;
            if(isFlip){
                enemySpawn.localScale = new Vector3(-Mathf.Abs(scale.x),scale.y,scale.z);
            }
            else
            {
                enemySpawn.localScale = new Vector3(Mathf.Abs(scale.x),scale.y,scale.z);
            }
        }
    }else if(enemySpawn.GetComponent<WallGunController>()!=null)
    {
        enemySpawn.GetComponent<WallGunController>().fireRate=fireRate;
        enemySpawn.GetComponent<WallGunController>().canFireCircle =canFireCircle;
    }
    
    // originPos comes from this spawner's position plus offSet, not from the enemy's current
    // position.
    if (enemySpawn.GetComponent<DroidController>() != null) enemySpawn.GetComponent<DroidController>().originPos = transform.position + offSet;
    if (enemySpawn.GetComponent<TankController>() != null) enemySpawn.GetComponent<TankController>().originPos = transform.position + offSet;
  }
}
