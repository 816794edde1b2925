/*
 * Builds the main-menu scene as a GameObject tree under a root that stays inactive until the end
 * of the constructor. Panels, lists, mission data, cube and card configs and dialogs are created
 * through the Node, Add, Panel and Button helpers, and their fields are filled through direct
 * assignment or Host.Set. Activating the root last lets every component first see a fully wired
 * scene. The public fields keep the pieces a driver needs to call and inspect.
 */
using System.Collections.Generic;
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
    /// <summary>
    /// Seven slots, named Day1 to Day7 and paid 100 to 700 coins.
    /// </summary>
    public readonly DailyItem[] days = new DailyItem[7];
    public readonly WhatNew whatNew;
    public readonly MenuShopController shop;
    public readonly PanelCreditController credits;
    public readonly PanelMissionController mission;
    public readonly PanelBoxesController boxes;
    public readonly MissionPanel missionPanel;
    /// <summary>
    /// Three rows, matching the three MissionItem objects made under the mission content.
    /// </summary>
    public readonly MissionItem[] missionRows = new MissionItem[3];
    /// <summary>
    /// Each cube lives on the same object as its box skeleton in the Boxes panel.
    /// </summary>
    public readonly GameCube[] cubes = new GameCube[3];
    public readonly PanelOpenBoxController openBox;
    public readonly PanelGotCard gotCard;
    public readonly UICubeController cubeReveal;
    public readonly PanelIAPCube iapCube;
    public readonly PanelConfirmBuyCube confirmBuy;
    /// <summary>
    /// Cards 0 to 2 hold the pet configs and cards 3 to 5 the hero configs.
    /// </summary>
    public readonly GameCard[] cards = new GameCard[6];
    public readonly ScreenPanel map, upgrade;
    public readonly CoinBar coinBar;
    public readonly Text coinText;
    public readonly SplashController splash;
    public readonly ConfirmBox confirm;
    public readonly NotificationBox notification;

    public MenuScene()
    {
        root = new GameObject("Contra_MainMenu");
        // Unity does not run Awake or OnEnable on components under an inactive object, so the
        // wiring below is finished before any of them run.
        root.SetActive(false);
        // The MainCamera tag is what Camera.main looks up.
        Add<Camera>("Main Camera", root).tag = "MainCamera";
        scene = Add<MainMenuScene>("MainMenuScene", root);
        var canvas = Node("Canvas", root);

        home = Panel<MainMenuController>("Home", canvas, true);
        soundToggle = Add<Toggle>("ButtonSound", home.gameObject);
        // The scene holds the sound button on; Home's OnEnable sets it to the saved flag.
        Host.Set(soundToggle, "m_IsOn", true);
        // The listener is added in code, so a change of the toggle reaches Home's handler.
        soundToggle.onValueChanged.AddListener(home.OnToggleSound);
        whatNew = Add<WhatNew>("WhatNew", canvas, false);
        gift = Add<DailyGiftPanel>("DailyGift", canvas, false);
        for (int i = 0; i < days.Length; i++)
        {
            days[i] = Add<DailyItem>("Day" + (i + 1), gift.gameObject);
            // The reward grows by 100 a day: Day1 pays 100 and Day7 pays 700.
            days[i].coinReawred = 100 * (i + 1);
            days[i].markRewarded = Node("Claimed", days[i].gameObject);
            days[i].markWaitingReward = Node("Waiting", days[i].gameObject);
            days[i].markRewardedToday = Node("ClaimedToday", days[i].gameObject);
            days[i].markCantReward = Node("Locked", days[i].gameObject);
        }
        // The array is handed over only after all seven slots and their marks exist.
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
            // Only ScrollView0 starts active, matching the first tab being on.
            views[i] = Node("ScrollView" + i, shop.gameObject, i == 0);
        }
        // The first tab is set on before any listener is attached, so this does not call
        // OnToggleValueChange.
        tabs[0].isOn = true;
        Host.Set(shop, "tabToggle", tabs);
        Host.Set(shop, "shopScrollview", views);
        for (int i = 0; i < 3; i++)
        {
            // Each lambda captures its own copy; capturing i would give every tab the final value
            // 3.
            int tab = i;
            tabs[i].onValueChanged.AddListener(on => shop.OnToggleValueChange(tab));
        }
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
            // Character 0 costs 0, character 1 costs 1000 and character 2 costs 2000.
            item.price = 1000 * i;
            item.priceText = Add<Text>("Price", item.gameObject);
            item.ownedMark = Node("Owned", item.gameObject);
        }

        credits = Panel<PanelCreditController>("Credits", canvas, false);
        credits.character1 = Add<SkeletonGraphic>("Character1", credits.gameObject);
        credits.character2 = Add<SkeletonGraphic>("Character2", credits.gameObject);
        // The object is created with a RectTransform so the cast succeeds; a plain GameObject
        // carries only a Transform and the cast would throw.
        credits.scrollRect = (RectTransform)new GameObject("Content", typeof(RectTransform)).transform;
        credits.scrollRect.SetParent(credits.transform);
        // The credits content is 1500 units tall and moves at speedMove of 100.
        credits.scrollRect.sizeDelta = new Vector2(0, 1500);
        credits.speedMove = 100;

        mission = Panel<PanelMissionController>("Mission", canvas, false);
        // Ten missions, four a zone (0-2); M5 is switched off.
        var missionData = ScriptableObject.CreateInstance<MissionDatabase>();
        missionData.listMission = new List<Mission>();
        // Mission i needs 5*(i+1), pays 100*(i+1) plus bonus 5*i, and lies in zone i/4. For
        // example, M9 needs 50, pays 1000 with bonus 45, and lies in zone 2.
        for (int i = 0; i < 10; i++)
            missionData.listMission.Add(new Mission { ID = "M" + i, missionName = "Mission " + i, total = 5 * (i + 1),
                targetID = "target" + i, reward = 100 * (i + 1), bonus = 5 * i, zone = i / 4, isActive = i != 5 });
        // MissionServices sits on the root and gets the same database instance as the mission
        // panel below.
        Host.Set(Add<MissionServices>("MissionServices", root), "database", missionData);
        missionPanel = Add<MissionPanel>("Content", mission.gameObject);
        // One grayscale material is shared by every mission row and every card.
        var gray = new Material { name = "Grayscale" };
        for (int i = 0; i < 3; i++)
        {
            var row = missionRows[i] = Add<MissionItem>("Row" + i, missionPanel.gameObject);
            var icon = Add<Image>("Icon", row.gameObject);
            Host.Set(row, "missionIcon", icon);
            Host.Set(row, "checkedImage", Node("Checked", row.gameObject));
            Host.Set(row, "descriptionText", Add<Text>("Description", row.gameObject));
            Host.Set(row, "progressText", Add<Text>("Progress", row.gameObject));
            // The icon is the only image the row lists for graying.
            Host.Set(row, "grayScaleList", new[] { icon });
            Host.Set(row, "grayMaterial", gray);
        }
        Host.Set(missionPanel, "missionItems", missionRows);
        Host.Set(missionPanel, "rewardText", Add<Text>("Reward", missionPanel.gameObject));
        Host.Set(missionPanel, "claimButton", Add<Button>("ButtonClaim", missionPanel.gameObject));
        Host.Set(missionPanel, "database", missionData);
        boxes = Panel<PanelBoxesController>("Boxes", canvas, false);
        boxes.boxes = new SkeletonGraphic[3];
        for (int i = 0; i < 3; i++) boxes.boxes[i] = Add<SkeletonGraphic>("Box" + i, boxes.gameObject);
        boxes.timeOutAnimation = 5;
        // Cube i holds the first i+1 pet cards and the last 3-i hero cards.
        var pets = new CardObject[3];
        var heroes = new CardObject[3];
        for (int i = 0; i < 3; i++)
        {
            pets[i] = Card(CARD_TYPE.PET, i);
            heroes[i] = Card(CARD_TYPE.HERO, i);
        }
        for (int i = 0; i < 3; i++)
        {
            var data = ScriptableObject.CreateInstance<CubeObject>();
            data.idCube = i;
            data.cubeName = "Cube " + i;
            // Gold ranges scale with the cube: cube 0 gives 100 to 500 and cube 2 gives 300 to
            // 1500.
            data.minGold = 100 * (i + 1);
            data.maxGold = 500 * (i + 1);
            // Cube 0 gets pet 0 and heroes 0 to 2; cube 2 gets pets 0 to 2 and hero 2.
            data.petCards = pets[..(i + 1)];
            data.heroCards = heroes[i..];
            cubes[i] = boxes.boxes[i].gameObject.AddComponent<GameCube>();
            cubes[i].config = data;
            cubes[i].skeletonGraphic = boxes.boxes[i];
            cubes[i].textNumberCube = Add<Text>("Count", boxes.boxes[i].gameObject);
            cubes[i].controller = boxes;
        }
        // The chained assignment sets the boxes panel's field and the public field to the same
        // component.
        openBox = boxes.panelOpenBox = Add<PanelOpenBoxController>("OpenBox", boxes.gameObject, false);
        openBox.textNameCube = Add<Text>("Name", openBox.gameObject);
        openBox.textCoin = Add<Text>("Gold", openBox.gameObject);
        openBox.textNumberCube = Add<Text>("Count", openBox.gameObject);
        openBox.panelPet = Node("Pets", openBox.gameObject).transform;
        openBox.panelHero = Node("Heroes", openBox.gameObject).transform;
        // The card image prefab gets its Image component here, after Host.Prefab returns it.
        openBox.imagePrefab = Host.Prefab("CardImage");
        openBox.imagePrefab.AddComponent<Image>();
        openBox.imageBoxBig = Add<SkeletonGraphic>("BoxBig", openBox.gameObject);
        openBox.imageBoxSmall = Add<SkeletonGraphic>("BoxSmall", openBox.gameObject);
        openBox.buttonBuyBox = Node("ButtonBuy", openBox.gameObject);
        openBox.buttonOpen = Add<Button>("ButtonOpen", openBox.gameObject);
        gotCard = openBox.panelGotCard = Add<PanelGotCard>("GotCard", boxes.gameObject, false);
        gotCard.skeletonAnimator = Add<SkeletonAnimator>("Cube", gotCard.gameObject);
        // The reveal controller shares its object with the SkeletonAnimator it drives, and links
        // back to the got-card panel.
        cubeReveal = gotCard.skeletonAnimator.gameObject.AddComponent<UICubeController>();
        cubeReveal.panelGotCard = gotCard;
        gotCard.card = Node("Card", gotCard.gameObject, false);
        gotCard.panelInfo = Node("Info", gotCard.gameObject, false);
        gotCard.objectLight = Node("Light", gotCard.gameObject, false);
        gotCard.buttonOK = Node("ButtonOK", gotCard.gameObject);
        iapCube = Add<PanelIAPCube>("IAPCube", boxes.gameObject, false);
        openBox.panelBuyCube = iapCube.gameObject;
        // There are two packs: one of cube 0 for 500 coins with no IAP id ("1 x Cube 0"), and
        // three of cube 2 for 1500 coins under "cube_pack_3" ("3 x Cube 2").
        iapCube.items = new[] { Pack(0, 1, 500, null), Pack(2, 3, 1500, "cube_pack_3") };
        confirmBuy = iapCube.panelConfimBuy = Add<PanelConfirmBuyCube>("ConfirmBuyCube", boxes.gameObject, false);
        confirmBuy.skeletonBox = Add<SkeletonGraphic>("Box", confirmBuy.gameObject);
        confirmBuy.packInfo = Add<Text>("Info", confirmBuy.gameObject);
        confirmBuy.buttonIAP = Node("ButtonIAP", confirmBuy.gameObject);
        // Each price text is a child of its own button object.
        confirmBuy.textIAP = Add<Text>("Price", confirmBuy.buttonIAP);
        confirmBuy.buttonCoin = Node("ButtonCoin", confirmBuy.gameObject);
        confirmBuy.textCoin = Add<Text>("Price", confirmBuy.buttonCoin);
        confirmBuy.panelBoxesController = boxes;
        var cardList = Node("Cards", boxes.gameObject);
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i] = Add<GameCard>("Card" + i, cardList);
            // Card 4, for example, takes heroes[1].
            cards[i].config = i < 3 ? pets[i] : heroes[i - 3];
            cards[i].cardImage = Add<Image>("Image", cards[i].gameObject);
            cards[i].cardText = Add<Text>("Text", cards[i].gameObject);
            cards[i].grayscaleMaterial = gray;
        }
        map = Panel<ScreenPanel>("SelectMap", canvas, false);
        upgrade = Panel<ScreenPanel>("Upgrade", canvas, false);

        // The dark panel starts active; the scene behaviour gets it through its darkPanel field.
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
        // The splash sound button is the Home sound toggle's object, and it gets a disabled
        // Animator like the other splash buttons.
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
        // The No button object is the No label's own object, so hiding it hides the label too.
        confirm.buttonNo = confirm.textNo.gameObject;
        notification = Add<NotificationBox>("Notification", canvas);
        notification.textMessage = Add<Text>("Message", notification.gameObject);
        notification.imageIcon = Add<Image>("Icon", notification.gameObject);

        // Waking the root runs Awake and OnEnable on every component under an active path; panels
        // created inactive stay asleep.
        root.SetActive(true);
        // The dialogs wait hidden; they registered themselves as the scene's boxes on waking.
        confirm.gameObject.SetActive(false);
        notification.gameObject.SetActive(false);
    }

    /// <summary>
    /// The child is parented first, then its own active flag is set; with false it stays inactive
    /// whatever its parent does.
    /// </summary>
    public static GameObject Node(string name, GameObject parent, bool active = true)
    {
        var node = new GameObject(name);
        node.transform.SetParent(parent.transform);
        node.SetActive(active);
        return node;
    }

    /// <summary>
    /// The component is added to a new child named name, so each component has an object of its
    /// own.
    /// </summary>
    public static T Add<T>(string name, GameObject parent, bool active = true) where T : Component
    {
        return Node(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Clip makes a named clip object for sound fields.
    /// </summary>
    public static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>
    /// The name comes from the enum name and the id, such as "PET 0" or "HERO 2".
    /// </summary>
    static CardObject Card(CARD_TYPE type, int id)
    {
        var card = ScriptableObject.CreateInstance<CardObject>();
        card.type = type;
        card.idObject = id;
        card.name = type + " " + id;
        card.image = new Sprite();
        return card;
    }

    /// <summary>
    /// cubeInfo reads as count, then cube id, for example "3 x Cube 2".
    /// </summary>
    static IAPCubeItem Pack(int idCube, int number, int priceCoin, string idIAP)
    {
        var pack = ScriptableObject.CreateInstance<IAPCubeItem>();
        pack.idCube = idCube;
        pack.numberCube = number;
        pack.priceCoin = priceCoin;
        pack.idIAP = idIAP;
        pack.cubeInfo = number + " x Cube " + idCube;
        return pack;
    }

    // A sub panel opens and closes through its Animator's clips.
    static T Panel<T>(string name, GameObject parent, bool active) where T : BaseSubPanel
    {
        // Every sub panel gets an Animator and the shared open and close clips.
        var panel = Add<T>(name, parent, active);
        panel.gameObject.AddComponent<Animator>();
        panel.soundOpen = Clip("panel_open");
        panel.soundClose = Clip("panel_close");
        return panel;
    }

    /// <summary>
    /// A Button on a new child, with an Animator added disabled.
    /// </summary>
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
