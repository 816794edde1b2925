/*
 * A pooled homing missile. Shoot resets it and starts the chase, after which Update flies it along
 * its local up axis and, whenever it has no live target, picks the nearest active ItemHealth
 * tagged Enemies within rangeAttack. Once the Tracking delay runs out it turns toward the target
 * each frame. Touching a CanTakeDamage collider tagged Enemies while chasing spawns an explosion,
 * stops the chase, deals Damage and returns the missile to the Pet3Pool pool.
 */
using UnityEngine;
using PathologicalGames;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;
using Spine.Unity;


public class Missile : MonoBehaviour
{

    [SerializeField]
    BoxCollider2D  bulletCollider;
    private Transform Target;
    public GameObject Explosion;

    bool IsChasing;
    float nearnestDistance;
    /// <summary>
    /// Collider sizes for flight and for the moment of impact; Shoot sets normalSize back after a
    /// hit has enlarged it.
    /// </summary>
    Vector2 normalSize = new Vector2(0.55f, 0.90f);
    Vector2 exploresionSize = new Vector2(15,5);
   

    [SerializeField]
    private int Damage=1;
    [SerializeField]
    private float rangeAttack = 10;
    public float MoveSpeed = 5f;
    public float RotateSpeed = 1.0f;
    /// <summary>
    /// Seconds of straight flight before steering starts; it is set back to 0.5 whenever the
    /// rotation matches the target's direction.
    /// </summary>
    public float Tracking = 0.5f;
    int nearnestIndex =-1;

    private void Update()
    {
        if (IsChasing)
        {
            transform.Translate(Vector2.up * MoveSpeed * Time.deltaTime);
            Tracking -= Time.deltaTime;

            // A target deactivated or returned to its pool is dropped for a live one.
            if (Target == null || !Target.gameObject.activeInHierarchy)
            {
                Target = null;
                FindNearestTarget();
            }

            if (Tracking <= 0 && Target != null)
            {
                var relativePos = Target.position - transform.position;
                // Atan2 gives the angle from the x axis; subtracting 90 aims the local up axis,
                // which Translate flies along. Example: a target straight above gives 90 - 90 = 0
                // degrees.
                var angle = Mathf.Atan2(relativePos.y, relativePos.x) * Mathf.Rad2Deg - 90f;
                var rotation = Quaternion.AngleAxis(angle, Vector3.forward);
                // Each frame closes RotateSpeed * deltaTime of the remaining angle, so the turn
                // eases in without overshooting.
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, RotateSpeed * Time.deltaTime);

                if (transform.rotation == rotation)
                {
                    Tracking = 0.5f;
                }
            }
        }
    }

    public void Shoot()
    {
        // Clearing Target makes the first chasing Update search for the nearest enemy.
        Target = null;
        Tracking = 0.5f;

        IsChasing = true;
        bulletCollider.size = normalSize;
      
    }


  
    
    protected virtual void OnTriggerEnter2D(Collider2D collider)

    {


        if (collider != null)

        {

            CanTakeDamage takeDamag=(CanTakeDamage)collider.GetComponent(typeof(CanTakeDamage));
       
            // Contacts with anything else, or while the missile is not chasing, are ignored.
            if (IsChasing && takeDamag!=null&&collider.CompareTag("Enemies"))
            {
                
                Debug.LogError("Change Size Collider");
                bulletCollider.size = exploresionSize;

                GameObject explosion;
                explosion = Instantiate(Explosion, transform.position, transform.rotation);
                 Destroy(explosion, 1.0f);

                 IsChasing = false;
                 Debug.LogError("Auto Destroy");
                takeDamag.TakeDamage(Damage, this.gameObject);


                 // The missile goes back to the pool rather than being destroyed, so it stays idle
                 // until Shoot arms it again.
                 PoolManager.Pools["Pet3Pool"].Despawn(transform);
            }
            else
            {
                return;
            }

        }
    }

    /// <summary>
    /// Keeps the closest qualifying enemy; equal distances go to the later index because of the
    /// &lt;= check. When none is found Target stays null, so Update searches again next frame.
    /// </summary>
    private bool FindNearestTarget()
    {
        ItemHealth[] allItem = FindObjectsOfType<ItemHealth>();
        nearnestDistance = -1f;
        nearnestIndex = -1;
        for (int i = 0; i < allItem.Length; i++)
        {
            if (allItem[i].isActiveAndEnabled && allItem[i].CompareTag("Enemies"))
            {
                var distance = (this.transform.position - allItem[i].transform.position).magnitude;
                if (Mathf.Abs(distance) < rangeAttack)
                {
                    // The first candidate seeds nearnestDistance, so the <= check below accepts it
                    // too.
                    if (nearnestDistance < 0)
                    {
                        nearnestDistance = Mathf.Abs(distance);
                        Debug.Log(distance.ToString()+ "nearnestDistance"+ nearnestDistance);
                    }
                    if (Mathf.Abs(distance) <= nearnestDistance)
                    {
                        nearnestDistance = distance;
                        nearnestIndex = i;
                    }
                }
            }
        }
        if (nearnestIndex >= 0)
        {
            Target = allItem[nearnestIndex].gameObject.transform;
            return true;
        }
        return false;
    }

    

}
