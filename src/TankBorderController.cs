/*
 * Attaching this component adds no behaviour: its Start and Update are empty.
 */
using UnityEngine;

public class TankBorderController : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
