// Stand-in for the 2D camera plug-in: the camera's target list and its numeric boundaries.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2D : MonoBehaviour
    {
        public List<Transform> CameraTargets = new List<Transform>();

        public void RemoveAllCameraTargets()
        {
            CameraTargets.Clear();
        }

        public void AddCameraTarget(Transform target)
        {
            CameraTargets.Add(target);
        }
    }

    public class ProCamera2DNumericBoundaries : MonoBehaviour
    {
        public float LeftBoundary;
        public float RightBoundary;
    }
}
