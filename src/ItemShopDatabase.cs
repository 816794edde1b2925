/*
 * Asset holding a list of shop entries, each with an ID, a gold flag, reward numbers, pack names
 * and bonus gold.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemShopDatabase : ScriptableObject
{
  public List<ItemShop> itemDatabase;
}

[System.Serializable]
public class ItemShop
{
  public string ID;
  public bool isgold;

  public int[] rewards;

  public string[] packs;
  public int goldBonus;
}
