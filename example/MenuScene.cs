using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

// Does Unity's part for the main-menu scene (Contra_MainMenu): builds the objects the scene holds,
// sets their serialized fields as the scene file does, then wakes them all at once.
public class MenuScene
{
    public readonly GameObject root, darkPanel;
    public readonly MainMenuScene scene;
    public readonly MainMenuController home;
    public readonly Toggle soundToggle;
    public readonly DailyGiftPanel gift;
    public readonly DailyItem[] days = new DailyItem[7];
    public readonly WhatNew whatNew;
    public readonly MenuShopController shop;
    public readonly PanelCreditController credits;
    public readonly PanelMissionController mission;
    public readonly PanelBoxesController boxes;
    public readonly ScreenPanel map, upgrade;
    public readonly CoinBar coinBar;
    public readonly Text coinText;
    public readonly SplashController splash;
    public readonly ConfirmBox confirm;
    public readonly NotificationBox notification;

    public MenuScene()
    {
        root = new GameObject("Contra_MainMenu");
        root.SetActive(false);
        Add<Camera>("Main Camera", root).tag = "MainCamera";
        scene = Add<MainMenuScene>("MainMenuScene", root);
        var canvas = Node("Canvas", root);

        home = Panel<MainMenuController>("Home", canvas, true);
        soundToggle = Add<Toggle>("ButtonSound", home.gameObject);
        soundToggle.onValueChanged.AddListener(home.OnToggleSound);
        whatNew = Add<WhatNew>("WhatNew", canvas, false);
        gift = Add<DailyGiftPanel>("DailyGift", canvas, false);
        for (int i = 0; i < days.Length; i++)
        {
            days[i] = Add<DailyItem>("Day" + (i + 1), gift.gameObject);
            days[i].coinReawred = 100 * (i + 1);
            days[i].markRewarded = Node("Claimed", days[i].gameObject);
            days[i].markWaitingReward = Node("Waiting", days[i].gameObject);
            days[i].markRewardedToday = Node("ClaimedToday", days[i].gameObject);
            days[i].markCantReward = Node("Locked", days[i].gameObject);
        }
        Host.Set(gift, "dailyItems", days);
        Host.Set(gift, "rewardSound", Clip("reward"));
        gift.buttonGet = Add<Button>("ButtonGet", gift.gameObject);
        Host.Set(home, "toggleSound", soundToggle);
        Host.Set(home, "dailygiftPanel", gift);
        Host.Set(home, "whatNew", whatNew);

        shop = Panel<MenuShopController>("Shop", canvas, false);
        var tabs = new Toggle[3];
        var views = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            tabs[i] = Add<Toggle>("Tab" + i, shop.gameObject);
            views[i] = Node("ScrollView" + i, shop.gameObject, i == 0);
        }
        tabs[0].isOn = true;
        Host.Set(shop, "tabToggle", tabs);
        Host.Set(shop, "shopScrollview", views);
        var reward = Add<Image>("RewardPanel", shop.gameObject, false);
        Host.Set(shop, "rewardPanel", reward.gameObject);
        shop.panelCharacterItem = Add<PanelCharacterItem>("Characters", views[1]);
        shop.panelCharacterItem.detail = Add<CharacterDetail>("Detail", shop.panelCharacterItem.gameObject, false);
        shop.panelCharacterItem.detail.panelReward = reward;
        shop.characterShopItems = new CharacterShopItem[3];
        for (int i = 0; i < 3; i++)
        {
            var item = shop.characterShopItems[i] = Add<CharacterShopItem>("Character" + i, shop.panelCharacterItem.gameObject);
            item.characterId = i;
            item.price = 1000 * i;
            item.priceText = Add<Text>("Price", item.gameObject);
            item.ownedMark = Node("Owned", item.gameObject);
        }

        credits = Panel<PanelCreditController>("Credits", canvas, false);
        credits.character1 = Add<SkeletonGraphic>("Character1", credits.gameObject);
        credits.character2 = Add<SkeletonGraphic>("Character2", credits.gameObject);
        credits.scrollRect = (RectTransform)new GameObject("Content", typeof(RectTransform)).transform;
        credits.scrollRect.SetParent(credits.transform);
        credits.scrollRect.sizeDelta = new Vector2(0, 1500);
        credits.speedMove = 100;

