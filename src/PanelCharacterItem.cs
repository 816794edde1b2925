using UnityEngine;

// The shop's character page: the list, and one character's detail over it.
public class PanelCharacterItem : MonoBehaviour
{
    public bool isShowCharacter;
    public CharacterDetail detail;

    public void HideCharacterDetail()
    {
        isShowCharacter = false;
        if (detail != null)
        {
            detail.gameObject.SetActive(false);
        }
    }
}
