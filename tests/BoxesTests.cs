/*
 * Tests for the menu's cube boxes, driven through a MenuScene whose state lives in LWDataManager,
 * PlayerPrefs and Context. OpenBoxes brings the boxes panel up the way the menu would. Each test
 * then calls the panel methods that buttons or clip events would call, and checks texts, active
 * flags and stored counts. The paths covered are previewing and spending a cube, buying cubes with
 * gold or with an in-app pack, and the card progress labels read from PlayerPrefs.
 */
using System.Linq;
using UniRx;
using UnityEngine;
using Xunit;

public class BoxesTests : SceneTest
{
    /// <summary>
    /// The 0.2 s run lets the scene start before the panel message is published. OnAppear is then
    /// called directly and one 60 fps frame runs, so the panel has updated once before the caller
    /// checks it.
    /// </summary>
    static MenuScene OpenBoxes()
    {
        var menu = new MenuScene();
        Host.Run(0.2f);
        MessageBroker.Default.Publish(new MainMenuMessages.BoxesPanelMessage());
        menu.boxes.OnAppear();
        Host.Step(1 / 60f);
        return menu;
    }

    /// <summary>
    /// One entry per box, in box order: the animation name on track 0, or null when that box has no
    /// track 0.
    /// </summary>
    static string[] BoxAnimations(MenuScene menu) =>
        menu.boxes.boxes.Select(b => b.AnimationState.Tracks.TryGetValue(0, out var t) ? t.Animation : null).ToArray();

    /// <summary>
    /// Counts direct children by their own active flag (activeSelf), whatever their parents' state.
    /// </summary>
    static int Active(Transform panel) =>
        Enumerable.Range(0, panel.childCount).Count(i => panel.GetChild(i).gameObject.activeSelf);

    [Fact]
    public void J10_OpeningACubeShowsItsContentsAndRevealsACard()
    {
        // With three cubes of type 0 and none of the others, exactly one box plays normal2 at
        // first and exactly one plays normal after 1.1 s. By 5.1 s normal2 is back on some box,
        // and the labels read 3, 0, 0.
        LWDataManager.SetNumberCube(0, 3);
        var menu = OpenBoxes();
        Assert.Single(BoxAnimations(menu), a => a == "normal2");
        Host.Run(1.1f);
        Assert.Single(BoxAnimations(menu), a => a == "normal");
        Host.Run(4);
        Assert.Contains("normal2", BoxAnimations(menu));
        Assert.Equal(new[] { "3", "0", "0" }, menu.cubes.Select(c => c.textNumberCube.text));

        // Previews go from cube 2 down to cube 0. Cube 2 shows three pet slots and one hero slot,
        // with its open button disabled at a count of 0, and cube 1 hides the buy button. Cube 0
        // shows one pet and three hero slots with its own hero sprites, its name, coin range and
        // count, and both buttons enabled.
        menu.cubes[2].OpenCube();
        var open = menu.openBox;
        Assert.Equal((3, 1), (Active(open.panelPet), Active(open.panelHero)));
        Assert.False(open.buttonOpen.interactable);
        menu.cubes[1].OpenCube();
        Assert.False(open.buttonBuyBox.activeSelf);
        menu.cubes[0].OpenCube();
        Assert.Equal(("Cube 0", "100 - 500", "3 CUBES"), (open.textNameCube.text, open.textCoin.text, open.textNumberCube.text));
        Assert.Equal((1, 3), (Active(open.panelPet), Active(open.panelHero)));
        Assert.Equal(menu.cubes[0].config.heroCards[2].image, open.panelHero.GetChild(2).GetComponent<UnityEngine.UI.Image>().sprite);
        Assert.True(open.buttonBuyBox.activeSelf && open.buttonOpen.interactable);

        // Opening spends one cube, 3 to 2. The stored count, the cube's label and the preview's
        // label all follow at once, and the card view is shown before its reveal.
        open.OpenBox();
        Assert.Equal(2, LWDataManager.GetNumberCube(0));
        Assert.Equal("2", menu.cubes[0].textNumberCube.text);
        Assert.Equal("2 CUBES", open.textNumberCube.text);
        Assert.True(menu.gotCard.gameObject.activeSelf);
        menu.cubeReveal.ShowCard(); // the box clip's event
        Assert.True(menu.gotCard.card.activeSelf && menu.gotCard.objectLight.activeSelf);
        Assert.False(menu.gotCard.panelInfo.activeSelf);
        // The info panel is still hidden right after the reveal and shown once 2.1 s have run.
        Host.Run(2.1f);
        Assert.True(menu.gotCard.panelInfo.activeSelf);
    }

