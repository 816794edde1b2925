/*
 * Hosts the main menu's sub-panels and switches between them on UniRx MessageBroker messages, one
 * message type per panel. Awake initializes Context and plays the home intro once. Start
 * subscribes the handlers, starts the music, resets the panel stack, opens any panel requested
 * through Context flags, reports two leaderboard scores and preloads a reward video. Each Show
 * method activates a panel and records it as _currentSubPanel, which Escape presses go to.
 */
using UnityEngine;
using UniRx;
using MoreMountains.CorgiEngine;

public class MainMenuScene : BaseScene
{
    [Header("UI References")]
    [SerializeField]
    private BaseSubPanel HomePanel;
    [SerializeField]
    private BaseSubPanel UpgradePanel;
    [SerializeField]
    private BaseSubPanel ShopPanel;
    [SerializeField]
    private BaseSubPanel SelectMapPanel;
    [SerializeField]
    private BaseSubPanel CreditsPanel;

    [SerializeField]
    private GameObject darkPanel;

    [SerializeField]
    private BaseSubPanel MissionPanel;

    [SerializeField]
    private BaseSubPanel BoxesPanel;



    /// <summary>
    /// Panel that Escape presses are forwarded to. The Show methods set it but never deactivate the
    /// panel it pointed to before.
    /// </summary>
    BaseSubPanel _currentSubPanel;

    /// <summary>
    /// Lets OnDestroy dispose every subscription at once; MessageBroker.Default is static and would
    /// otherwise keep calling this scene's handlers after it is destroyed.
    /// </summary>
    CompositeDisposable subsriptions;

    [Header("Sound & Music")]
    public AudioClip musicBackground;

    private void Awake()
    {
        Context.Init();
        // The intro plays only while Context.isShowIntro is false. Invoke finds DisableDarkPanel
        // by name, so renaming that method silently breaks the delayed call.
        if (!Context.isShowIntro)
        {
            HomePanel.GetComponent<Animator>().Play("Intro", 0);
            Context.isShowIntro = true;
            Invoke("DisableDarkPanel", 0.1f);
        }
        else
            DisableDarkPanel();

        var time = Context.getCurrentTime();
    }

    private void Start()
    {
        subsriptions = new CompositeDisposable();
        //main
        subsriptions.Add(MessageBroker.Default.Receive<MainMenuMessages.HomePanelMessage>()
            .Subscribe(HandleHomePanelMessage));
        //upgrade
        subsriptions.Add(MessageBroker.Default.Receive<MainMenuMessages.UpgradePanelMessage>()
            .Subscribe(HandleUpgradePanelMessage));
        //shop
        subsriptions.Add(MessageBroker.Default.Receive<MainMenuMessages.ShopPanelMessage>()
            .Subscribe(HandleShopPanelMessage));

        //map
        subsriptions.Add(MessageBroker.Default.Receive<MainMenuMessages.MapPanelMessage>()
            .Subscribe(HandleMapPanelMessage));

        subsriptions.Add(MessageBroker.Default.Receive<MainMenuMessages.CreditsPanelMessage>()
            .Subscribe(HandleCredisPanelMessage));
        subsriptions.Add(MessageBroker.Default.Receive<MainMenuMessages.MissionPanelMessage>()
            .Subscribe(HandleMissionPanelMessage));

        subsriptions.Add(MessageBroker.Default.Receive<MainMenuMessages.BoxesPanelMessage>()
            .Subscribe(HandleBoxesPanelMessage));
        if (musicBackground != null)
            SoundManager.Instance.PlayBackgroundMusic(musicBackground);

        // Resets the stack that panels push to and pop from, with Home as the starting panel.
        Context.InitStack();
        Context.isIngame = false;
        _currentSubPanel = HomePanel;

        // The three flags are checked in this order and each is cleared after use. If several are
        // set, each requested panel is activated and the last one decides _currentSubPanel.
        if (Context.isShowUpgrade)
        {
            HomePanel.gameObject.SetActive(false);
            ShowUpgrade();
            Context.isShowUpgrade = false;
            PlayerPrefs.SetString("isShowUpgrade", "true");
        }
        
        if (Context.isShowLevel)
        {
            HomePanel.gameObject.SetActive(false);
            ShowMap();
            Context.isShowLevel = false;
        }

        if (Context.isShowShop)
        {
            HomePanel.gameObject.SetActive(false);
            ShowShop();
            Context.isShowShop = false;
        }

        Social.ReportScore(LWDataManager.GetGolds(), "YOUR_LEADERBOARD_GOLD_ID", (bool result) =>
        {
        });

        // Counts passed checkpoints over 3 worlds, 3 levels and 5 checkpoints each, so the stage
        // score ranges from 0 to 45.
        int roundPassed = 0;

        for ( int w = 0; w < 3; w++)
                for (int l = 0; l < 3; l++)
                    for (int p = 0; p < 5; p++) {
                        if (LWDataManager.PassedCheckpoint(w, l, p))
                            roundPassed++;
                    }
        Social.ReportScore(roundPassed, "YOUR_LEADERBOARD_STAGE_ID", (bool result) =>
        {
        });

        AdmobAds.Instance.RequestRewardVideo();
    }