        mission = Panel<PanelMissionController>("Mission", canvas, false);
        boxes = Panel<PanelBoxesController>("Boxes", canvas, false);
        boxes.boxes = new SkeletonGraphic[3];
        for (int i = 0; i < 3; i++) boxes.boxes[i] = Add<SkeletonGraphic>("Box" + i, boxes.gameObject);
        boxes.timeOutAnimation = 5;
        map = Panel<ScreenPanel>("SelectMap", canvas, false);
        upgrade = Panel<ScreenPanel>("Upgrade", canvas, false);

        darkPanel = Node("DarkPanel", canvas);
        Host.Set(scene, "HomePanel", home);
        Host.Set(scene, "UpgradePanel", upgrade);
        Host.Set(scene, "ShopPanel", shop);
        Host.Set(scene, "SelectMapPanel", map);
        Host.Set(scene, "CreditsPanel", credits);
        Host.Set(scene, "MissionPanel", mission);
        Host.Set(scene, "BoxesPanel", boxes);
        Host.Set(scene, "darkPanel", darkPanel);
        scene.musicBackground = Clip("menu_music");

        coinBar = Add<CoinBar>("CoinBar", canvas);
        coinText = Add<Text>("Text", coinBar.gameObject);
        Host.Set(coinBar, "coinText", coinText);

        splash = Add<SplashController>("Splash", canvas);
        splash.imageTitle = Add<Image>("Title", splash.gameObject);
        splash.buttonPlay = Button("ButtonPlay", splash.gameObject);
        Node("Icon", splash.buttonPlay);
        splash.buttonLeaderboard = Button("ButtonLeaderboard", splash.gameObject);
        splash.buttonAchievement = Button("ButtonAchievement", splash.gameObject);
        splash.buttonShop = Button("ButtonShop", splash.gameObject);
        splash.buttonSound = soundToggle.gameObject;
        soundToggle.gameObject.AddComponent<Animator>().enabled = false;
        splash.buttonRate = Button("ButtonRate", splash.gameObject);
        splash.buttonCredits = Button("ButtonCredits", splash.gameObject);
        splash.buttonReward = Button("ButtonReward", splash.gameObject);
        splash.mainMenuController = home;

        confirm = Add<ConfirmBox>("ConfirmBox", canvas);
        confirm.textMessage = Add<Text>("Message", confirm.gameObject);
        confirm.textYes = Add<Text>("Yes", confirm.gameObject);
        confirm.textNo = Add<Text>("No", confirm.gameObject);
        confirm.buttonNo = confirm.textNo.gameObject;
        notification = Add<NotificationBox>("Notification", canvas);
        notification.textMessage = Add<Text>("Message", notification.gameObject);
        notification.imageIcon = Add<Image>("Icon", notification.gameObject);

        root.SetActive(true);
        // The dialogs wait hidden; they registered themselves as the scene's boxes on waking.
        confirm.gameObject.SetActive(false);
        notification.gameObject.SetActive(false);
    }

    public static GameObject Node(string name, GameObject parent, bool active = true)
    {
        var node = new GameObject(name);
        node.transform.SetParent(parent.transform);
        node.SetActive(active);
        return node;
    }

    public static T Add<T>(string name, GameObject parent, bool active = true) where T : Component
    {
        return Node(name, parent, active).AddComponent<T>();
    }

    public static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    // A sub panel opens and closes through its Animator's clips.
    static T Panel<T>(string name, GameObject parent, bool active) where T : BaseSubPanel
    {
        var panel = Add<T>(name, parent, active);
        panel.gameObject.AddComponent<Animator>();
        panel.soundOpen = Clip("panel_open");
        panel.soundClose = Clip("panel_close");
        return panel;
    }

    static GameObject Button(string name, GameObject parent)
    {
        var button = Node(name, parent);
        button.AddComponent<Button>();
        button.AddComponent<Animator>().enabled = false;
        return button;
    }
}

// The map and upgrade screens' scripts are not among these sources: an empty panel stands in.
public class ScreenPanel : BaseSubPanel
{
    public override bool OnPressEscape()
    {
        return false;
    }
}