    [Fact]
    public void BuyingCubesWithGoldTakesThePriceOrOffersTheShop()
    {
        var menu = OpenBoxes();
        menu.cubes[0].OpenCube();
        // BuyCube leads to the pack list, and pack 0 opens the confirm box priced in gold: 500 for
        // one cube 0, shown with skin0 and no in-app button.
        menu.openBox.BuyCube();
        menu.iapCube.BuyPack(0);
        var buy = menu.confirmBuy;
        Assert.Equal(("500", "1 x Cube 0", "skin0"), (buy.textCoin.text, buy.packInfo.text, buy.skeletonBox.Skeleton.Skin));
        Assert.False(buy.buttonIAP.activeSelf);

        // With 600 gold the purchase takes 500, leaving 100, and adds one cube 0.
        LWDataManager.AddGolds(600);
        buy.BuyCoin();
        Assert.Equal((100, 1), (LWDataManager.GetGolds(), LWDataManager.GetNumberCube(0)));

        // At 100 gold a second purchase changes neither gold nor cubes and asks to open the shop
        // instead.
        buy.BuyCoin();
        Assert.Equal((100, 1), (LWDataManager.GetGolds(), LWDataManager.GetNumberCube(0)));
        Assert.Equal("Not Enough Money. Open Shop?", menu.confirm.textMessage.text);
        // A box pushed on the stack beforehand shows that accepting clears the whole box stack.
        BaseBox.StackBox.Push(menu.whatNew);
        menu.confirm.OnClickYes();
        Assert.Empty(BaseBox.StackBox);
        menu.boxes.OnDisappear();
        Assert.True(menu.shop.gameObject.activeSelf);
        Assert.False(Context.isShowTabCoin); // the shop opened on its coin tab
        // Opening the shop this way also leaves Upgrade as the next panel to pop.
        Assert.Equal(PanelEnum.Upgrade, Context.PopPanel());
    }

    [Fact]
    public void AnInAppCubePackIsNeverGrantedUnpaid()
    {
        var menu = OpenBoxes();
        // Pack 1 is an in-app pack: the in-app button shows and its price text reads "--". Buying
        // it only logs that cube_pack_3 was not paid, and cube 2's count and gold both stay 0.
        menu.iapCube.BuyPack(1);
        Assert.True(menu.confirmBuy.buttonIAP.activeSelf);
        Assert.Equal("--", menu.confirmBuy.textIAP.text);
        menu.confirmBuy.BuyIAP();
        Assert.True(Logged("InappController: cube_pack_3 not paid"));
        Assert.Equal((0, 0), (LWDataManager.GetNumberCube(2), LWDataManager.GetGolds()));
    }

    [Fact]
    public void CardProgressCountsToFourPowerLevelForPetsAndTenOtherwise()
    {
        // Pet card targets are 4 to the pet's level: level 0 gives /1 and petLevel_1 = 2 gives
        // /16. Hero cards target 10. Pets 0 to 2 come before heroes 0 to 2, and a card with no
        // stored count shows 0.
        PlayerPrefs.SetInt("card_PET_0", 3);
        PlayerPrefs.SetInt("card_PET_1", 5);
        PlayerPrefs.SetInt("petLevel_1", 2);
        PlayerPrefs.SetInt("card_HERO_0", 9);
        PlayerPrefs.SetInt("card_HERO_1", 10);
        var menu = OpenBoxes();
        var cards = menu.cards;
        Assert.Equal(new[] { "3/1", "5/16", "0/1", "9/10", "10/10", "0/10" }, cards.Select(c => c.cardText.text));
        // A material is set on every card except the 5/16 and 10/10 ones.
        Assert.Equal(new[] { true, false, true, true, false, true }, cards.Select(c => c.cardImage.material != null));
    }
}
