using System;
using System.Linq;
using UnityEngine;
using UniRx;
using DG.Tweening;
using MoreMountains.CorgiEngine;
using Xunit;

public class MenuTests : SceneTest
{
    // The menu after its first frames, Home's intro clip ended.
    static MenuScene Menu()
    {
        var menu = new MenuScene();
        Host.Run(0.2f);
        menu.home.OnAppear();
        return menu;
    }

    // Another scene is loaded: this one ends, the menu starts again (saves and Context kept).
    static MenuScene Reload()
    {
        Assert.Empty(Host.Exceptions);
        Host.Reset();
        return Menu();
    }

    static void Escape()
    {
        Host.PressKey(KeyCode.Escape);
        Host.Step(1 / 60f);
    }

    // The intro scene: its text and image tweens wait hidden until the clip's EndAnimation.
    static IntroController Intro()
    {
        var root = new GameObject("Contra_Intro");
        root.SetActive(false);
        var intro = MenuScene.Add<IntroController>("IntroController", root);
        intro.text = MenuScene.Add<DOTweenAnimation>("Text", root, false);
        intro.image = MenuScene.Add<DOTweenAnimation>("Image", root, false);
        intro.text.enabled = intro.image.enabled = false;
        intro.eyeObj = MenuScene.Node("Eye", root, false);
        intro.timeOut = 1;
        intro.lengthAppear = 0.1f;
        intro.soundHit = MenuScene.Clip("hit");
        root.SetActive(true);
        return intro;
    }

    [Fact]
    public void J1_HomeButtonsOpenPanelsAndClosingOrEscapeReturns()
    {
        LWDataManager.SetShowIntro();
        LWDataManager.SetFirstPlay();
        var menu = Menu();
        var home = menu.home;
        foreach (var (click, panel) in new (Action, BaseSubPanel)[] {
            (home.OnClickShop, menu.shop), (home.OnClickInapp, menu.shop), (home.OnClickCredits, menu.credits) })
        {
            click();
            Assert.Equal("DisAppear", home.GetComponent<Animator>().playedState);
            home.OnDisappear();
            Assert.True(panel.gameObject.activeSelf);
            Assert.False(home.gameObject.activeSelf);

            panel.OnAppear();
            if (panel == menu.shop) menu.shop.OnClickExit();
            else Escape(); // MainMenuScene hands it to the credits
            panel.OnDisappear();
            Assert.True(home.gameObject.activeSelf);
            Assert.False(panel.gameObject.activeSelf);
            Assert.False(Context.CanPopPanel());
            home.OnAppear();
        }

        // Home's Escape closes the what's new, then the gift, else asks to quit; Yes quits.
        menu.whatNew.Show();
        Escape();
        Assert.False(menu.whatNew.gameObject.activeSelf);
        home.ShowDailyReward();
        Escape();
        Assert.False(menu.gift.gameObject.activeSelf);
        Assert.False(menu.confirm.gameObject.activeSelf);
        Escape();
        Assert.Equal("Are you sure to quit?", menu.confirm.textMessage.text);
        Assert.False(Logged("Application.Quit"));
        menu.confirm.OnClickYes();
        Assert.True(Logged("Application.Quit"));

        home.OnClickPlay();
        home.OnDisappear();
        Assert.True(menu.map.gameObject.activeSelf);
        Assert.True(Context.CanPopPanel());
    }

    [Fact]
    public void J2_SoundToggleSwitchesBothSavesAndIsReadBack()
    {
        var menu = Menu();
        var sound = SoundManager.Instance;
        menu.soundToggle.isOn = false;
        Assert.False(sound.MusicOn || sound.SfxOn || DataManager.GetMusic());
        Assert.True(sound.MusicPaused);
        menu.soundToggle.isOn = true;
        Assert.True(sound.MusicOn && sound.SfxOn && DataManager.GetMusic());
        Assert.False(sound.MusicPaused);

        menu.soundToggle.isOn = false;
        menu = Reload();
        Assert.False(menu.soundToggle.isOn);
        Assert.False(SoundManager.Instance.MusicOn || SoundManager.Instance.SfxOn);
    }

