/*
 * Tests for the tutorial steps, the death screen and the in-game panels, run on one level. The
 * constructor builds the level's hero, a camera with boundary limits, a GUI with HUD, hidden shop
 * and life icons, a die controller, a level manager, and 1000 gold. Each test adds its panels
 * inactive under the GUI, calls Wake, and then opens panels by activating them. It drives them
 * through the methods their buttons and clips would call. Results are read from Animator clips,
 * PlayerPrefs, LWDataManager, Context flags and the time scale.
 */
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Xunit;
using static MenuScene;

// The tutorial, the death screen and the in-game panels, on a level with its camera and GUI.
public class IngameTests : SceneTest
{
    readonly GameObject root;
    readonly Camera cam;
    /// <summary>
    /// The level's player. J20's free try replaces him, after which this reference compares equal
    /// to null.
    /// </summary>
    readonly CharacterBehavior hero;
    readonly GUIManager gui;

    public IngameTests()
    {
        var level = new Level();
        (root, hero) = (level.root, level.hero);
        hero.BehaviorParameters.MaxHealth = 4;
        hero.GetComponent<PlayerBulletStorage>().currentWeaponIndex = 1;
        // The camera is the level root's first child, placed at x = 10, the same x as the tutorial
        // areas.
        cam = root.transform.GetChild(0).GetComponent<Camera>();
        cam.transform.position = new Vector3(10, 0, -10);
        cam.gameObject.AddComponent<ProCamera2D>();
        cam.gameObject.AddComponent<ProCamera2DNumericBoundaries>();
        // The GUI gets a HUD, a hidden shop, a life label and five life icons, whose lost colour
        // is black.
        gui = Add<GUIManager>("GUI", root);
        (gui.HUD, gui.panelShop, gui.lifeText) = (Node("HUD", root), Node("Shop", root, false), On<Text>(gui));
        gui.panelLife = Add<PanelLifeController>("Lives", root);
        gui.panelLife.lifeIcons = Enumerable.Range(0, 5).Select(i => Add<Image>("Life", gui.panelLife.gameObject)).ToArray();
        gui.panelLife.colorDisable = Color.black;
        Add<DieController>("DieController", root);
        new GameObject("LevelManager").AddComponent<LevelManager>(); // the level's own, awake with its scene
        PlayerPrefs.SetInt("golds", 1000);
    }

    /// <summary>
    /// Turns the level on so its components wake, then runs 0.1 s of frames.
    /// </summary>
    void Wake() { root.SetActive(true); Host.Run(0.1f); }

    T Panel<T>() where T : Component
    {
        // Panels are made inactive under the GUI with an Animator. Tests open them by activating
        // them and read their clips through Played.
        var panel = Add<T>(typeof(T).Name, gui.gameObject, false);
        panel.gameObject.AddComponent<Animator>();
        return panel;
    }

    /// <summary>
    /// An inactive child node, used wherever a component needs an object it will show or hide.
    /// </summary>
    static GameObject Off(Component c) => Node("Hidden", c.gameObject, false);
    /// <summary>
    /// The state last played by the object's Animator, or null when none was played.
    /// </summary>
    static string Played(Component c) => c.GetComponent<Animator>().playedState;
    static T On<T>(Component c) where T : Component => Add<T>(typeof(T).Name, c.gameObject);
    /// <summary>
    /// A shop item whose ID and Name are both the given id.
    /// </summary>
    static ShopItem Item(string id) { var i = ScriptableObject.CreateInstance<ShopItem>(); i.ID = i.Name = id; return i; }
    // Per life icon: hidden "-", full "o", lost "x".
    string Lives() => string.Concat(gui.panelLife.lifeIcons.Select(i => !i.gameObject.activeSelf ? "-" : i.color == Color.white ? "o" : "x"));

    TutCharacter Bubble(int pages)
    {
        // A hidden speech bubble with its pages inactive under a hidden content node, plus a
        // hidden completion node.
        var bubble = Add<TutCharacter>("TutCharacter", root, false);
        bubble.objectContent = Off(bubble);
        bubble.content = Enumerable.Range(0, pages).Select(i => Node("Page", bubble.objectContent, false)).ToArray();
        bubble.tutCompleted = Off(bubble);
        return bubble;
    }

