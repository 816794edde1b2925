/*
 * Tests for the daily gift box on the menu. Open shows it through Home's reward button, DaysLater
 * moves the stored claim time back and lets the gift's timer notice, and Claimable reads a slot's
 * waiting mark. The tests follow a first claim, a disabled slot, a next-day streak, a missed day
 * that restarts at slot 0, and a full week that wraps.
 */
using UnityEngine;
using Xunit;

public class DailyGiftTests : SceneTest
{
    // The menu with the gift opened by Home's reward button, after its first day check.
    static MenuScene Open()
    {
        var menu = new MenuScene();
        Host.Run(0.1f);
        menu.home.ShowDailyReward();
        Host.Run(0.1f);
        return menu;
    }

    // The last claim is moved days back; the gift's once-a-second check sees it.
    static void DaysLater(int days)
    {
        LWDataManager.WriteTimestamp(UnbiasedTime.Instance.Now().AddDays(-days));
        Host.Run(1.1f, 0.5f);
    }

    static bool Claimable(MenuScene menu, int day) => menu.days[day].markWaitingReward.activeSelf;

    [Fact]
    public void J5_FirstRunClaimsSlot0OnceAndClosesToTheBoxBelow()
    {
        var menu = new MenuScene();
        Host.Run(0.1f);
        // WhatNew is shown first so that closing the gift can be seen to return to it.
        menu.whatNew.Show();
        menu.home.ShowDailyReward();
        Host.Run(0.1f);
        Assert.True(Claimable(menu, 0));
        Assert.True(menu.days[1].markCantReward.activeSelf);
        Assert.True(menu.gift.buttonGet.gameObject.activeSelf);

        // Slot 0 pays 100 gold, updates the coin label at once and logs daily_login 0.
        menu.gift.OnClickReward();
        Assert.Equal(100, LWDataManager.GetGolds());
        Assert.Equal("100", menu.coinText.text);
        Assert.True(Logged("Analytics: daily_login 0"));
        Assert.True(menu.days[0].markRewardedToday.activeSelf);
        Host.Run(1.1f); // later the same day
        Assert.False(menu.gift.buttonGet.gameObject.activeSelf);
        Assert.True(menu.days[0].markRewardedToday.activeSelf);

        menu.gift.CloseCurrentBox();
        Assert.False(menu.gift.gameObject.activeSelf);
        Assert.True(menu.whatNew.gameObject.activeSelf);
        Assert.Same(menu.whatNew, BaseBox.currentBaseBox);
    }

    [Fact]
    public void StreakNextDayMissedDayWrapAndDisabledSlot()
    {
        var menu = Open();
        // A disabled slot still logs the claim, but it pays nothing and stays claimable.
        menu.days[0].isDisable = true;
        menu.gift.OnClickReward();
        Assert.Equal(0, LWDataManager.GetGolds());
        Assert.True(Logged("Analytics: daily_login 0"));
        Assert.True(Claimable(menu, 0));

        menu.days[0].isDisable = false;
        menu.gift.OnClickReward();
        // The next day, claimed slot 0 shows as rewarded, and slot 1 pays 200, bringing gold to
        // 300.
        DaysLater(1);
        Assert.True(menu.days[0].markRewarded.activeSelf);
        Assert.True(Claimable(menu, 1));
        menu.gift.OnClickReward();
        Assert.Equal(300, LWDataManager.GetGolds());

        DaysLater(2); // a day missed
        Assert.True(Claimable(menu, 0));
        Assert.True(menu.days[1].markCantReward.activeSelf);
        // Slot d pays 100 × (d + 1). The week adds 100 + 200 + ... + 700 = 2800 to the 300 held,
        // giving 3100, and slot 0 is claimable again afterwards.
        for (int day = 0; day < 7; day++)
        {
            Assert.True(Claimable(menu, day));
            menu.gift.OnClickReward();
            DaysLater(1);
        }
        Assert.True(Claimable(menu, 0));
        Assert.True(menu.days[6].markCantReward.activeSelf);
        Assert.Equal(3100, LWDataManager.GetGolds());
    }
}
