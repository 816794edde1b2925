/*
 * Shortly after it is enabled, this object bursts a random number of pooled coins out of its own
 * position, throws each one with a random velocity, and then deactivates itself.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;
public class BigCoinSpawn : MonoBehaviour
{
    public GameObject[] coinPrefab;
    
    public int minCoin;
    public int maxCoin;

    public float rangeSpeedX;
    public float maxSpeedY = 10;
    void Start()
    {
        
    }
    private void OnEnable() {
        
            Invoke("Spawn",0.05f);
        
    }
    void Update()
    {
        
    }

    void Spawn()
    {
        // Random.Range with ints excludes the upper bound, so minCoin 3 and maxCoin 6 gives 3, 4
        // or 5 coins, and equal bounds give exactly minCoin.
        var numberCoin = Random.Range(minCoin,maxCoin);
        for (int i = 0; i < numberCoin; i++)
        {
           var obj=PathologicalGames.PoolManager.Pools["Objects"].Spawn(coinPrefab[Random.Range(0, coinPrefab.Length)],transform.position,Quaternion.identity);
           obj.gameObject.SetActive(true);
           var controller = obj.GetComponent<ItemCorgiController>();
           var speedX = Random.Range(-rangeSpeedX,rangeSpeedX);
           // Vertical speed is drawn between 8 and maxSpeedY, so every coin is thrown upward.
           var speedY = Random.Range(8,maxSpeedY);
            obj.GetComponent<Collider2D>().enabled = true;
            controller.enabled = true;
             controller.SetSpeed(new Vector2(speedX,speedY));
        }
        // Deactivating lets a later re-enable run OnEnable again and schedule another burst.
        gameObject.SetActive(false);
    }
}