    TutAreaController Area(float x, Component content)
    {
        // A 1 × 1 trigger at x. It holds the camera boundaries and the tutorial content, with
        // hidden left and right bound markers.
        var area = Level.Box("TutArea", root, new Vector3(x, 0), Vector2.one, true).gameObject.AddComponent<TutAreaController>();
        (area.camBound, area.content) = (cam.GetComponent<ProCamera2DNumericBoundaries>(), content.gameObject);
        (area.boundLeft, area.boundRight) = (Off(area), Off(area));
        return area;
    }

    /// <summary>
    /// Puts the hero on the component's position and runs 0.1 s so its trigger can react.
    /// </summary>
    void Touch(Component c) { hero.transform.position = c.transform.position; Host.Run(0.1f); }

    [Fact]
    public void J18_TutorialMoveStepLocksTheViewUntilTheLastTarget()
    {
        var move = Add<TutMoveController>("TutMove", root);
        var area = move.tutAreaController = Area(10, move);
        var bubble = move.tutCharacter = Bubble(2);
        (move.panelGo, move.buttonEnable) = (Off(move), new[] { Off(move) });
        move.targets = new[] { 12, 15 }.Select(x => Level.Box("Target", root, new Vector3(x, 2), Vector2.one, true).gameObject.AddComponent<TutPointTarget>()).ToArray();
        foreach (var t in move.targets) { t.gameObject.AddComponent<Animator>(); t.gameObject.SetActive(false); }
        Wake();

        Touch(area);
        // Entering the area pins the view to x ± 80/9, about 1.11 to 18.89. Both bound markers
        // move there, the camera limits take the same pair, and the trigger turns itself off.
        var view = (10 - 80 / 9f, 10 + 80 / 9f);
        Assert.Equal((view, view), ((area.boundLeft.transform.position.x, area.boundRight.transform.position.x), (area.camBound.LeftBoundary, area.camBound.RightBoundary)));
        Assert.False(area.GetComponent<BoxCollider2D>().enabled);
        // After 0.7 s the left bound, the move button and the first bubble page are showing.
        Host.Run(0.7f);
        Assert.True(area.boundLeft.activeSelf && move.buttonEnable[0].activeSelf && bubble.content[0].activeSelf);
        // Targets show one at a time, in order. Touching one plays its disappear clip, and its
        // Disappear event moves the bubble on. After the first target page 1 shows; after the
        // last, the completion node shows instead.
        foreach (var t in move.targets)
        {
            Assert.Equal(t, move.targets.Single(p => p.gameObject.activeSelf));
            Touch(t);
            Assert.Equal("TutpointDisappear", Played(t));
            t.Disappear();
            Assert.True(bubble.content[1].activeSelf != bubble.tutCompleted.activeSelf);
        }
        // With both targets gone, the pages and left bound are hidden, the go panel shows and the
        // right camera limit opens to 110. The bubble content is still shown at 0.9 s and hidden
        // by 1.1 s.
        Assert.False(bubble.content[0].activeSelf || bubble.content[1].activeSelf || area.boundLeft.activeSelf);
        Assert.Equal((true, 110f), (move.panelGo.activeSelf, area.camBound.RightBoundary));
        Host.Run(0.9f);
        Assert.True(bubble.objectContent.activeSelf);
        Host.Run(0.2f);
        Assert.False(bubble.objectContent.activeSelf);
    }

    // Each inactive object turns the bubble a page every frame, up to its last page; the step
    // finishes only once every object is inactive.
    [Fact]
    public void TutorialDestroyStepWaitsForEveryObjectAndTheBubbleStopsAtItsLastPage()
    {
        var kill = Add<TutDestroyController>("TutDestroy", root);
        var area = kill.tutAreaController = Area(10, kill);
        var bubble = kill.tutCharacter = Bubble(3);
        (kill.panelGo, kill.buttonFire, kill.objectToDestroy) = (Off(kill), Off(kill), new[] { Node("Enemy", root), Node("Enemy", root) });
        Wake();

        Touch(area);
        // After 0.8 s the fire button and the first page show.
        Host.Run(0.8f);
        Assert.True(kill.buttonFire.activeSelf && bubble.content[0].activeSelf);
        kill.objectToDestroy[0].SetActive(false);
        Host.Run(0.5f);
        // One enemy down moves the bubble to page 1 and no further within 0.5 s, and the step is
        // not finished.
        Assert.Equal(new[] { false, true, false }, bubble.content.Select(c => c.activeSelf));
        Assert.False(kill.panelGo.activeSelf || bubble.tutCompleted.activeSelf);
        kill.objectToDestroy[1].SetActive(false);
        Host.Step(0.1f);
        // With both down, the go panel and completion node show, the last page is hidden and the
        // right bound marker is turned off.
        Assert.True(kill.panelGo.activeSelf && bubble.tutCompleted.activeSelf && !bubble.content[2].activeSelf && !area.boundRight.activeSelf);
    }

