/*
 * Asset for a shop item: ID, description, name, default price, four upgrade prices, three sprites
 * and an item type.
 */
using UnityEngine;

public class ShopItem : ScriptableObject
{
    public string ID;
    public string Description;
    public string Name = "ITEM";
    public int defaultPrice = 100;
    public int[] priceUpgrade = new int[4];

    public Sprite itemSprite;
    public Sprite iconSprite, letterInBullet;
    public ItemType type;
}
