/*
 * Asset describing a playable character: Spine skeleton data, coin price, skill text and sprite,
 * character id, and a gun name that defaults to gun4.
 */
using UnityEngine;
using Spine.Unity;
public class CharacterItem : ScriptableObject
{
  public string name;
  public SkeletonDataAsset dataAsset;
  public int priceCoin;
  public string skillName;
  public string skillDescription;
  public Sprite spriteSkill;

  public int characterID;

  public string gunName = "gun4";
}
