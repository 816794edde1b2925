using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MenuScene;

// The tutorial, the death screen and the in-game panels, on a level with its camera and GUI.
public class IngameTests : SceneTest
{
    readonly GameObject root;
    readonly Camera cam;
    readonly CharacterBehavior hero;
    readonly GUIManager gui;

    public IngameTests()
    {
        var level = new Level();
        (root, hero) = (level.root, level.hero);
        hero.BehaviorParameters.MaxHealth = 4;
        hero.GetComponent<PlayerBulletStorage>().currentWeaponIndex = 1;
        cam = root.transform.GetChild(0).GetComponent<Camera>();
        cam.transform.position = new Vector3(10, 0, -10);
        cam.gameObject.AddComponent<ProCamera2D>();
        cam.gameObject.AddComponent<ProCamera2DNumericBoundaries>();
        gui = Add<GUIManager>("GUI", root);
        (gui.HUD, gui.panelShop, gui.lifeText) = (Node("HUD", root), Node("Shop", root, false), On<Text>(gui));
        gui.panelLife = Add<PanelLifeController>("Lives", root);
        gui.panelLife.lifeIcons = Enumerable.Range(0, 5).Select(i => Add<Image>("Life", gui.panelLife.gameObject)).ToArray();
        gui.panelLife.colorDisable = Color.black;
        Add<DieController>("DieController", root);
        PlayerPrefs.SetInt("golds", 1000);
    }

    void Wake() { root.SetActive(true); Host.Run(0.1f); }

    T Panel<T>() where T : Component
    {
        var panel = Add<T>(typeof(T).Name, gui.gameObject, false);
        panel.gameObject.AddComponent<Animator>();
        return panel;
    }

    static GameObject Off(Component c) => Node("Hidden", c.gameObject, false);
    static string Played(Component c) => c.GetComponent<Animator>().playedState;
    static T On<T>(Component c) where T : Component => Add<T>(typeof(T).Name, c.gameObject);
    static ShopItem Item(string id) { var i = ScriptableObject.CreateInstance<ShopItem>(); i.ID = i.Name = id; return i; }
    // Per life icon: hidden "-", full "o", lost "x".
    string Lives() => string.Concat(gui.panelLife.lifeIcons.Select(i => !i.gameObject.activeSelf ? "-" : i.color == Color.white ? "o" : "x"));

    TutCharacter Bubble(int pages)
    {
        var bubble = Add<TutCharacter>("TutCharacter", root, false);
        bubble.objectContent = Off(bubble);
        bubble.content = Enumerable.Range(0, pages).Select(i => Node("Page", bubble.objectContent, false)).ToArray();
        bubble.tutCompleted = Off(bubble);
        return bubble;
    }

    TutAreaController Area(float x, Component content)
    {
        var area = Level.Box("TutArea", root, new Vector3(x, 0), Vector2.one, true).gameObject.AddComponent<TutAreaController>();
        (area.camBound, area.content) = (cam.GetComponent<ProCamera2DNumericBoundaries>(), content.gameObject);
        (area.boundLeft, area.boundRight) = (Off(area), Off(area));
        return area;
    }

    void Touch(Component c) { hero.transform.position = c.transform.position; Host.Run(0.1f); }

