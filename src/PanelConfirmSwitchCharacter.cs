using UnityEngine;
using UnityEngine.UI;

// Asks to switch from the current character to another; shows the other's name and head.
public class PanelConfirmSwitchCharacter : MonoBehaviour
{
    public CharacterDatabase[] characters;
    public Text textCharacterName;
    public Image imageCharacter;
    public int currentCharacter;
    public int targetCharacter;

    public void SetupData(int current, int target)
    {
        currentCharacter = current;
        targetCharacter = target;
        foreach (CharacterDatabase character in characters)
        {
            if (character.id == target)
            {
                textCharacterName.text = character.characterName;
                imageCharacter.sprite = character.headSprite;
            }
        }
    }
}
