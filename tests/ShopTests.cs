/*
 * Drives the menu scene through its shop, credits and mission panels, checking what each one shows
 * and where its exit leads. Each test builds a fresh MenuScene through Menu. Panels open through
 * home clicks or MessageBroker messages, and the tests step each panel's lifecycle by hand:
 * OnAppear, then the click, then OnDisappear, in that order. Private fields are read by reflection
 * through Field. The drawn missions are read back from the dash-separated LWDataManager.Mission
 * string, and notifications are checked through Logged and Host.Logs.
 */
using System.Linq;
using System.Reflection;
using MoreMountains.CorgiEngine;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : SceneTest
{
    /// <summary>
    /// Reads an instance field, public or not, by name and casts it to T. If the name is wrong,
    /// GetField returns null and GetValue throws NullReferenceException. If T is wrong, the cast
    /// throws InvalidCastException.
    /// </summary>
    static T Field<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

    /// <summary>
    /// Lets the host run for 0.2 after building the scene, then shows home by calling OnAppear,
    /// because the tests drive panel lifecycles themselves.
    /// </summary>
    static MenuScene Menu()
    {
        var menu = new MenuScene();
        Host.Run(0.2f);
        menu.home.OnAppear();
        return menu;
    }

    /// <summary>
    /// Keeps the saved order: "M0-M2-M9" gives three missions in that order, each looked up by ID
    /// through MissionServices.
    /// </summary>
    static Mission[] Missions() => LWDataManager.Mission.Split('-').Select(MissionServices.Instance.GetMission).ToArray();

    /// <summary>
    /// Opening needs both steps, the published message first and then an explicit OnAppear on the
    /// mission node.
    /// </summary>
    static void OpenMissions(MenuScene menu)
    {
        MessageBroker.Default.Publish(new MainMenuMessages.MissionPanelMessage());
        menu.mission.OnAppear();
    }

    [Fact]
    public void J7_ShopOpensOnTheAskedTabAndExitsThroughTheStack()
    {
        var menu = Menu();
        var tabs = Field<Toggle[]>(menu.shop, "tabToggle");
        var views = Field<GameObject[]>(menu.shop, "shopScrollview");
        // The flag is set before the click so the shop opens on the character view, and the shop
        // clears it afterwards.
        Context.isShowTabCharacter = true;
        menu.home.OnClickShop();
        menu.home.OnDisappear();
        // The scroll views follow the toggles by index, so index 1 is the character view.
        Assert.Equal(new[] { false, true, false }, views.Select(v => v.activeSelf));
        Assert.False(Context.isShowTabCharacter);

        tabs[2].isOn = true; // the tab group turns the others off
        tabs[1].isOn = false;
        Assert.Equal(new[] { false, false, true }, views.Select(v => v.activeSelf));

        // UpdateUI must run to reread the owned flag. Item 0 counts as owned with no preference
        // set, and the unowned item 1 shows its price instead.
        PlayerPrefs.SetInt("ownedCharacter_2", 1);
        menu.shop.UpdateUI();
        var items = menu.shop.characterShopItems;
        Assert.Equal(new[] { true, false, true }, items.Select(i => i.ownedMark.activeSelf));
        Assert.Equal("1000", items[1].priceText.text);

        // When the shop is opened straight from Home, exit shows Home and hides the shop.
        menu.shop.OnAppear();
        menu.shop.OnClickExit();
        menu.shop.OnDisappear();
        Assert.True(menu.home.gameObject.activeSelf);
        Assert.False(menu.shop.gameObject.activeSelf);
    }

    [Fact]
    public void ShopCoinTabWinsAndInGameExitReopensOnlyAnOpenSwitchPanel()
    {
        var menu = Menu();
        var views = Field<GameObject[]>(menu.shop, "shopScrollview");
        // With both flags set, the coin view at index 0 wins and both flags are cleared.
        Context.isShowTabCharacter = Context.isShowTabCoin = true;
        // The message alone, without a home click, is enough to apply the tab flags.
        MessageBroker.Default.Publish(new MainMenuMessages.ShopPanelMessage());
        Assert.Equal(new[] { true, false, false }, views.Select(v => v.activeSelf));
        Assert.False(Context.isShowTabCharacter || Context.isShowTabCoin);

        // No panel on the stack: exit goes Home.
        menu.shop.OnAppear();
        menu.shop.OnClickExit();
        menu.shop.OnDisappear();
        Assert.True(menu.home.gameObject.activeSelf);

        // With a GUIManager and a LevelManager under the root, exit takes the in-game path. The
        // switch panel is created inactive and is reactivated only when Context.isOpenSwitch was
        // true.
        var gui = MenuScene.Add<GUIManager>("GUIManager", menu.root);
        gui.panelSwitch = MenuScene.Node("PanelSwitch", gui.gameObject, false);
        MenuScene.Add<LevelManager>("LevelManager", menu.root);
        foreach (bool wasOpen in new[] { false, true })
        {
            Context.isOpenSwitch = wasOpen;
            // The previous pass's exit hid the shop, so each pass reactivates it first.
            menu.shop.gameObject.SetActive(true);
            menu.shop.OnAppear();
            menu.shop.OnClickExit();
            menu.shop.OnDisappear();
            Assert.Equal(wasOpen, gui.panelSwitch.activeSelf);
        }
    }

    [Fact]
    public void J8_CreditsRollUpOnUnscaledTimeAndRestartOnEachOpening()
    {
        var menu = Menu();
        var content = menu.credits.scrollRect;
        menu.home.OnClickCredits();
        menu.home.OnDisappear();
        // The roll still moves with timeScale at zero, so it runs on unscaled time, at about 100
        // units per second.
        Time.timeScale = 0;
        Host.Run(1);
        Assert.InRange(content.anchoredPosition.y, 99, 102);
        // StopMoving(true) holds the position through the next second, and StopMoving(false)
        // resumes from there.
        menu.credits.StopMoving(true);
        Host.Run(1);
        Assert.InRange(content.anchoredPosition.y, 99, 102);
        menu.credits.StopMoving(false);
        Host.Run(20);
        Assert.InRange(content.anchoredPosition.y, 1500, 1502);

        // CompletedAnimation, Close and OnDisappear, in that order, bring Home back.
        menu.credits.CompletedAnimation();
        menu.credits.Close();
        menu.credits.OnDisappear();
        Assert.True(menu.home.gameObject.activeSelf);
        // Reopening resets the roll to 0, and it climbs again at the same pace: 49 to 52 after
        // 0.5.
        menu.home.OnAppear();
        menu.home.OnClickCredits();
        menu.home.OnDisappear();
        Assert.Equal(0, content.anchoredPosition.y);
        Host.Run(0.5f);
        Assert.InRange(content.anchoredPosition.y, 49, 52);
    }

    [Fact]
    public void J9_MissionsAreDrawnShownAnnouncedAndRenewed()
    {
        var menu = Menu();
        // Three seconds pass before reading so that the scene has drawn its three distinct
        // missions.
        Host.Run(3);
        var missions = Missions();
        Assert.Equal(3, missions.Distinct().Count());
        OpenMissions(menu);
        Assert.Equal("0 / " + missions[0].total, Field<Text>(menu.missionRows[0], "progressText").text);

        // Filling one mission to its total is announced by name within three seconds.
        LWDataManager.SetMissionProgress(missions[0].targetID, missions[0].total);
        Host.Run(3);
        Assert.True(Logged("Notification: " + missions[0].missionName + " COMPLETED"));

        foreach (var m in missions) LWDataManager.SetMissionProgress(m.targetID, m.total);
        Host.Run(3);
        // Each reward adds bonus percent of itself, rounded; the row test below shows a worked
        // total.
        var sum = missions.Sum(m => m.reward + Mathf.RoundToInt(m.reward * m.bonus / 100));
        Assert.True(Logged("Notification: Missions Completed " + sum + " Coins"));
        Host.Run(2);
        Assert.True(Logged("Notification: New Missions Received"));
        // After the summary and renewal notices, the saved string no longer matches the old IDs
        // joined by '-'.
        var renewed = LWDataManager.Mission;
        Assert.NotEqual(string.Join("-", missions.Select(m => m.ID)), renewed);

        menu.missionPanel.OnClickSkip();
        Assert.NotEqual(renewed, LWDataManager.Mission);
    }

    [Fact]
    public void MissionDrawsComeFromActiveMissionsOfReachedZones()
    {
        // Only the scene's start-up is needed before MissionServices draws; no panel is opened.
        new MenuScene();
        Host.Run(0.1f);
        // With no level passed, every one of twenty draws returns only active zone-0 missions.
        for (int i = 0; i < 20; i++)
            Assert.All(MissionServices.Instance.GetRandom(), m => Assert.True(m.zone == 0 && m.isActive));
        // Marking levels 0 to 2 of zone 0 passed lets draws include zone 1, but never a later
        // zone.
        for (int level = 0; level < 3; level++) PlayerPrefs.SetInt("passedLevel_0_" + level, 1);
        var drawn = Enumerable.Range(0, 20).SelectMany(_ => MissionServices.Instance.GetRandom()).ToList();
        Assert.Contains(drawn, m => m.zone == 1);
        Assert.All(drawn, m => Assert.True(m.zone <= 1 && m.isActive));
    }

    [Fact]
    public void MissionRowsShowProgressAndTheRewardAddsTheBonus()
    {
        // The mission string and progress are set before Menu, so the panel reads them when it
        // first shows.
        LWDataManager.Mission = "M0-M2-M9";
        LWDataManager.SetMissionProgress("target0", 2);
        LWDataManager.SetMissionProgress("target9", 50);
        var menu = Menu();
        OpenMissions(menu);
        var rows = menu.missionRows;
        Assert.Equal("1880 Coins", Field<Text>(menu.missionPanel, "rewardText").text); // 100 + 330 + 1450
        Assert.Equal(new[] { "2 / 5", "0 / 15", "50 / 50" }, rows.Select(r => Field<Text>(r, "progressText").text));
        // Only a row whose progress reaches its total gets the check mark, and only that row's
        // icon carries a material.
        Assert.Equal(new[] { false, false, true }, rows.Select(r => Field<GameObject>(r, "checkedImage").activeSelf));
        Assert.Null(Field<Image>(rows[0], "missionIcon").material);
        Assert.NotNull(Field<Image>(rows[2], "missionIcon").material);

        // Deactivating the panel first makes OpenMissions show it anew; with two missions, the
        // third row hides.
        LWDataManager.Mission = "M1-M3";
        menu.mission.gameObject.SetActive(false);
        OpenMissions(menu);
        Assert.False(rows[2].gameObject.activeSelf);
        Assert.Equal("670 Coins", Field<Text>(menu.missionPanel, "rewardText").text); // 210 + 460
    }

    [Fact]
    public void OnlyAnAdWatchedToTheEndRenewsTheMissions()
    {
        var menu = Menu();
        Host.Run(3);
        OpenMissions(menu);
        var before = LWDataManager.Mission;
        // A Skipped result leaves the missions unchanged, as does the failed show that follows.
        AdmobAds.Instance.NextResult = ShowResult.Skipped;
        menu.missionPanel.OnClickSkip();
        Assert.Equal(before, LWDataManager.Mission);
        menu.missionPanel.OnClickSkip(); // no ad loaded: it fails
        Assert.True(Logged("The ad failed to be shown."));
        Assert.Equal(before, LWDataManager.Mission);

        Host.Run(2.1f); // the panel asks for a new ad
        // After the wait the claim button is interactable again, and a Finished result then renews
        // the missions.
        Assert.True(Field<Button>(menu.missionPanel, "claimButton").interactable);
        AdmobAds.Instance.NextResult = ShowResult.Finished;
        menu.missionPanel.OnClickSkip();
        Assert.NotEqual(before, LWDataManager.Mission);
    }

    [Fact]
    public void EachCompletedMissionIsAnnouncedOnce()
    {
        var menu = Menu();
        Host.Run(3);
        var missions = Missions();
        LWDataManager.SetMissionProgress(missions[1].targetID, missions[1].total);
        // Nine seconds of running still leave one COMPLETED line, so a finished mission is not
        // announced again.
        Host.Run(9);
        Assert.Single(Host.Logs, l => l.Contains("COMPLETED"));

        foreach (var m in missions) LWDataManager.SetMissionProgress(m.targetID, m.total);
        Host.Run(5);
        // The count of three includes the earlier line. The summary and the renewal each appear
        // once, and the renewed set starts incomplete.
        Assert.Equal(3, Host.Logs.Count(l => l.Contains(" COMPLETED")));
        Assert.Single(Host.Logs, l => l.Contains("Missions Completed"));
        Assert.Single(Host.Logs, l => l.Contains("New Missions Received"));
        Assert.All(Missions(), m => Assert.False(LWDataManager.IsMissionComplete(m)));
    }
}
