// Stand-in for the platformer engine's hero behaviour, its state and its parameters (MoreMountains.CorgiEngine).
using System;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    [Serializable]
    public class CharacterBehaviorState
    {
        public bool Moving;
        public int NumberOfJumpsLeft;
    }

    [Serializable]
    public class CharacterBehaviorParameters
    {
        public int MaxHealth;
        public int InitHealth;
    }

    public class CharacterBehavior : MonoBehaviour, ICharacterBehavior
    {
        public Transform PetTransform;
        public Transform PlayerTransform;
        public bool IsFacingRight = true;
        public CharacterBehaviorState BehaviorState = new CharacterBehaviorState();
        public CharacterBehaviorParameters BehaviorParameters = new CharacterBehaviorParameters();
        public int Health;
        public bool isTesting;
        public bool disableInPut;
        public bool isTakeDamage;
        public float WalkSpeed = 6;
        float horizontalMove;

        void Awake()
        {
            if (PlayerTransform == null)
            {
                PlayerTransform = transform;
            }
        }

        void Update()
        {
            BehaviorState.Moving = horizontalMove != 0;
            if (horizontalMove != 0)
            {
                IsFacingRight = horizontalMove > 0;
                // In this stub the transform moves straight at WalkSpeed, with no gravity or
                // collisions, while in the Corgi Engine the hero moves through its
                // CorgiController.
                transform.position += new Vector3(horizontalMove * WalkSpeed * Time.deltaTime, 0, 0);
            }
        }

        public void RespawnPlayerAfterDie()
        {
            gameObject.SetActive(true);
        }

        // The hero keeps walking by this input each frame until it is set back to 0.
        public void SetHorizontalAllMove(float value)
        {
            horizontalMove = value;
        }
    }
}
