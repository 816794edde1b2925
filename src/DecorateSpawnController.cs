/*
 * Streams level decorations in and out of the "Objects" pool as the main camera moves
 * horizontally. Awake copies every configured ItemDecorate into a not-spawned list. Each frame,
 * items whose x lies within screenW of the camera are spawned and moved to the spawned list, and
 * spawned items at screenW or farther are despawned and moved back. DecoObject pairs each pooled
 * instance with its ItemDecorate so that DespawnObject can find the instance to return.
 */
using System.Collections.Generic;
using UnityEngine;

public class DecorateSpawnController : MonoBehaviour
{
    public LevelDecorateConfig config;
    float screenW;

    List<DecoObject> listDecoObject;
    List<ItemDecorate> listItemNotSpawn;
    List<ItemDecorate> listItemSpawned;
    float camPos;
    private void Awake() {


        // screenW is one and a half times the camera's half-width in world units: orthographic
        // size 5 on a 1920x1080 screen gives 5*1920/1080*1.5 ≈ 13.3.
        screenW = Camera.main.orthographicSize*Screen.width/Screen.height*1.5f;
        listDecoObject = new List<DecoObject>();
        listItemSpawned = new List<ItemDecorate>();
        listItemNotSpawn = new List<ItemDecorate>();
        for (int i = 0; i < config.data.Length; i++)
        {
            listItemNotSpawn.Add(config.data[i]);
        }
    }
    void Update()
    {
        
        camPos = Camera.main.transform.position.x;
        for (int i = 0; i < listItemNotSpawn.Count; i++)
        {
            if(Mathf.Abs(listItemNotSpawn[i].pos.x-camPos)<screenW)
            {
                SpawnObject(listItemNotSpawn[i]);
            }
        }


        for (int i = 0; i < listItemSpawned.Count; i++)
        {
            if(Mathf.Abs(listItemSpawned[i].pos.x-camPos)>=screenW)
            {
                DespawnObject(listItemSpawned[i]);
            }
        }
    }

    public void SpawnObject(ItemDecorate item)
    {
        listItemNotSpawn.Remove(item);
        listItemSpawned.Add(item);
        // Spawned under this transform; despawning returns the object to the pool.
        var spawnItem = PathologicalGames.PoolManager.Pools["Objects"].Spawn(item.item.transform,item.pos,Quaternion.identity,transform);
        var data = new DecoObject(spawnItem.gameObject,item);
        listDecoObject.Add(data);
    }

    public void DespawnObject(ItemDecorate item)
    {
        for (int i = 0; i < listDecoObject.Count; i++)
        {
            // ItemDecorate does not override Equals, so this is reference equality and matches the
            // exact config entry that was passed to SpawnObject.
            if(listDecoObject[i].data.Equals(item))
            {
                PathologicalGames.PoolManager.Pools["Objects"].Despawn(listDecoObject[i].obj.transform);
                listItemSpawned.Remove(item);
                listItemNotSpawn.Add(item);
                listDecoObject.RemoveAt(i);
                // Only the first matching record is despawned.
                break;
            }
        }
    }
    
}
public class DecoObject
{
    public GameObject obj;
    public ItemDecorate data;
    
    public DecoObject(GameObject obj, ItemDecorate data)
    {
        this.obj = obj;
        this.data = data;
    }
}