    void DisableDarkPanel()
    {
        darkPanel.SetActive(false);
    }
    private void OnDestroy()
    {
        subsriptions.Dispose();
    }

    private void ShowHome()
    {
        _currentSubPanel = HomePanel;
        HomePanel.gameObject.SetActive(true);
    }

    private void ShowUpgrade()
    {
        _currentSubPanel = UpgradePanel;
        UpgradePanel.gameObject.SetActive(true);

    }
    private void ShowShop()
    {
        _currentSubPanel = ShopPanel;
        ShopPanel.gameObject.SetActive(true);
    }

    private void ShowMap()
    {
        _currentSubPanel = SelectMapPanel;
        SelectMapPanel.gameObject.SetActive(true);
    }

    private void ShowCredits()
    {
        _currentSubPanel = CreditsPanel;
        CreditsPanel.gameObject.SetActive(true);

    }

    void ShowMission()
    {
        _currentSubPanel = MissionPanel;
        MissionPanel.gameObject.SetActive(true);
    }

    void ShowBoxes() {
        _currentSubPanel = BoxesPanel;
        BoxesPanel.gameObject.SetActive(true);
    }
    protected override void OnPause()
    {
    }

    protected override void OnResume()
    {
    }

    protected override void OnPressEscape()
    {
        // A sub-panel returns true when it accepted Escape, for example by closing, and tracking
        // then falls back to HomePanel. HomePanel itself returns true after showing the quit
        // dialog, which leaves the value unchanged.
        if (_currentSubPanel != null && _currentSubPanel.OnPressEscape())
        {
            if (_currentSubPanel != HomePanel)
            {
                _currentSubPanel = HomePanel;
            }

        }

    }

    public void HandleHomePanelMessage(MainMenuMessages.HomePanelMessage msg)
    {
        ShowHome();
    }
    public void HandleUpgradePanelMessage(MainMenuMessages.UpgradePanelMessage msg)
    {
        ShowUpgrade();
    }

    public void HandleShopPanelMessage(MainMenuMessages.ShopPanelMessage msg)
    {
        ShowShop();
    }

    public void HandleMapPanelMessage(MainMenuMessages.MapPanelMessage msg)
    {
        ShowMap();
    }

    public void HandleCredisPanelMessage(MainMenuMessages.CreditsPanelMessage msg)
    {
        ShowCredits();
    }

    public void HandleMissionPanelMessage(MainMenuMessages.MissionPanelMessage msg)
    {
        ShowMission();
    }

    public void HandleBoxesPanelMessage(MainMenuMessages.BoxesPanelMessage msg)
    {
        ShowBoxes();
    }
}
