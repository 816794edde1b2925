/*
 * Asset describing a purchasable cube pack: its info text, cube id and count, coin price and IAP
 * id.
 */
using UnityEngine;

public class IAPCubeItem : ScriptableObject
{
  [SerializeField] public string cubeInfo;
  [SerializeField] public int idCube;
  [SerializeField] public int numberCube;

  [SerializeField] public int priceCoin;
  [SerializeField] public string idIAP;
}
