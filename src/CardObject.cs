/*
 * Asset data for one card: its display name, card type, sprite and numeric id.
 */
using UnityEngine;
[System.Serializable]
public class CardObject : ScriptableObject
{
    [SerializeField] public string name;
    [SerializeField] public CARD_TYPE type;
    [SerializeField] public Sprite image;
    [SerializeField] public int idObject;
    
}