    PanelDieController DiePanel()
    {
        // A death screen with three buttons, price and gold labels, and hidden hint, no-ticket and
        // VIP objects.
        var die = Panel<PanelDieController>();
        (die.buttonAds, die.buttonPayCoin, die.buttonClose) = (On<Button>(die), On<Button>(die), On<Button>(die));
        (die.textCoinReborn, die.coinText, die.panelHintCoin, die.panelNotEnoughTicket, die.objectVIP) = (On<Text>(die), On<Text>(die), Off(die), Off(die), Off(die));
        return die;
    }

    // The hero dies: the game pauses, hides the HUD and shows the death screen.
    void Die(PanelDieController die)
    {
        gui.SetPause(true);
        gui.HUD.SetActive(false);
        die.gameObject.SetActive(true);
        Host.Step(0.1f);
    }

    [Fact]
    public void J19_PaidContinueRevivesTheHero()
    {
        // Level 2 at checkpoint 2 gives a price of startCoin × (2 + 1) = 150. Dying also marks
        // freeContinue_0_2 as 1 and logs the loss.
        Context.level = 2;
        PlayerPrefs.SetInt("checkpoint_0_2", 2);
        var die = DiePanel();
        Wake();
        Die(die);
        Assert.Equal(("150", "1000", 1), (die.textCoinReborn.text, die.coinText.text, PlayerPrefs.GetInt("freeContinue_0_2")));
        Assert.True(die.buttonPayCoin.gameObject.activeSelf && die.buttonClose.gameObject.activeSelf && Logged("Analytics: end_game_lose 0_2_2"));
        // Paying takes 150 of the 1000 gold, starts the disappear clip and resets
        // freeContinue_0_2.
        die.ContinueByPayCoin();
        Assert.Equal((850, "GameOverDisappear", 0), (LWDataManager.GetGolds(), Played(die), PlayerPrefs.GetInt("freeContinue_0_2")));
        // Disable revives the hero with 2 of his 4 health. "ooxx-" is two full and two lost icons,
        // with the fifth hidden because only four are in use. The HUD returns, time runs and the
        // game is unpaused.
        die.Disable();
        Assert.Equal((2, "2", "ooxx-", 1f), (hero.Health, gui.lifeText.text, Lives(), Time.timeScale));
        Assert.True(hero.gameObject.activeSelf && gui.HUD.activeSelf && !die.gameObject.activeSelf && !GameManager.Instance.Paused);
    }

    // startCoin x (checkpoint + 1), doubled by each paid continue, halved (truncated) once for VIP,
    // 1 in the endless modes; short of gold, the question opens the shop's coin tab.
    [Fact]
    public void ContinuePriceRules()
    {
        // Checkpoint 2 again: 150 for the first continue, then 300 after one paid continue.
        // Calling SetVIP twice still halves the price only once, to 150, and shows the VIP mark.
        PlayerPrefs.SetInt("checkpoint_0_0", 2);
        var die = DiePanel();
        Wake();
        Die(die);
        die.ContinueByPayCoin();
        die.Disable();
        Die(die);
        Assert.Equal("300", die.textCoinReborn.text);
        die.SetVIP();
        die.SetVIP();
        Assert.Equal(("150", true), (die.textCoinReborn.text, die.objectVIP.activeSelf));

        // A VIP panel with startCoin 25 charges 25 × 3 = 75, halved and truncated to 37, one more
        // than the 36 held. Accepting the question leaves gold at 36 and opens the shop on its
        // coin tab.
        PlayerPrefs.SetInt("isVIP", 1);
        PlayerPrefs.SetInt("golds", 36);
        var vip = DiePanel();
        vip.startCoin = 25;
        Die(vip);
        vip.SetVIP();
        Assert.Equal("37", vip.textCoinReborn.text);
        vip.ContinueByPayCoin();
        Context.Confirm.OnClickYes();
        Assert.True(LWDataManager.GetGolds() == 36 && gui.panelShop.activeSelf && Context.isShowTabCoin);

        // In a fighting level the continue costs 1, so 36 gold becomes 35.
        PlayerPrefs.SetInt("isVIP", 0);
        LevelManager.Instance.levelConfig.isFighting = true;
        var flat = DiePanel();
        Die(flat);
        flat.ContinueByPayCoin();
        Assert.Equal(35, LWDataManager.GetGolds());
    }

