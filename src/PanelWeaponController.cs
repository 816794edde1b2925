using UnityEngine;

// The weapon page of the in-game switch panel.
public class PanelWeaponController : MonoBehaviour
{
}
