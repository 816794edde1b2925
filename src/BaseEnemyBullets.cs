using UnityEngine;

// An enemy's pooled bullet: once initialized it flies along its direction at the speed's length.
public class BaseEnemyBullets : MonoBehaviour
{
    public string poolName;
    GameObject owner;
    Vector2 direction;
    Vector2 speed;

    public void Initialize(GameObject owner, Vector2 direction, Vector2 speed)
    {
        this.owner = owner;
        this.direction = direction;
        this.speed = speed;
    }

    void Update()
    {
        transform.position += (Vector3)(direction.normalized * speed.magnitude * Time.deltaTime);
    }
}
