/*
 * Shop panel with three tabs, each made of a toggle and a scroll view that share an index.
 * OnEnable opens the character tab or the coin tab when Context requests it, then clears that
 * request. Exit and escape first close an open character detail or reward panel. Otherwise they
 * set onClosePanel and play the disappear animation; the callback returns to the previous menu
 * panel outside a match, or re-shows the switch panel inside one.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
public class MenuShopController : BaseSubPanel
{
    [SerializeField] [Header("UI References")]
    GameObject[] shopScrollview;

    [SerializeField] Toggle[] tabToggle;
    [SerializeField] GameObject rewardPanel;
    public PanelCharacterItem panelCharacterItem;
    public CharacterShopItem[] characterShopItems;

    public void OnToggleValueChange(int index)
    {
        // Toggles and scroll views must share indexes; going by OnEnable, index 0 is the coin tab
        // and index 1 the character tab.
        shopScrollview[index].SetActive(tabToggle[index].isOn);
    }
    protected override void OnEnable()
    {
        
        base.OnEnable();

        // Both flags are checked in turn, so when both are set the coin tab wins because its block
        // runs last.
        if (Context.isShowTabCharacter)
        {
            tabToggle[1].isOn = true;
            tabToggle[0].isOn = false;
            tabToggle[2].isOn = false;
            shopScrollview[0].SetActive(false);
            shopScrollview[1].SetActive(true);
            shopScrollview[2].SetActive(false);
            Context.isShowTabCharacter = false;
        }
        if (Context.isShowTabCoin)
        {
            tabToggle[1].isOn = false;
            tabToggle[0].isOn = true;
            tabToggle[2].isOn = false;
            shopScrollview[0].SetActive(true);
            shopScrollview[1].SetActive(false);
            shopScrollview[2].SetActive(false);
            Context.isShowTabCoin = false;
        }
    }
    public void OnClickExit()
    {
        // An open character detail or an active reward panel counts as an overlay; both cases call
        // HideCharacterDetail instead of leaving the shop.
        if ( panelCharacterItem.isShowCharacter || rewardPanel.activeInHierarchy)
        {
            panelCharacterItem.HideCharacterDetail();
        }
        else
        {
            if(!Context.isIngame)
            {
               // Outside a match, the callback pops the previous panel from Context's stack and
               // pushes it as a message, or publishes the home panel message when nothing can be
               // popped.
               onClosePanel = ()=>
               { 
                       if(Context.CanPopPanel())
                       {
                           PanelEnum panelEnum = Context.PopPanel();
                           Context.PushMessage(panelEnum);
                       }else{
                             MessageBroker.Default.Publish(new MainMenuMessages.HomePanelMessage());
                       }
                       

               };
            }
            else
            {
                // Inside a match, the callback only re-activates the GUI switch panel, and only
                // when Context.isOpenSwitch is set.
                onClosePanel = ()=> 
                {
                    if(Context.isOpenSwitch){
                        Singleton<GUIManager>.Instance.panelSwitch.SetActive(true);
                    }
                };
            };
            PlayDisAppear();
        }
    }
    /// <summary>
    /// Returns true only when nothing is open over the shop; it hides an open character detail, so
    /// one escape closes only the detail.
    /// </summary>
    bool CanExit()
    {
        // An active reward panel blocks the exit without hiding anything.
        if(panelCharacterItem.detail.panelReward.isActiveAndEnabled)
        {
            
            return false;
        }
        if (panelCharacterItem.isShowCharacter)
        {
            panelCharacterItem.HideCharacterDetail();
            
            return false;
        }

        return true;
    }

    public override bool OnPressEscape()
    {
        // While isRuning is set, escape is ignored.
        if(isRuning)
        {

            return false;
        }
        if (!CanExit()) return false;
        OnClickExit();
        // Every path returns false.
        return false;
    }

    public void UpdateUI()
    {
        // Null slots in characterShopItems are skipped.
        for (int i = 0; i < characterShopItems.Length; i++)
        {
            if (characterShopItems[i] != null)
            {
                characterShopItems[i].UpdateState();
            }
        }
    }
}
