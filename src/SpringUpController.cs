/*
 * A spring pad that launches a character touching its trigger. On contact it enables its Animator,
 * shows the optional effect, plays the optional sound, zeroes the character's remaining jumps and
 * starts a coroutine that adds vertical force. It then disables its collider for 0.5 seconds, so
 * one touch is not handled again on the following stay frames. DisableAnimation rewinds and stops
 * the Animator and hides the effect again.
 */
using UnityEngine;
using System.Collections;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
public class SpringUpController : MonoBehaviour {
	
  
    public float force;
    public int numberBoostJump;
    public GameObject effect;
    private Collider2D collider2D;
    public AudioClip jumpSound;
    void Awake()
    {
        collider2D = GetComponent<Collider2D>();
    }
	// Use this for initialization
	void Start () {
	    
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnTriggerStay2D(Collider2D collision)
    {
       
        if (collision.GetComponent<CharacterBehavior>() != null)
        {
            GetComponent<Animator>().enabled = true;
            if(effect!=null)
            {
                effect.SetActive(true);
            }
            if(jumpSound!=null)
            {
                SoundManager.Instance.PlaySound(jumpSound, transform.position);
            }
            collision.GetComponent<CharacterBehavior>().BehaviorState.NumberOfJumpsLeft = 0;
            StartCoroutine(IEBoostJump(collision.GetComponent<CorgiController>()));
            collider2D.enabled = false;
            Invoke("EnableCollider", 0.5f);
        }
    }

    public void EnableCollider()
    {
        this.collider2D.enabled = true;
    }

    /// <summary>
    /// Example: with numberBoostJump 3 the force is added twice at once and then once after each of
    /// two 0.05 second waits, four times in all; with 0 no force is added.
    /// </summary>
    IEnumerator IEBoostJump(CorgiController objBoost)
    {
        for (int i = 0; i < numberBoostJump; i++)
        {
            if (i != 0)
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                objBoost.AddVerticalForce(force);
            }
            objBoost.AddVerticalForce(force);
        }

        
    }

    public void DisableAnimation()
    {
        GetComponent<Animator>().Rebind();
        GetComponent<Animator>().enabled = false;
        if (effect != null)
        {
            effect.SetActive(false);
        }
       
    }	
}