    // One ad continue per coin continue and only a finished ad continues; with nothing to pay
    // with, the coin hint opens after 60 s.
    [Fact]
    public void AdContinueBranches()
    {
        // With no gold and a loaded reward ad, the ad button is usable and the coin hint stays
        // hidden past 60 s.
        PlayerPrefs.SetInt("golds", 0);
        var die = DiePanel();
        Wake();
        AdmobAds.Instance.RequestRewardVideo();
        Die(die);
        Assert.True(die.buttonAds.interactable);
        Host.Run(61);
        Assert.False(die.panelHintCoin.activeSelf);
        // Skipped ads continue nothing: the reward stays ready, the coin button stays, and no clip
        // plays. A finished ad starts the disappear clip.
        AdmobAds.Instance.NextResult = ShowResult.Skipped;
        die.ContinueWithAds();
        die.ContinueWithAds();
        Assert.True(AdmobAds.Instance.IsRewardReady() && die.buttonPayCoin.gameObject.activeSelf && Played(die) == null);
        AdmobAds.Instance.NextResult = ShowResult.Finished;
        die.ContinueWithAds();
        Assert.Equal("GameOverDisappear", Played(die));
        die.Disable();

        // After an ad continue, the ad button is disabled on the next death, and the coin hint
        // appears between 59 and 61 s. A coin continue makes the ad button usable again and keeps
        // the hint hidden.
        AdmobAds.Instance.RequestRewardVideo();
        Die(die);
        Assert.False(die.buttonAds.interactable);
        Host.Run(59);
        Assert.False(die.panelHintCoin.activeSelf);
        Host.Run(2);
        Assert.True(die.panelHintCoin.activeSelf);
        PlayerPrefs.SetInt("golds", 1000);
        die.ContinueByPayCoin();
        die.Disable();
        Die(die);
        Assert.True(die.buttonAds.interactable && !die.panelHintCoin.activeSelf);
    }

    [Fact]
    public void TicketRetriesTheModesMinimapAndMenuAsksForTheMap()
    {
        // In an endless level, a ticket continue leaves 4 tickets, sets the ticket panel's timer
        // to 600 and loads MiniMapEndless. With no tickets the not-enough panel shows. Going to
        // the menu then loads it with the level list and quick map requested and the coin button
        // hidden.
        LevelManager.Instance.levelConfig.IsEndless = true;
        var ticket = On<PanelTicket>(gui);
        var die = DiePanel();
        Wake();
        Die(die);
        die.ContinueByPayTicket();
        Assert.Equal((4, 600f), (LWDataManager.numberTicket, ticket.timeLeft));
        Assert.True(Logged("SceneManager.LoadScene MiniMapEndless"));
        LWDataManager.numberTicket = 0;
        die.ContinueByPayTicket();
        Assert.True(die.panelNotEnoughTicket.activeSelf);
        die.GoToMenu();
        Assert.True(Logged("SceneManager.LoadScene Contra_MainMenu") && Context.isShowLevel && Context.isShowQuickMap && !die.buttonPayCoin.gameObject.activeSelf);
    }

    PanelEquipWeapon Equip()
    {
        // Four guns "0" to "3", a special "S", prices 100 and 200, and three offer buttons, each
        // with a name, image and price.
        var equip = Panel<PanelEquipWeapon>();
        (equip.items, equip.itemSpecial) = ("0123".Select(c => Item(c + "")).ToArray(), new[] { Item("S") });
        (equip.priceConfig, equip.buttonEquip) = (new float[] { 100, 200 }, new ButtonEquipItem[3]);
        for (int i = 0; i < 3; i++)
        {
            var b = equip.buttonEquip[i] = Add<ButtonEquipItem>("Equip", equip.gameObject);
            (b.textName, b.imageItem, b.textPrice) = (On<Text>(b), On<Image>(b), On<Text>(b));
        }
        return equip;
    }

    /// <summary>
    /// Each button as "name:price", separated by spaces.
    /// </summary>
    static string Offer(PanelEquipWeapon equip) => string.Join(" ", equip.buttonEquip.Select(b => b.textName.text + ":" + b.textPrice.text));

