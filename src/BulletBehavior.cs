using UnityEngine;

// A pooled bullet that, while canFly, flies along its own right axis at speedDefault.
public class BulletBehavior : MonoBehaviour
{
    public bool canFly;
    public float speedDefault;

    void Update()
    {
        if (canFly)
        {
            transform.Translate(Vector3.right * speedDefault * Time.deltaTime);
        }
    }
}
