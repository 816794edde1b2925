using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void J1_ShopOpensFromHomeAndClosesBackToIt()
    {
        var menu = new MenuScene();
        Host.Run(0.2f);
        menu.home.OnAppear();

        menu.home.OnClickShop();
        Assert.Equal("DisAppear", menu.home.GetComponent<Animator>().playedState);
        menu.home.OnDisappear();
        Assert.True(menu.shop.gameObject.activeSelf);
        Assert.False(menu.home.gameObject.activeSelf);

        menu.shop.OnAppear();
        menu.shop.OnClickExit();
        menu.shop.OnDisappear();
        Assert.True(menu.home.gameObject.activeSelf);
        Assert.False(menu.shop.gameObject.activeSelf);
        Assert.False(Context.CanPopPanel());
    }
}
