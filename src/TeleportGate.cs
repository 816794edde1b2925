/*
 * Linked teleport gates. When a character that is not taking damage enters one gate, the linked
 * outPut gate moves it to its own teleportPos, toggles its optional objects and, for 0.5 seconds,
 * disables the character's input while driving it horizontally with minus that gate's x scale.
 */
using UnityEngine;
using System.Collections;
using MoreMountains.CorgiEngine;

public class TeleportGate : MonoBehaviour {
    public Transform teleportPos;
    public TeleportGate outPut;
    public GameObject objectToEnable;
    public GameObject objectToDisable;
    float direction;
    bool canTeleport=true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void Teleport(CharacterBehavior player)
    {
        player.transform.position = teleportPos.position;
        // The gate's x scale sign sets the push direction: a scale of 1 pushes with -1.
        direction = transform.localScale.x;
        StartCoroutine(IEEnableTeleport(player));
        if(objectToEnable!=null)
        {
            objectToEnable.SetActive(true);
        }
        if(objectToDisable!=null)
        {
            objectToDisable.SetActive(false);
        }
    }

    IEnumerator IEEnableTeleport(CharacterBehavior player)
    {
        player.disableInPut = true;
        player.SetHorizontalAllMove(-direction);
        // The receiving gate stops accepting entries for 0.5 seconds, so a character landing
        // inside its trigger is not sent straight back.
        canTeleport = false;
        yield return new WaitForSeconds(0.5f);
        player.SetHorizontalAllMove(0);
        player.disableInPut = false;
        canTeleport = true;
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if(!canTeleport)
        {
            return;
        }
        if(collision.GetComponent<CharacterBehavior>()!=null&&!collision.GetComponent<CharacterBehavior>().isTakeDamage)
        {
            outPut.Teleport(collision.GetComponent<CharacterBehavior>());
        }
    }
}
