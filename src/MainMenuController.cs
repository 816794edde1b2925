/*
 * Drives the home menu: it keeps the sound toggle in line with the saved music setting and sends
 * Play to the intro level, the tutorial or the map. Map, Shop and Credits are reached by pushing
 * Home onto Context's panel stack and storing, in onClosePanel, the message MainMenuScene reacts
 * to, before PlayDisAppear is called. Ready opens the start-up popups: the what's-new box for a
 * newer version code, and the daily gift.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using MoreMountains.CorgiEngine;
public class MainMenuController : BaseSubPanel
{

    [SerializeField]
    private Toggle toggleSound;

    [SerializeField]
    private int clickCount = 0;
    [SerializeField]
    private DailyGiftPanel dailygiftPanel;

    [SerializeField]
    private WhatNew whatNew;

    /// <summary>
    /// Reads the saved flag each time the panel becomes active, not once, so the toggle always
    /// reflects the stored value.
    /// </summary>
    private void OnEnable()
    {
        toggleSound.isOn = DataManager.GetMusic();
    }
    /// <summary>
    /// One switch controls both music and sound effects; the choice is saved, and the current track
    /// is paused or resumed rather than restarted.
    /// </summary>
    public void OnToggleSound(bool isOn)
    {
        if (isOn)
        {
            SoundManager.Instance.MusicOn = true;
            SoundManager.Instance.SfxOn = true;
            DataManager.SetMusic(true);
            SoundManager.Instance.UnPauseMusic();

        }
        else
        {
            SoundManager.Instance.MusicOn = false;
            SoundManager.Instance.SfxOn = false;
            DataManager.SetMusic(false);
            SoundManager.Instance.PauseMusic();
        }
    }

    public void OnClickPlay()
    {
        // The checks run in order, and each flag is set before the level loads. A new player goes
        // to "Contra_Intro" first, to "Tutorials" on the next Play while IsFirstPlay holds, and
        // only after that to the map.
        if (!LWDataManager.isShowIntro())
        {
            LWDataManager.SetShowIntro();
            LevelManager.Instance.GotoLevel("Contra_Intro");
        }
        else if (LWDataManager.IsFirstPlay())
        {
            LWDataManager.SetFirstPlay();
            LevelManager.Instance.GotoLevel("Tutorials");
        }
        else
        {
            Context.PushPanel(PanelEnum.Home);
            // MainMenuScene answers MapPanelMessage by activating SelectMapPanel.
            onClosePanel = () =>
            {
                MessageBroker.Default.Publish(new MainMenuMessages.MapPanelMessage());
            };
            PlayDisAppear();
        }
    }

    public void OnClickLeaderboard()
    {
        Context.ShowLeaderBoard();
    }

    public void OnClickAchievement()
    {
        Context.ShowAchievement();
    }

    public void OnClickShop()
    {
        Context.PushPanel(PanelEnum.Home);
        onClosePanel = () =>
        {
            MessageBroker.Default.Publish(new MainMenuMessages.ShopPanelMessage());
        };
        PlayDisAppear();
    }
    public void OnClickInapp()
    {
        Context.PushPanel(PanelEnum.Home);
        onClosePanel = () =>
        {
            MessageBroker.Default.Publish(new MainMenuMessages.ShopPanelMessage());
        };
        PlayDisAppear();
    }
    public void Ready()
    {
        
        // The stored code is updated first, so the box appears once per new version. The daily
        // checks move into OnCloseBox so that they run when the box reports closing.
        if (LWDataManager.LastVersionCode() < Config.versionCode)
        {
            LWDataManager.SetLastVersionCode();
            whatNew.OnCloseBox = () =>
            {
                // Context.openedReward limits the automatic gift to one showing. Context.openGame
                // limits the play-twice event to one log, sent only when the gift day has not
                // rolled over.
                if (dailygiftPanel.IsNewDay() && !Context.openedReward)
                {
                    
                    Context.openedReward = true;
                    dailygiftPanel.Show();
                }
                if (!dailygiftPanel.IsNewDay() && !Context.openGame)
                {
                    Analytics.LogPlayTwicePerDay();
                    Context.openGame = true;
                }
                
            };
            whatNew.Show();
        }
        else
        {
            
            if (dailygiftPanel.IsNewDay() && !Context.openedReward)
            {
                Context.openedReward = true;
                dailygiftPanel.Show();
            }
            if (!dailygiftPanel.IsNewDay() && !Context.openGame)
            {
                Analytics.LogPlayTwicePerDay();
                Context.openGame = true;
            }
            
        }
    }


    public void ShowDailyReward() {
        dailygiftPanel.Show();
    }

    public void OnClickCredits()
    {
        Context.PushPanel(PanelEnum.Home);
        onClosePanel = () =>
        {
            MessageBroker.Default.Publish(new MainMenuMessages.CreditsPanelMessage());
        };
        PlayDisAppear();
    }
    public void OnclickLinkRate()
    {
        Analytics.LogRate();
        Application.OpenURL("market://details?id=com.example.game");
    }
    /// <summary>
    /// Returns true only when the quit dialog is shown. While animating, or after closing an open
    /// popup, it returns false.
    /// </summary>
    public override bool OnPressEscape()
    {
        if (isRuning)
            return false;

        if (whatNew.isActiveAndEnabled)
        {
            whatNew.gameObject.SetActive(false);
            return false;
        }

        if(dailygiftPanel.isActiveAndEnabled)
        {
            dailygiftPanel.gameObject.SetActive(false);
            return false;
        }
        Context.Confirm.AddMessageYesNo("Are you sure to quit?",
           (e) =>
           {
               Application.Quit();
           }, null, null, null, "Yes", "No", false);

        return true;
    }

    public void OnClickTitle()
    {
    }
}
