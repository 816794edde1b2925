/*
 * Runs the game-over panel. Awake fixes the coin price of a revive, OnEnable decides which revive
 * buttons to show and whether a coin hint may appear, and Update counts down to that hint while
 * mirroring the gold total. A revive by gold or by a finished rewarded ad goes through Continue.
 * Disable restores the player's health, respawns them and unpauses the game. priceReborn,
 * canRebornByAds and canShowHint are shared between these handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;

public class PanelDieController : MonoBehaviour
{
    public Image imageDie;
    public int startCoin = 50;
    public Camera playerCam;
    public Text coinText;
    Animator animator;
    public Button buttonAds;
    public Text textCoinReborn;
    public GameObject panelNotEnoughMoney, panelNotEnoughTicket;
    public GameObject panelHintCoin;
    public GameObject objectVIP;
    public Button buttonPayCoin, buttonClose;
    int indexDie;
    private int priceReborn;
    bool canShowHint;
    private float timeOut;
    bool isDiscount;

    /// <summary>
    /// Cleared when an ad revive is started and set again after a coin revive, so OnEnable offers
    /// the ad button at most once between coin revives.
    /// </summary>
    private bool canRebornByAds = true; 

    void Awake()
    {
        animator = GetComponent<Animator>();

        if (!LevelManager.Instance.levelConfig.IsEndless && !LevelManager.Instance.levelConfig.isFighting && !LevelManager.Instance.levelConfig.isSurvival)
        {
            // In normal levels the price grows with the checkpoint: startCoin 50 at checkpoint 2
            // costs 50 × 3 = 150 gold; endless, fighting and survival modes cost 1.
            priceReborn = startCoin * (LWDataManager.CurrentCheckpoint(Context.land, Context.level) + 1);

        }
        else
        {
            priceReborn = 1;
        }
        //discount
        if (LWDataManager.IsDiscount())
        {
            // The integer cast truncates the half: 150 becomes 75, and 1 becomes 0.
            priceReborn = (int) (priceReborn * 0.5f);
            isDiscount = true;
            if (objectVIP != null)
            {
                objectVIP.SetActive(true);
            }
        }
    }

	// Use this for initialization
	void Start ()
    {
		
	}

    /// <summary>
    /// Revive options and the hint are set up only for normal levels, while the interstitial at the
    /// end is shown in every mode.
    /// </summary>
    void OnEnable()
    {
        if (!LevelManager.Instance.levelConfig.IsEndless && !LevelManager.Instance.levelConfig.isFighting && !LevelManager.Instance.levelConfig.isSurvival)
        {
            canShowHint = true;
            panelHintCoin.SetActive(false);
            timeOut = 60;
            if (buttonAds != null)
            {
                buttonAds.gameObject.SetActive(true);
                // The ad button is usable only if no ad revive was started since the last coin
                // revive and a reward video is loaded.
                buttonAds.interactable = canRebornByAds && 
                                            PersistentSingleton<AdmobAds>.Instance.IsRewardReady();
                
            }

            buttonPayCoin.gameObject.SetActive(true);
            buttonClose.gameObject.SetActive(true);
            //display coin button
            textCoinReborn.text = priceReborn + string.Empty;
            //check coin
            if ((buttonAds != null && buttonAds.interactable) || LWDataManager.GetGolds() >= priceReborn)
            {
                canShowHint = false;
            }
            // Marks a free continue for this land and level; Continue sets it back to 0.
            LWDataManager.SetFreeCOntinue(Context.land, Context.level, 1);

            int checkpoint = LWDataManager.CurrentCheckpoint(Context.land, Context.level);

            //send to log
            if (!LWDataManager.PassedLevel(Context.land, Context.level)) {
                Analytics.LogEndGameLose(string.Format("{0}_{1}_{2}", Context.land, Context.level, checkpoint));
            } 
        }
        PersistentSingleton<AdmobAds>.Instance.ShowInterstitial();
    }

    // Update is called once per frame
    void Update()
    {
        if (coinText != null)
        {
            coinText.text = LWDataManager.GetGolds() + string.Empty;
        }
        //show hint coin
        if (canShowHint)
        {
            if (timeOut > 0)
            {
                // Time.deltaTime is scaled, so the countdown stalls while the time scale is zero.
                timeOut -= Time.deltaTime;
            }
            else 
            {
                if (panelHintCoin != null)
                {
                    panelHintCoin.SetActive(true);
                }
            }
        }
	}

    public void SetTextureDie(Texture2D texture)
    {
        Sprite sprite = Sprite.Create(Context.textureLastscene, 
            new Rect(0, 0, Context.textureLastscene.width, Context.textureLastscene.height), 
            new Vector2(0, 0));

        imageDie.sprite = sprite;
    }

    /// <summary>
    /// Common exit for a successful revive: it hides the buttons so they cannot be pressed again,
    /// requests the next interstitial, clears the free-continue mark and plays the disappear
    /// animation.
    /// </summary>
    public void Continue()
    {
        if (buttonAds != null)
        {
            buttonAds.gameObject.SetActive(false);
        }
        buttonPayCoin.gameObject.SetActive(false);
        buttonClose.gameObject.SetActive(false);

        //request new interstitial
        PersistentSingleton<AdmobAds>.Instance.RequestInterstitial();

        //save free reborn
        LWDataManager.SetFreeCOntinue(Context.land, Context.level, 0);
        animator.Play("GameOverDisappear", 0);
        canShowHint = false;
	}

    /// <summary>
    /// Puts the player back at 2 health unless they are in testing mode, refreshes the life text
    /// and icons, and respawns them. It then hides the panel, unpauses the GUI and lets
    /// DieController resume.
    /// </summary>
    public void Disable()
    {
        CharacterBehavior player = FindObjectOfType<CharacterBehavior>();
        if (player != null)
        {
            Debug.Log("Player not null");
            if (!player.isTesting)
            {
                player.Health = 2;
                GUIManager.Instance.lifeText.text = string.Empty + player.Health;
                GUIManager.Instance.panelLife.UpdateLife(player, 2);
            }

            //reborn player
            player.RespawnPlayerAfterDie();
        }
        gameObject.SetActive(false);
        GUIManager.Instance.SetPause(false);
        //find DieController to set time scale
        DieController dieController = FindObjectOfType<DieController>();
        dieController.Resume();
        //resset alive and GUI
        GUIManager.Instance.HUD.SetActive(true);

    }

    public void GoToMenu()
    {
        Context.isShowLevel = true;
        Context.isShowUpgrade = false;
        Context.isShowShop = false;
        // Endless and fighting modes return to the menu with the quick map open; other modes,
        // survival included, do not.
        if (!LevelManager.Instance.levelConfig.IsEndless && !LevelManager.Instance.levelConfig.isFighting)
        {
            Context.isShowQuickMap = false;
        }
        else
        {
            Context.isShowQuickMap = true;
        }
        if (buttonAds != null)
        {
            buttonAds.gameObject.SetActive(false);
        }
        if (buttonPayCoin != null)
        {
            buttonPayCoin.gameObject.SetActive(false);
        }
        LevelManager.Instance.GotoLevel("Contra_MainMenu");            
    }

    public void Retry()
    {
        if (LevelManager.Instance.levelConfig.IsEndless)
        {
            LevelManager.Instance.GotoLevel("MiniMapEndless");
        }
        else if (LevelManager.Instance.levelConfig.isFighting)
        {
            LevelManager.Instance.GotoLevel("MiniMapFighting");
        }
        else if (LevelManager.Instance.levelConfig.isSurvival)
        {
            LevelManager.Instance.GotoLevel("MiniMapSurvival");
        }
    }

    public void ContinueByPayCoin()
    {
        if (LWDataManager.GetGolds() >= priceReborn)
        {
            indexDie++;

            //minus coin
            LWDataManager.MinusGolds(priceReborn);
            //Tracking
            Analytics.LogSpentCredit("continue_respawn", priceReborn);

            GUIManager.Instance.RefreshGolds();
            // Each coin revive doubles the next price: 150, then 300, then 600.
            priceReborn *= 2;
            if (buttonAds != null)
            {
                buttonAds.interactable = true;
            }
            canRebornByAds = true;
            Continue();
        }
        else
        {
            // With too little gold, the player is asked whether to open the coin tab of the shop.
            Context.Confirm.AddMessageYesNo("Not Enough Money. Open Shop?", delegate(object o) {
                OpenShop();
            });
        }
    }

    public void ContinueByPayTicket()
    {
        if (LWDataManager.numberTicket > 0)
        {
            // When the count drops from 5, PanelTicket's waiting timer is restarted before the
            // ticket is taken.
            if (LWDataManager.numberTicket == 5)
            {
                PanelTicket panelTicket = FindObjectOfType<PanelTicket>();
                panelTicket.ResetTimeWait();
            }
            LWDataManager.numberTicket--;
            Retry();
        }
        else 
        {
            if (panelNotEnoughTicket != null)
            {
                panelNotEnoughTicket.SetActive(true);
            }

        }
    }

    public void ContinueWithAds()
    {
        // The flag is cleared before the ad is shown, so a skipped or failed ad still uses up the
        // ad revive until the next coin revive; without a ready video, a new one is only
        // requested.
        canRebornByAds = false;
        if (PersistentSingleton<AdmobAds>.Instance.IsRewardReady())
        {
            PersistentSingleton<AdmobAds>.Instance.ShowVideoReward(HandleShowResult, true);
            Context.isShowUnityAds = true;
        }
        else 
        {
            PersistentSingleton<AdmobAds>.Instance.RequestRewardVideo();
        }
    }

    public void OpenShop()
    {
        Context.isShowTabCharacter = false;
        Context.isShowTabCoin = true;
        GUIManager.Instance.panelShop.SetActive(true);
    }

    /// <summary>
    /// Only a finished ad revives the player; skipped and failed results just log.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");

                Continue();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    /// <summary>
    /// Applies the half price at most once, whether the discount came from Awake or an earlier
    /// call, and refreshes the price label.
    /// </summary>
    public void SetVIP()
    {
        if (!isDiscount)
        {
            isDiscount = true;
            //set discount
            priceReborn = (int)(priceReborn * 0.5f);
            textCoinReborn.text = priceReborn + string.Empty;
            //show 50% off
            if (objectVIP != null)
            {
                objectVIP.SetActive(true);
            }
        }
    }
}
