/*
 * Fills a paused weapon-pick panel. OnEnable stops time, puts the character's special gun into
 * slot 3, drops the gun the player currently holds and hands the remaining items in order to the
 * equip buttons. Those items are priced by checkpoint in normal levels and are free in special
 * modes. Escape or Close plays the disappear animation, and Disappear restores time and hides the
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Tools;

public class PanelEquipWeapon : MonoBehaviour
{

    public ShopItem[] items;
    public ShopItem[] itemSpecial;
    public float[] priceConfig;
    public ButtonEquipItem[] buttonEquip;

    public PlayerBulletStorage playerBullet;//use this to compare current gun 
    List<ShopItem> listShopItem = new List<ShopItem>();
    ShopItem itemGeneral;

    void Awake()
    {
        // Captured once in Awake, before any OnEnable overwrites slot 3.
        itemGeneral = items[3];
    }

    void OnEnable()
    {
        Time.timeScale = 0;
        playerBullet = FindObjectOfType<PlayerBulletStorage>();
        //special gun
        if (Context.currentCharacter == 2)
        {
            // Characters 2, 3, 5, 6, 7 and 8 put their own special gun in slot 3; the others get
            // back the gun slot 3 first held.
            items[3] = itemSpecial[0];
        }
        else if (Context.currentCharacter == 3)
        {
            items[3] = itemSpecial[1];
        }
        else if (Context.currentCharacter == 5)
        {
            items[3] = itemSpecial[2];
        }
        else if (Context.currentCharacter == 6)
        {
            items[3] = itemSpecial[3];
        }
        else if (Context.currentCharacter == 7)
        {
            items[3] = itemSpecial[4];
        }
        else if (Context.currentCharacter == 8)
        {
            items[3] = itemSpecial[5];
        }
        else
        {
            items[3] = itemGeneral;
        }
        //general config
        listShopItem.Clear();
        for (int i=0; i< items.Length; i++)
        {
            // The current weapon index is compared as text, so item ID "2" matches index 2 and
            // that item is left out.
            if (!items[i].ID.Equals(playerBullet.currentWeaponIndex + string.Empty))
            {
                listShopItem.Add(items[i]);
            }
        }
            
        if (LevelManager.Instance.levelConfig.IsEndless || LevelManager.Instance.levelConfig.isFighting || LevelManager.Instance.levelConfig.isSurvival)
        {
            for (int i=0; i<buttonEquip.Length; i++)
            {
                // Buttons take list entries by position, so the list needs at least as many
                // entries as there are buttons.
                buttonEquip[i].setData(listShopItem[i], 0);
            }
        }
        else 
        {
            //update item
            for (int i=0; i<buttonEquip.Length; i++)
            {
                // The price is looked up by checkpoint: checkpoint 1 uses priceConfig[1] for every
                // button.
                buttonEquip[i].setData(listShopItem[i], priceConfig[LWDataManager.CurrentCheckpoint(Context.land, Context.level)]);
            }
        }
    }

	// Use this for initialization
	void Start ()
    {
		
	}

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Close();
        }
    }

    public void Disappear()
    {
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    public void Close()
    {
        GetComponent<Animator>().Play("Disappear", 0);
    }
}