    [Fact]
    public void J18_TutorialLocksTheViewAndFinishesItsSteps()
    {
        var move = Add<TutMoveController>("TutMove", root);
        var area = move.tutAreaController = Area(10, move);
        var bubble = move.tutCharacter = Bubble(2);
        (move.panelGo, move.buttonEnable) = (Off(move), new[] { Off(move) });
        move.targets = new[] { 12, 15 }.Select(x => Level.Box("Target", root, new Vector3(x, 2), Vector2.one, true).gameObject.AddComponent<TutPointTarget>()).ToArray();
        foreach (var t in move.targets) { t.gameObject.AddComponent<Animator>(); t.gameObject.SetActive(false); }
        var kill = Add<TutDestroyController>("TutDestroy", root);
        var area2 = kill.tutAreaController = Area(30, kill);
        var bubble2 = kill.tutCharacter = Bubble(3);
        (kill.panelGo, kill.buttonFire, kill.objectToDestroy) = (Off(kill), Off(kill), new[] { Node("Enemy", root), Node("Enemy", root) });
        Wake();

        Touch(area);
        var view = (10 - 80 / 9f, 10 + 80 / 9f);
        Assert.Equal((view, view), ((area.boundLeft.transform.position.x, area.boundRight.transform.position.x), (area.camBound.LeftBoundary, area.camBound.RightBoundary)));
        Host.Run(0.7f);
        Assert.True(area.boundLeft.activeSelf && move.buttonEnable[0].activeSelf && bubble.content[0].activeSelf);
        foreach (var t in move.targets)
        {
            Assert.Equal(t, move.targets.Single(p => p.gameObject.activeSelf));
            Touch(t);
            Assert.Equal("TutpointDisappear", Played(t));
            t.Disappear();
            Assert.True(bubble.content[1].activeSelf != bubble.tutCompleted.activeSelf);
        }
        Assert.False(bubble.content[0].activeSelf || bubble.content[1].activeSelf || area.boundLeft.activeSelf);
        Assert.Equal((true, 110f), (move.panelGo.activeSelf, area.camBound.RightBoundary));
        Host.Run(1.1f);
        Assert.False(bubble.objectContent.activeSelf);

        Touch(area2);
        Host.Run(0.8f);
        Assert.True(kill.buttonFire.activeSelf && bubble2.content[0].activeSelf);
        kill.objectToDestroy[0].SetActive(false);
        Host.Step(0.1f);
        Assert.True(bubble2.content[1].activeSelf && !kill.panelGo.activeSelf);
        kill.objectToDestroy[1].SetActive(false);
        Host.Step(0.1f);
        Assert.True(kill.panelGo.activeSelf && bubble2.tutCompleted.activeSelf && !area2.boundRight.activeSelf);
    }

    PanelDieController DiePanel()
    {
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
        Context.level = 2;
        PlayerPrefs.SetInt("checkpoint_0_2", 2);
        var die = DiePanel();
        Wake();
        Die(die);
        Assert.Equal(("150", "1000"), (die.textCoinReborn.text, die.coinText.text));
        die.ContinueByPayCoin();
        Assert.Equal((850, "GameOverDisappear"), (LWDataManager.GetGolds(), Played(die)));
        die.Disable();
        Assert.Equal((2, "2", "ooxx-", 1f), (hero.Health, gui.lifeText.text, Lives(), Time.timeScale));
        Assert.True(hero.gameObject.activeSelf && gui.HUD.activeSelf && !die.gameObject.activeSelf && !GameManager.Instance.Paused);
    }

    // Price startCoin x (checkpoint + 1), doubled by each paid continue, halved once for VIP; one ad
    // continue per coin continue, and only a finished ad continues.
    [Fact]
    public void ContinuePriceAndAdContinueRules()
    {
        PlayerPrefs.SetInt("checkpoint_0_0", 2);
        var die = DiePanel();
        Wake();
        AdmobAds.Instance.RequestRewardVideo();
        Die(die);
        Assert.Equal(("150", true), (die.textCoinReborn.text, die.buttonAds.interactable));
        die.ContinueWithAds();
        Assert.Equal("GameOverDisappear", Played(die));
        die.Disable();
        AdmobAds.Instance.RequestRewardVideo();
        Die(die);
        Assert.Equal(("150", false), (die.textCoinReborn.text, die.buttonAds.interactable));
        die.ContinueByPayCoin();
        die.Disable();
        Die(die);
        Assert.Equal(("300", true), (die.textCoinReborn.text, die.buttonAds.interactable));
        die.SetVIP();
        Assert.Equal(("150", true), (die.textCoinReborn.text, die.objectVIP.activeSelf));
        AdmobAds.Instance.NextResult = ShowResult.Skipped;
        die.ContinueWithAds();
        Assert.True(die.buttonPayCoin.gameObject.activeSelf && die.gameObject.activeSelf);

        PlayerPrefs.SetInt("isVIP", 1);
        PlayerPrefs.SetInt("golds", 74);
        var vip = DiePanel();
        Die(vip);
        vip.SetVIP();
        Assert.Equal("75", vip.textCoinReborn.text);
        vip.ContinueByPayCoin();
        Context.Confirm.OnClickYes();
        Assert.True(LWDataManager.GetGolds() == 74 && gui.panelShop.activeSelf && Context.isShowTabCoin);
    }

