using UnityEngine;
using UnityEngine.UI;

// One character of the shop list: its price until owned, then the owned mark.
public class CharacterShopItem : MonoBehaviour
{
    public int characterId;
    public int price;
    public Text priceText;
    public GameObject ownedMark;

    public void UpdateState()
    {
        bool owned = LWDataManager.IsOwnedCharacter(characterId);
        if (priceText != null)
        {
            priceText.gameObject.SetActive(!owned);
            priceText.text = price.ToString();
        }
        if (ownedMark != null)
        {
            ownedMark.SetActive(owned);
        }
    }
}
