/*
 * Runs the in-game character switch panel. OnEnable flags the switch as open, reads the current
 * player's weapon index and refreshes every switch button. ShowPopupSwitch hands the current and
 * chosen character ids to the confirm panel, and the shop methods close this panel and open the
 * shop on the coin or character tab.
 */
using UnityEngine;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;

public class PanelSwitchCharacter : MonoBehaviour
{
    public PanelConfirmSwitchCharacter panelConfirm;
    public PanelWeaponController panelWeapon;
    public ObjectSwitchCharacter objectSwitch;
    public ButtonSwitchCharacter[] buttonSwitches;
    int currentWeaponIndex; 

	// Use this for initialization
	void Start ()
    {
		
	}

    void OnEnable()
    {
        Context.isOpenSwitch = true;
        currentWeaponIndex = PersistentSingleton<GameManager>.Instance.Player.PlayerTransform.GetComponent<PlayerBulletStorage>().currentWeaponIndex;
        for (int i = 0; i < buttonSwitches.Length; i++)
        {
            buttonSwitches[i].OnEnable();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            gameObject.SetActive(false);
            ResetTimeScale();
        }
    }

    public void ShowPopupSwitch(int idCharacter)
    {
        //update confirm
        panelConfirm.SetupData(LWDataManager.currentCharacter, idCharacter);
        panelConfirm.gameObject.SetActive(true);
    }

    public void OpenIAP()
    {
        gameObject.SetActive(false);
        Context.isShowTabCharacter = false;
        Context.isShowTabCoin = true;
        GUIManager.Instance.panelShop.SetActive(true);
    }

    public void OpenCharacterShop()
    {
        // The panel switches to the character tab only if the player answers yes.
        Context.Confirm.AddMessageYesNo("Do you want to go to shop to get this character?",
            delegate(object e) 
            {
            gameObject.SetActive(false);
            Context.isShowTabCharacter = true;
            Context.isShowTabCoin = false;
            GUIManager.Instance.panelShop.SetActive(true);
            });
    }

    /// <summary>
    /// The time scale is always reset, but the pause flag and objectSwitch's open flag are cleared
    /// only when objectSwitch is assigned.
    /// </summary>
    public void ResetTimeScale()
    {
        Time.timeScale = 1;
        if (objectSwitch != null)
        {
            objectSwitch.isOpen = false;
            PersistentSingleton<GameManager>.Instance.Paused = false;
        }
    }
}
