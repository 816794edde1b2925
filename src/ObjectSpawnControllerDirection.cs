/*
 * Variant that checks every remaining marker, from the end of the list, on both axes. It spawns
 * the first one that is within minDistance horizontally and within distanceHorizontal vertically,
 * and spawns at most one per frame.
 */
using UnityEngine;
public class ObjectSpawnControllerDirection : ObjectSpawnController2
{
    private float distanceHorizontal;
    public override void Awake()
    {
        base.Awake();
        if (posWithCam == CamPos.Center)
        {
            // Center uses a fixed vertical range of 2 world units. The other positions use the
            // full camera height, twice orthographicSize.
            distanceHorizontal = 2;
            return;
        }
        distanceHorizontal = Camera.main.orthographicSize * 2;
    }
    public void Update()
    {
        if (listObjects.Count <= 0)
            return;
        for (int i = listObjects.Count - 1; i >= 0; i--)
        {
            var diff = listObjects[i].transform.position - Camera.main.transform.position;
            if (Mathf.Abs(diff.y) < distanceHorizontal
                && Mathf.Abs(diff.x) < minDistance)
            {
                SpawnObject(i);
                // Stops after one spawn, so any other marker in range waits for the next frame.
                break;
            }
        }
    }
}
