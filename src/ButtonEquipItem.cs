using UnityEngine;
using UnityEngine.UI;

// A weapon offered by the in-game equip panel.
public class ButtonEquipItem : MonoBehaviour
{
    public Text textName;
    public Image imageItem;
    public Text textPrice;

    public void setData(ShopItem item, float price)
    {
        textName.text = item.Name;
        imageItem.sprite = item.itemSprite;
        textPrice.text = price.ToString();
    }
}