    [Fact]
    public void J3_FirstPlayGoesThroughIntroAndTutorialThenMap()
    {
        var menu = Menu();
        menu.home.OnClickPlay();
        Assert.True(Logged("SceneManager.LoadScene Contra_Intro"));
        Assert.Empty(Host.Exceptions);
        Host.Reset();
        Intro().CloseIntro();
        Assert.True(Logged("SceneManager.LoadScene Tutorials"));

        menu = Reload();
        menu.home.OnClickPlay();
        menu.home.OnDisappear();
        Assert.True(menu.map.gameObject.activeSelf);
    }

    [Fact]
    public void J4_SplashPulsesButtonsThenReadyShowsNotesThenGift()
    {
        var menu = Menu();
        var splash = menu.splash;
        var buttons = new[] { splash.buttonPlay, splash.buttonLeaderboard, splash.buttonAchievement, splash.buttonShop,
            splash.buttonSound, splash.buttonRate, splash.buttonCredits, splash.buttonReward };
        splash.ShowButton();
        Host.Run(0.15f);
        Assert.InRange(splash.buttonShop.transform.localScale.x, 1.05f, 1.2f);
        Assert.DoesNotContain(buttons, b => b.GetComponent<Animator>().enabled);

        Host.Run(0.2f);
        Assert.All(buttons, b => Assert.True(b.GetComponent<Animator>().enabled));
        Assert.True(menu.whatNew.gameObject.activeSelf);
        Assert.False(menu.gift.gameObject.activeSelf);
        menu.whatNew.OnClickClose();
        Assert.True(menu.gift.gameObject.activeSelf);
    }

    [Fact]
    public void J6_CoinBarShowsGoldAndFollowsCoinMessagesUntilDestroyed()
    {
        LWDataManager.AddGolds(250);
        var menu = Menu();
        Assert.Equal("250", menu.coinText.text);
        LWDataManager.AddGolds(50);
        MessageBroker.Default.Publish(new ShopMessages.CoinMessage());
        Assert.Equal("300", menu.coinText.text);

        UnityEngine.Object.Destroy(menu.coinBar.gameObject);
        LWDataManager.AddGolds(1);
        MessageBroker.Default.Publish(new ShopMessages.CoinMessage());
        Assert.Equal("300", menu.coinText.text);
    }

    [Fact]
    public void J11_ScoresReportedAndSocialAndRateButtons()
    {
        LWDataManager.AddGolds(500);
        PlayerPrefs.SetInt("passedLevel_0_0", 1);
        PlayerPrefs.SetInt("checkpoint_2_2", 2);
        var menu = Menu();
        Assert.True(Logged("Social.ReportScore 500 to YOUR_LEADERBOARD_GOLD_ID"));
        Assert.True(Logged("Social.ReportScore 7 to YOUR_LEADERBOARD_STAGE_ID"));

        menu.home.OnClickLeaderboard();
        menu.home.OnClickAchievement();
        menu.home.OnclickLinkRate();
        Assert.True(Logged("Social.ShowLeaderboardUI"));
        Assert.True(Logged("Social.ShowAchievementsUI"));
        Assert.True(Logged("Analytics: rate"));
        Assert.True(Logged("Application.OpenURL market://details?id=com.example.game"));
    }