    // Heroes 0-2, each with six guns, the level able to swap them in; hero 0 and 2 owned.
    PanelFreeTryInGame FreeTry()
    {
        PlayerPrefs.SetInt("ownedCharacter_2", 1);
        var free = Panel<PanelFreeTryInGame>();
        (free.textNameCharacter, free.textNameGun, free.imageCharacter, free.imageGun) = (On<Text>(free), On<Text>(free), On<Image>(free), On<Image>(free));
        // Three hero prefabs with max health 3, each given bullet storage.
        var heroes = Add<CharacterApplying>("Applying", root).characters = new CharacterBehavior[3];
        free.characters = new CharacterDatabase[3];
        for (int i = 0; i < 3; i++)
        {
            var c = free.characters[i] = ScriptableObject.CreateInstance<CharacterDatabase>();
            (c.id, c.characterName, c.listGun) = (i, "Hero" + i, "012345".Select(g => Item("G" + g)).ToList());
            heroes[i] = Level.Prefab<CharacterBehavior>("Hero" + i);
            heroes[i].gameObject.AddComponent<PlayerBulletStorage>();
            heroes[i].BehaviorParameters.MaxHealth = 3;
        }
        return free;
    }

    [Fact]
    public void J20_InGamePanels()
    {
        // Checkpoint 1 and the held gun index 1 from the constructor shape the equip offers below.
        PlayerPrefs.SetInt("checkpoint_0_0", 1);
        var pause = Panel<PanelPauseController>();
        gui.panelConfigController = Node("Controller", root, false);
        var equip = Equip();
        var sw = Panel<PanelSwitchCharacter>();
        (sw.panelConfirm, sw.objectSwitch, sw.buttonSwitches) = (Add<PanelConfirmSwitchCharacter>("Confirm", root, false), On<ObjectSwitchCharacter>(sw), new ButtonSwitchCharacter[3]);
        sw.panelConfirm.characters = new CharacterDatabase[0];
        for (int i = 0; i < 3; i++)
        {
            var b = sw.buttonSwitches[i] = Add<ButtonSwitchCharacter>("Hero", sw.gameObject);
            (b.characterId, b.lockedMark) = (i, Node("Lock", b.gameObject));
        }
        var free = FreeTry();
        var help = Panel<PanelHelp>();
        help.canvas = help.gameObject;
        help.animator = help.GetComponent<Animator>();
        var mission = Panel<PanelMissionController>();
        bool toMap = false;
        MessageBroker.Default.Receive<MainMenuMessages.MapPanelMessage>().Subscribe(m => toMap = true);
        Wake();

        (Time.timeScale, GameManager.Instance.Paused) = (0, true);
        // With time stopped and music paused, Resume plays the pause panel's disappear clip.
        // Disable then unpauses the game and music, restores time and hides the panel.
        SoundManager.Instance.PauseMusic();
        pause.gameObject.SetActive(true);
        pause.Resume();
        Assert.Equal("PanelPauseDisappear", Played(pause));
        pause.Disable();
        Assert.False(GameManager.Instance.Paused || SoundManager.Instance.MusicPaused || pause.gameObject.activeSelf || Time.timeScale == 0);
        pause.gameObject.SetActive(true);
        // The controller settings replace the pause panel. Going to the menu shows an interstitial
        // and loads the main menu.
        pause.ShowControllerConfig();
        Assert.True(gui.panelConfigController.activeSelf && !pause.gameObject.activeSelf);
        pause.GoToMenu();
        Assert.True(Logged("AdmobAds: interstitial shown") && Logged("SceneManager.LoadScene Contra_MainMenu"));

        equip.gameObject.SetActive(true);
        // Opening the equip panel stops time. Gun 1, the one held, is left out, and each price is
        // 200, matching priceConfig[1] at checkpoint 1. Closing plays Disappear and restores time.
        Assert.Equal((0f, "0:200 2:200 3:200"), (Time.timeScale, Offer(equip)));
        equip.Close();
        equip.Disappear();
        Assert.Equal(("Disappear", 1f), (Played(equip), Time.timeScale));

        sw.gameObject.SetActive(true);
        // Hero 1, the one not owned, is the only locked button. Choosing hero 2 opens the confirm
        // box from current hero 0.
        Assert.Equal(new[] { false, true, false }, sw.buttonSwitches.Select(b => b.lockedMark.activeSelf));
        sw.ShowPopupSwitch(2);
        Assert.Equal((0, 2, true), (sw.panelConfirm.currentCharacter, sw.panelConfirm.targetCharacter, sw.panelConfirm.gameObject.activeSelf));
        (Time.timeScale, GameManager.Instance.Paused) = (0, true);
        // Escape closes the switch panel and unpauses. Asking for the character shop and accepting
        // opens the shop on its character tab.
        Host.PressKey(KeyCode.Escape);
        Host.Step(0.1f);
        Assert.False(sw.gameObject.activeSelf || GameManager.Instance.Paused || Time.timeScale == 0);
        sw.OpenCharacterShop();
        Context.Confirm.OnClickYes();
        Assert.True(Context.isShowTabCharacter && gui.panelShop.activeSelf);

        // The free try offers the unowned Hero1 with gun G5 and stops time. Trying it swaps in a
        // Hero1 clone holding gun 4, which becomes the current character and the camera's only
        // target. The clone keeps the 2 health, shown as "oox--" out of his 3. The old hero is
        // destroyed and time runs again.
        hero.Health = 2;
        AdmobAds.Instance.RequestRewardVideo();
        free.gameObject.SetActive(true);
        Assert.Equal(("Hero1", "G5", 0f), (free.textNameCharacter.text, free.textNameGun.text, Time.timeScale));
        free.FreeTry();
        Host.Step(0.1f);
        var now = GameManager.Instance.Player;
        Assert.Equal(("Hero1(Clone)", 4, 1, "oox--"), (now.name, now.GetComponent<PlayerBulletStorage>().currentWeaponIndex, Context.currentCharacter, Lives()));
        Assert.Equal(now.transform, cam.GetComponent<ProCamera2D>().CameraTargets.Single());
        Assert.True(hero == null && !free.gameObject.activeSelf && Time.timeScale == 1);

        // Help closes through its Disappear clip and Disable.
        help.gameObject.SetActive(true);
        help.Close();
        Assert.Equal("Disappear", Played(help));
        help.Disable();
        Assert.False(help.gameObject.activeSelf);

        // Closing the mission panel with the switch flag set publishes the map message and clears
        // the flag.
        Context.isOpenSwitch = true;
        mission.gameObject.SetActive(true);
        Host.Step(0.1f);
        mission.OnAppear();
        mission.Close();
        mission.OnDisappear();
        Assert.True(toMap && !mission.gameObject.activeSelf && !Context.isOpenSwitch);
    }

