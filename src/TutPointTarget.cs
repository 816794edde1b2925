/*
 * A tutorial target point. Any contact plays its sound and disappear animation and disables its
 * collider, and Disappear reports to the controller and hides the target.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;

public class TutPointTarget : MonoBehaviour {
    public TutMoveController controller;
    public AudioClip sound;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnTriggerStay2D(Collider2D collision)
    {
        SoundManager.Instance.PlayOneShot(sound, 1f);
        GetComponent<Animator>().Play("TutpointDisappear", 0);
        // Disabling the collider keeps the sound and animation from restarting on later stay
        // frames.
        GetComponent<BoxCollider2D>().enabled = false;
    }

    public void Disappear()
    {
        controller.ChangeTarget();
        gameObject.SetActive(false);
    }
}
