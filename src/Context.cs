using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using MoreMountains.Tools;

public enum PanelEnum
{
    Home,
    Upgrade
}

// State shared across scenes for one run: one-shot flags telling the next scene what to open, the
// level in play, the menu's panel stack and the shared dialogs.
public static class Context
{
    public static bool isShowLevel;
    public static bool isShowIntro;
    public static bool isShowUpgrade;
    public static bool isShowShop;
    public static bool isIngame;
    public static bool openedReward;
    public static bool openGame;
    public static bool isShowTabCharacter;
    public static bool isShowTabCoin;
    public static bool isOpenSwitch;
    public static bool isShowQuickMap;
    public static bool isShowUnityAds;

    public static int land;
    public static int level;
    public static int currentCharacter { get; set; }
    public static Texture2D textureLastscene;

    static bool initialized;
    static readonly Stack<PanelEnum> panelStack = new Stack<PanelEnum>();

    public static ConfirmBox Confirm
    {
        get { return Singleton<ConfirmBox>.Instance; }
    }

    public static NotificationBox Notification
    {
        get { return Singleton<NotificationBox>.Instance; }
    }

    // Runs its body once per run of the game.
    public static void Init()
    {
        if (initialized)
        {
            return;
        }
        initialized = true;
        currentCharacter = LWDataManager.currentCharacter;
    }

    public static DateTime getCurrentTime()
    {
        return UnbiasedTime.Instance.Now();
    }

    public static void InitStack()
    {
        panelStack.Clear();
    }

    public static void PushPanel(PanelEnum panel)
    {
        panelStack.Push(panel);
    }

    public static PanelEnum PopPanel()
    {
        return panelStack.Pop();
    }

    public static bool CanPopPanel()
    {
        return panelStack.Count > 0;
    }

    // Publishes the message that makes the main menu show that panel.
    public static void PushMessage(PanelEnum panel)
    {
        switch (panel)
        {
            case PanelEnum.Home:
                MessageBroker.Default.Publish(new MainMenuMessages.HomePanelMessage());
                break;
            case PanelEnum.Upgrade:
                MessageBroker.Default.Publish(new MainMenuMessages.UpgradePanelMessage());
                break;
        }
    }

    public static void ShowLeaderBoard()
    {
        Social.ShowLeaderboardUI();
    }

    public static void ShowAchievement()
    {
        Social.ShowAchievementsUI();
    }
}
