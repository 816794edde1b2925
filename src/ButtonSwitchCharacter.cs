using UnityEngine;

// One character of the in-game switch panel, locked while not owned.
public class ButtonSwitchCharacter : MonoBehaviour
{
    public int characterId;
    public GameObject lockedMark;

    // Public: the switch panel refreshes every button when it opens.
    public void OnEnable()
    {
        lockedMark.SetActive(!LWDataManager.IsOwnedCharacter(characterId));
    }
}
