/*
 * Triggers pre-placed ObjectSpawner markers as the main camera approaches, at most one per frame.
 * It only checks the last entry in listObjects, so the list must end with the marker that should
 * fire first. Awake turns the camera's half-width (orthographicSize times screen aspect) into a
 * trigger offset of -1.4, 0 or +1.4 half-widths for Pre, Center or Post. It also sets a range of
 * 1.5 half-widths.
 */
using System.Collections.Generic;
using UnityEngine;
public class ObjectSpawnController2 : MonoBehaviour
{
    public List<ObjectSpawner> listObjects;
    public CamPos posWithCam = CamPos.Post;
    private Vector3 offSet;
    private float camPosFactor;
    private bool isSpawned;
    private float distance;
    protected float minDistance;
    private float minDistancePos;
    private float minDistancePre;
    private float minDistanceCenter;
    private float distancePos;
    private float distancePre;
    private float distanceCenter;
    protected Transform enemySpawn;
    private int indexObject;
    public virtual void Awake()
    {
        // Screen.width is multiplied into the float product before the division by Screen.height,
        // so the aspect stays fractional here.
        Camera cam = Camera.main;
        camPosFactor = -1.4f;
        distancePre = cam.orthographicSize * camPosFactor * Screen.width / Screen.height;
        camPosFactor = 1.4f;
        distancePos = cam.orthographicSize * camPosFactor * Screen.width / Screen.height;
        camPosFactor = 0;
        distanceCenter = cam.orthographicSize * camPosFactor * Screen.width / Screen.height;
        // Example: orthographicSize 5 at 1920x1080 gives a half-width of about 8.89, so Pre is
        // -12.44, Post is +12.44 and minDistance is 13.33.
        minDistance = cam.orthographicSize * Screen.width / Screen.height * 1.5f;
        if (posWithCam == CamPos.Center)
        {
            distance = distanceCenter;
        }
        else if (posWithCam == CamPos.Pre)
        {
            distance = distancePre;
        }
        else
        {
            distance = distancePos;
        }
    }
    private void Start()
    {
    }
    public void Update()
    {
        if (listObjects.Count > 0)
        {
            // Both tests must pass. With Post in the example above, a marker fires once its x
            // offset from the camera lies between -13.33 and 12.44.
            if (listObjects[listObjects.Count - 1].transform.position.x - Camera.main.transform.position.x < distance)
            {
                if (Mathf.Abs(listObjects[listObjects.Count - 1].transform.position.x - Camera.main.transform.position.x) < minDistance)
                {
                    SpawnObject(listObjects.Count - 1);
                }
            }
        }
    }
    /// <summary>
    /// Spawn deactivates the marker, and it is then dropped from the list, so later indexes shift
    /// down by one.
    /// </summary>
    public void SpawnObject(int index)
    {
        listObjects[index].Spawn();
        listObjects.RemoveAt(index);
    }
}
