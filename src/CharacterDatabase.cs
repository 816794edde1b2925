/*
 * Asset record for a character: its id, name, price, gun shop items and head sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterDatabase : ScriptableObject
{
    public int id;
    public string characterName;
    public float price;
    public List<ShopItem> listGun;
    public Sprite headSprite;
}