    [Fact]
    public void TicketRetriesTheModesMinimap()
    {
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
    }

    PanelEquipWeapon Equip()
    {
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

    static string Offer(PanelEquipWeapon equip) => string.Join(" ", equip.buttonEquip.Select(b => b.textName.text + ":" + b.textPrice.text));

    [Fact]
    public void J20_InGamePanels()
    {
        PlayerPrefs.SetInt("checkpoint_0_0", 1);
        PlayerPrefs.SetInt("ownedCharacter_2", 1);
        var pause = Panel<PanelPauseController>();
        var equip = Equip();
        var sw = Panel<PanelSwitchCharacter>();
        var free = Panel<PanelFreeTryInGame>();
        (free.textNameCharacter, free.textNameGun, free.imageCharacter, free.imageGun) = (On<Text>(free), On<Text>(free), On<Image>(free), On<Image>(free));
        var heroes = Add<CharacterApplying>("Applying", root).characters = new CharacterBehavior[3];
        (sw.buttonSwitches, free.characters) = (new ButtonSwitchCharacter[3], new CharacterDatabase[3]);
        for (int i = 0; i < 3; i++)
        {
            var b = sw.buttonSwitches[i] = Add<ButtonSwitchCharacter>("Hero", sw.gameObject);
            (b.characterId, b.lockedMark) = (i, Node("Lock", b.gameObject));
            var c = free.characters[i] = ScriptableObject.CreateInstance<CharacterDatabase>();
            (c.id, c.listGun) = (i, "012345".Select(g => Item("G" + g)).ToList());
            heroes[i] = Level.Prefab<CharacterBehavior>("Hero" + i);
            heroes[i].gameObject.AddComponent<PlayerBulletStorage>();
            heroes[i].BehaviorParameters.MaxHealth = 3;
        }
        Wake();

        gui.SetPause(true);
        SoundManager.Instance.PauseMusic();
        pause.gameObject.SetActive(true);
        pause.Resume();
        Assert.Equal("PanelPauseDisappear", Played(pause));
        pause.Disable();
        Assert.False(GameManager.Instance.Paused || SoundManager.Instance.MusicPaused || pause.gameObject.activeSelf || Time.timeScale == 0);

        equip.gameObject.SetActive(true);
        Assert.Equal((0f, "0:200 2:200 3:200"), (Time.timeScale, Offer(equip)));
        equip.Close();
        equip.Disappear();
        Assert.Equal(("Disappear", 1f), (Played(equip), Time.timeScale));

        sw.gameObject.SetActive(true);
        Assert.Equal(new[] { false, true, false }, sw.buttonSwitches.Select(b => b.lockedMark.activeSelf));
        sw.OpenCharacterShop();
        Context.Confirm.OnClickYes();
        Assert.True(Context.isShowTabCharacter && gui.panelShop.activeSelf && !sw.gameObject.activeSelf);

        hero.Health = 2;
        AdmobAds.Instance.RequestRewardVideo();
        free.gameObject.SetActive(true);
        Assert.Equal(("G5", 0f), (free.textNameGun.text, Time.timeScale));
        free.FreeTry();
        Host.Step(0.1f);
        var now = GameManager.Instance.Player;
        Assert.Equal(("Hero1(Clone)", 4, 1, "oox--"), (now.name, now.GetComponent<PlayerBulletStorage>().currentWeaponIndex, Context.currentCharacter, Lives()));
        Assert.Equal(now.transform, cam.GetComponent<ProCamera2D>().CameraTargets.Single());
        Assert.True(hero == null && !free.gameObject.activeSelf && Time.timeScale == 1);
    }

    [Fact]
    public void EquipPanelFiltersTheHeldGunAndPricesByMode()
    {
        Context.currentCharacter = 2;
        LevelManager.Instance.levelConfig.isSurvival = true;
        var equip = Equip();
        Wake();
        equip.gameObject.SetActive(true);
        Assert.Equal("0:0 2:0 S:0", Offer(equip));
    }
}