    [Fact]
    public void J12_IntroEyeBlinksOnUnscaledTimeAfterEndAnimation()
    {
        Time.timeScale = 0; // left so by the screen before
        var intro = Intro();
        Host.Run(0.5f, 0.01f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(intro.eyeObj.activeSelf);

        intro.EndAnimation();
        Assert.True(intro.text.isActiveAndEnabled && intro.image.isActiveAndEnabled);
        Time.timeScale = 0;
        // timeOut shown, then hidden, shown, hidden for lengthAppear each, and again.
        foreach (var (seconds, shown) in new[] { (0.5f, true), (0.55f, false), (0.1f, true), (0.1f, false), (0.1f, true), (1.06f, false) })
        {
            Host.Run(seconds, 0.01f);
            Assert.Equal(shown, intro.eyeObj.activeSelf);
        }
        intro.PlaySoundHit();
        Assert.True(Logged("SoundManager: sfx hit"));
    }

    [Fact]
    public void EscapeIsIgnoredWhileAPanelAnimates()
    {
        var menu = Menu();
        menu.home.OnClickCredits();
        Escape(); // Home is closing
        Assert.False(menu.confirm.gameObject.activeSelf);
        menu.home.OnDisappear();
        Escape(); // the credits are opening
        Assert.Null(menu.credits.GetComponent<Animator>().playedState);
        menu.credits.CompletedAnimation();
        Escape();
        Assert.Equal("DisAppear", menu.credits.GetComponent<Animator>().playedState);
        menu.credits.OnDisappear();
        Escape(); // Home is opening
        Assert.False(menu.confirm.gameObject.activeSelf);
        menu.home.OnAppear();
        Escape();
        Assert.True(menu.confirm.gameObject.activeSelf);
    }

    [Fact]
    public void ClosingAPanelPopsTheStackElseGoesToMapOrHome()
    {
        var menu = Menu();
        // The map's buttons (its script is not among these sources) publish these messages.
        foreach (var (open, panel, whenEmpty) in new (Action, BaseSubPanel, BaseSubPanel)[] {
            (() => MessageBroker.Default.Publish(new MainMenuMessages.MissionPanelMessage()), menu.mission, menu.map),
            (() => MessageBroker.Default.Publish(new MainMenuMessages.BoxesPanelMessage()), menu.boxes, menu.map),
            (() => MessageBroker.Default.Publish(new MainMenuMessages.CreditsPanelMessage()), menu.credits, menu.home) })
            foreach (bool stacked in new[] { false, true })
            {
                if (stacked) Context.PushPanel(PanelEnum.Home);
                menu.home.gameObject.SetActive(false); // the opener has closed
                menu.map.gameObject.SetActive(false);
                open();
                panel.OnAppear();
                Escape();
                panel.OnDisappear();
                Assert.False(panel.gameObject.activeSelf);
                Assert.True((stacked ? menu.home : whenEmpty).gameObject.activeSelf);
                Assert.False((stacked || whenEmpty == menu.home ? (BaseSubPanel)menu.map : menu.home).gameObject.activeSelf);
                Assert.False(Context.CanPopPanel());
            }
    }

    [Fact]
    public void PlayGoesToIntroThenTutorialThenMapAndIntroClosesToMenuMap()
    {
        var menu = Menu();
        menu.home.OnClickPlay();
        menu.home.OnClickPlay();
        Assert.Equal(new[] { "SceneManager.LoadScene Contra_Intro", "SceneManager.LoadScene Tutorials" },
            Host.Logs.Where(l => l.StartsWith("SceneManager")));
        menu.home.OnClickPlay();
        menu.home.OnDisappear();
        Assert.True(menu.map.gameObject.activeSelf);

        Intro().CloseIntro();
        Assert.True(Logged("SceneManager.LoadScene Contra_MainMenu"));
        menu = Reload();
        Assert.True(menu.map.gameObject.activeSelf);
        Assert.False(menu.home.gameObject.activeSelf);
        Assert.False(Context.isShowLevel);
    }

    [Fact]
    public void ReadyShowsNotesOncePerVersionAndLogsTwicePlayOnce()
    {
        var menu = Menu();
        menu.home.Ready();
        Assert.Equal(Config.versionCode, LWDataManager.LastVersionCode());
        menu.whatNew.OnClickClose();
        menu.gift.OnClickReward();
        menu.gift.CloseCurrentBox();

        menu = Reload();
        menu.home.Ready();
        menu.home.Ready();
        Assert.False(menu.whatNew.gameObject.activeSelf);
        Assert.False(menu.gift.gameObject.activeSelf);
        Assert.Single(Host.Logs, l => l.Contains("Analytics: play_twice_per_day"));
    }
}