    // Without a loaded ad, an unowned hero or a finished ad, the free try closes and time runs.
    [Fact]
    public void FreeTryClosesWithoutAFinishedAdOrAnUnownedHero()
    {
        var free = FreeTry();
        Wake();
        // With hero 1 owned, the free try closes on opening, with or without a loaded ad, and time
        // keeps running.
        PlayerPrefs.SetInt("ownedCharacter_1", 1);
        free.gameObject.SetActive(true);
        AdmobAds.Instance.RequestRewardVideo();
        free.gameObject.SetActive(true);
        Assert.Equal((false, 1f), (free.gameObject.activeSelf, Time.timeScale));
        PlayerPrefs.SetInt("ownedCharacter_1", 0);
        // With hero 1 unowned, a skipped or failed ad closes the panel, restores time and leaves
        // the original hero as player.
        foreach (var result in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            AdmobAds.Instance.RequestRewardVideo();
            free.gameObject.SetActive(true);
            AdmobAds.Instance.NextResult = result;
            free.FreeTry();
            Assert.Equal((false, 1f, hero), (free.gameObject.activeSelf, Time.timeScale, GameManager.Instance.Player));
        }
        PlayerPrefs.SetInt("ownedCharacter_1", 1); // bought since: nothing left to offer
        AdmobAds.Instance.RequestRewardVideo();
        free.gameObject.SetActive(true);
        Assert.False(free.gameObject.activeSelf);
    }

    [Fact]
    public void EquipPanelFiltersTheHeldGunAndPricesByMode()
    {
        // Hero 2 in survival mode: gun 1 is left out, the last button offers the special gun, and
        // every price is 0.
        Context.currentCharacter = 2;
        LevelManager.Instance.levelConfig.isSurvival = true;
        var equip = Equip();
        Wake();
        equip.gameObject.SetActive(true);
        Assert.Equal("0:0 2:0 S:0", Offer(equip));
    }
}
