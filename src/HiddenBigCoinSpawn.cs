/*
 * A hidden bonus trigger. When a character touches it, it enables BigCoinSpawn on itself, shows a
 * pooled secret-item text and records in PlayerPrefs that the bonus was taken.
 */
using UnityEngine;

public class HiddenBigCoinSpawn : MonoBehaviour
{
    public GameObject textScretItem;
    void Start()
    {
        
        var value = PlayerPrefs.GetString("isBonusCoin",string.Empty);
        // Once the flag reads "true", the object hides itself at Start, so the bonus cannot be
        // collected again.
        if(value.Equals("true"))
        {
            gameObject.SetActive(false);
        }
        
    }

    void Update()
    {
        
    }

    public void OnTriggerEnter2D(Collider2D collision) {
        if(collision.GetComponent<ICharacterBehavior>()!=null){
            // Disabling the collider stops repeat triggers, and enabling BigCoinSpawn runs its
            // OnEnable, which schedules the coin burst.
            GetComponent<Collider2D>().enabled = false;
            GetComponent<BigCoinSpawn>().enabled = true;
            PathologicalGames.PoolManager.Pools["Objects"].Spawn(textScretItem.transform,transform.position,Quaternion.identity).gameObject.SetActive(true);
            PlayerPrefs.SetString("isBonusCoin","true");
        }
    }
}
