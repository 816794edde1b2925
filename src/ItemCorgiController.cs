using UnityEngine;

// Moves a dropped item: it keeps the speed it was given, falls under Gravity and stops on ground
// (a collider on groundMask's layers).
public class ItemCorgiController : MonoBehaviour
{
    public float Gravity = 30;
    public LayerMask groundMask;
    Vector2 speed;

    public void SetSpeed(Vector2 newSpeed)
    {
        speed = newSpeed;
    }

    public void AddVerticalForce(float force)
    {
        speed.y += force;
    }

    void Update()
    {
        speed.y -= Gravity * Time.deltaTime;
        Vector2 step = speed * Time.deltaTime;
        if (speed.y < 0 && Physics2D.Raycast(transform.position, Vector2.down, -step.y, groundMask))
        {
            speed = Vector2.zero;
            return;
        }
        transform.position += (Vector3)step;
    }
}
