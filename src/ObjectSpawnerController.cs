/*
 * Spawns objects listed in a LevelObjectsConfig as the camera nears each entry's position. It also
 * keeps a PolygonCollider2D whose paths are the outlines of entries that have not spawned yet.
 * Start copies the config into data and counts the entries that have collider points. LateUpdate
 * spawns every entry in range, removes it, and rebuilds the collider if anything spawned. Awake
 * computes only the offset for this component's posWithCam, so an entry whose camPos differs uses
 * the other offsets, which stay at 0.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
public class ObjectSpawnerController : MonoBehaviour
{
    public LevelObjectsConfig config;
    public List<ObjectSpawnData> data = new List<ObjectSpawnData>();
    public CamPos posWithCam = CamPos.Post;
    private Vector2[] listPoint = new Vector2[4];
    public PolygonCollider2D polygonCollider;
    public Vector3 offSet;

    private float camPosFactor;
    private bool isSpawned;
    private float distance;
    private float minDistance;
    private float minDistancePos;
    private float minDistancePre;
    private float minDistanceCenter;
    private float distancePos;
    private float distancePre;
    private float distanceCenter;
    protected Transform enemySpawn;
    public int numberPathCount = 0;
    public virtual void Awake()
    {
        Camera cam = Camera.main;
        if (posWithCam == CamPos.Pre)
        {
            camPosFactor = -1.4f;
            distancePre = cam.orthographicSize * camPosFactor * Screen.width / Screen.height;
        }
        else if (posWithCam == CamPos.Post)
        {
            camPosFactor = 1.4f;
            distancePos = cam.orthographicSize * camPosFactor * Screen.width / Screen.height;
        }
        else
        {
            camPosFactor = 0;
            distanceCenter = cam.orthographicSize * camPosFactor * Screen.width / Screen.height;
        }
        // For example, orthographicSize 5 at 16:9 gives a range of about 13.33 world units on
        // either side of the camera.
        minDistance = cam.orthographicSize * Screen.width / Screen.height * 1.5f;
    }
    private void Start()
    {
        data = new List<ObjectSpawnData>();
        numberPathCount = 0;
        for (int i = 0; i < config.data.Length; i++)
        {
            data.Add(config.data[i]);
            if (config.data[i].colliderPoint.Length > 0)
            {
                numberPathCount++;
            }
        }
        DrawObjectCollider();
    }
    private void LateUpdate()
    {
        if (data.Count > 0)
        {
            bool isDraw = false;
            // Walks backwards so RemoveAt inside SpawnObject does not skip the next entry.
            for (int i = data.Count - 1; i >= 0; i--)
            {
                if (data[i].camPos == CamPos.Center)
                {
                    distance = distanceCenter;
                }
                else if (data[i].camPos == CamPos.Pre)
                {
                    distance = distancePre;
                }
                else
                {
                    distance = distancePos;
                }

                // With a Post offset of 12.44 and a range of 13.33, an entry fires once its x lies
                // between 13.33 behind and 12.44 ahead of the camera.
                if (data[i].pos.x - Camera.main.transform.position.x < distance)
                    if (Mathf.Abs(data[i].pos.x - Camera.main.transform.position.x) < minDistance)
                    {
                        SpawnObject(i);
                        isDraw = true;
                    }
            }
            // The collider is rebuilt once per frame, however many entries spawned.
            if (isDraw)
            {
                DrawObjectCollider();
            }
        }
    }
    public void SpawnObject(int index)
    {
        var spawnData = data[index];
        // The spawned object is placed 0.1 further along z than the entry's position plus offset.
        Transform spawned = PoolManager.Pools["Objects"].Spawn(spawnData.objectToSpawn, spawnData.pos + spawnData.offSet + new Vector3(0, 0, 0.1f), Quaternion.identity);
        spawned.gameObject.SetActive(true);
        data.RemoveAt(index);
        if (spawnData.colliderPoint.Length > 0)
        {
            // Keeps numberPathCount equal to the number of remaining entries with outlines, which
            // DrawObjectCollider uses as the path count.
            numberPathCount--;
        }
    }
    public void DrawObjectCollider()
    {
        // The path count is set first so that SetPath indexes from 0 up to count minus 1 are
        // valid. Example: entries A (outline), B (none) and C (outline) give path 0 = A and path 1
        // = C. Once A spawns, there is one path and it is C.
        polygonCollider.pathCount = numberPathCount;
        int countPath = 0;
        for (int i = 0; i < data.Count; i++)
        {
            if (data[i].colliderPoint.Length > 0)
            {
                polygonCollider.SetPath(countPath, data[i].colliderPoint);
                countPath++;
            }
        }
    }
}
