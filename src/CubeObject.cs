/*
 * Asset data for a cube reward: its id and name, a gold range, pools of pet and hero cards, and
 * three percentage fields named for money, pet and hero.
 */
using UnityEngine;
[System.Serializable]
public class CubeObject : ScriptableObject
{
    [SerializeField] public int idCube;
    [SerializeField] public string cubeName;
    [SerializeField] public int minGold;
    public int maxGold;

    [SerializeField] public CardObject[] petCards;
    [SerializeField] public CardObject[] heroCards;
    [SerializeField] public float moneyPercent;
    [SerializeField] public float petPercent;
    [SerializeField] public float heroPercent;
}
