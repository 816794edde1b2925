/*
 * Marker placed in a level. When a spawn controller calls Spawn, it takes a copy of objectToSpawn
 * from the "Objects" pool at its own position plus offSet. It sets walking direction and speed, or
 * a ship weapon, when the spawned object has those components, then deactivates itself. Editor
 * helpers keep the marker's placeholder sprite: OnDrawGizmos records it, and ResetSprite adds it
 * back when the SpriteRenderer is missing.
 */
using UnityEngine;
using PathologicalGames;
public enum MoveDirection
{
    Left,
    Right
}
public class ObjectSpawner : MonoBehaviour
{
    public GameObject objectToSpawn;
    public Vector3 offSet;
    public MoveDirection direction;
    public int indexWeapon;
    public CamPos posWithCam = CamPos.Post;
    public float speedMove = 2;

    private float camPosFactor;
    private bool isSpawned;
    private float distance;
    private float minDistance;
    protected Transform enemySpawn;

    public bool canAutoSpawn;
    public Sprite originSprite;
    public virtual void Start()
    {

    }

    public virtual void Update()
    {
    }
    public virtual void Spawn()
    {
        isSpawned = true;
        enemySpawn = PoolManager.Pools["Objects"].Spawn(objectToSpawn.transform, transform.position + offSet, Quaternion.identity);
        enemySpawn.gameObject.SetActive(true);
        if (enemySpawn.GetComponent<MoreMountains.CorgiEngine.AISimpleWalk>() != null)
        {
            // SetDirection receives true for Right and false for Left.
            enemySpawn.GetComponent<MoreMountains.CorgiEngine.AISimpleWalk>().SetDirection(direction == MoveDirection.Right);
            enemySpawn.GetComponent<MoreMountains.CorgiEngine.AISimpleWalk>().Speed = speedMove;
        }
        if (enemySpawn.GetComponent<ItemShip>() != null)
        {
            enemySpawn.GetComponent<ItemShip>().SetWeapon(indexWeapon);
        }
        // Deactivating the marker leaves it spent, and the controllers also drop it from their
        // lists.
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Runs in the editor whenever gizmos are drawn, so the sprite is captured before the renderer
    /// can be removed.
    /// </summary>
    private void OnDrawGizmos()
    {
        if (originSprite == null && GetComponent<SpriteRenderer>() != null)
        {
            originSprite = GetComponent<SpriteRenderer>().sprite;
        }
    }
    [ExecuteInEditMode]
    public void ResetSprite()
    {
        // A GameObject can hold only one Renderer, so objects already drawn by a MeshRenderer are
        // left alone.
        if (GetComponent<MeshRenderer>() != null)
            return;
        if (GetComponent<SpriteRenderer>() == null)
        {
            if (originSprite != null)
            {
                var sr = gameObject.AddComponent<SpriteRenderer>();
                sr.sprite = originSprite;
            }
        }
    }
}
