/*
 * Spawner whose spawned enemy copies the waypoint path from the enemyMoveOnWall reference and is
 * marked as not dead, so a reused pool object starts alive on the new path.
 */
using UnityEngine;

public class ShovelSpawner : ObjectSpawner
{

    public EnemyMoveOnWall enemyMoveOnWall;
    public override void Spawn()
    {
        base.Spawn();
        enemySpawn.GetComponent<EnemyMoveOnWall>().wayPointPath.Path = enemyMoveOnWall.wayPointPath.Path;
        enemySpawn.GetComponent<EnemyMoveOnWall>().IsDie = false;
    }
}
