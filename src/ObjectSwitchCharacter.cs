using UnityEngine;

// The in-level point that opens the switch panel; isOpen while the panel is up.
public class ObjectSwitchCharacter : MonoBehaviour
{
    public bool isOpen;
}
