// Stand-in for the platformer engine's body controller, simple walker AI and damage interface (MoreMountains.CorgiEngine).
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public interface CanTakeDamage
    {
        void TakeDamage(int damage, GameObject instigator);
    }

    // Moves the body by Speed each frame; no gravity.
    public class CorgiController : MonoBehaviour
    {
        public Vector2 Speed;

        public void SetHorizontalForce(float x)
        {
            Speed.x = x;
        }

        public void StopMoveHorizontal()
        {
            Speed.x = 0;
        }

        public void AddVerticalForce(float y)
        {
            Speed.y += y;
        }

        void Update()
        {
            transform.position += (Vector3)(Speed * Time.deltaTime);
        }
    }

    public class AISimpleWalk : MonoBehaviour
    {
        public float Speed;
        bool goRight;

        public void SetDirection(bool goRight)
        {
            this.goRight = goRight;
        }

        void Update()
        {
            transform.position += new Vector3((goRight ? Speed : -Speed) * Time.deltaTime, 0, 0);
        }
    }
}
