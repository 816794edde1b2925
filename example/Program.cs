/*
 * Drives the main-menu scene through a scripted session: start-up, the Home intro and splash, the
 * what's-new and daily gift popups, one gift claim, and a round trip to the shop and back. Each
 * step is followed by Host.Run and a printed check. Animation events that clips would fire are
 * called by hand in the order the clips would reach them. The exit code reports whether Host
 * recorded any exceptions.
 */
using System;
using UnityEngine;

// The start: runs the main-menu scene on the stand-in player loop, calls the animation events its
// clips would, and prints the log.
public static class Program
{
    public static int Main()
    {
        var menu = new MenuScene();
        Host.Run(0.05f);
        Say("menu started: Home shown " + menu.home.gameObject.activeSelf + ", dark panel shown " + menu.darkPanel.activeSelf);
        // The runs add up, so after 0.05 s and then 0.1 s this check falls at 0.15 s.
        Host.Run(0.1f);
        Say("at 0.15 s: dark panel shown " + menu.darkPanel.activeSelf);

        // The Home intro clip ends, then the Splash entrance calls ShowButton.
        menu.home.OnAppear();
        menu.splash.ShowButton();
        Host.Run(0.5f);
        Say("what's new shown " + menu.whatNew.gameObject.activeSelf + ", daily gift shown " + menu.gift.gameObject.activeSelf);

        menu.whatNew.OnClickClose();
        Host.Run(0.1f);
        Say("daily gift shown " + menu.gift.gameObject.activeSelf + ", slot 0 to claim " + menu.days[0].markWaitingReward.activeSelf
            + ", get button " + menu.gift.buttonGet.gameObject.activeSelf);
        Say("coin bar: " + menu.coinText.text);

        // The claim runs first, then the gift box is closed off the shared box stack.
        menu.gift.OnClickReward();
        menu.gift.CloseCurrentBox();
        Host.Run(0.1f);
        Say("after the claim, coin bar: " + menu.coinText.text);

        menu.home.OnClickShop();
        // This calls the event that Home's closing clip would fire once it ends.
        menu.home.OnDisappear();
        Host.Run(0.1f);
        Say("shop shown " + menu.shop.gameObject.activeSelf + ", Home shown " + menu.home.gameObject.activeSelf);
        menu.shop.OnAppear();
        menu.shop.OnClickExit();
        // Exit then the closing event return the menu to Home.
        menu.shop.OnDisappear();
        Host.Run(0.1f);
        Say("back: Home shown " + menu.home.gameObject.activeSelf + ", shop shown " + menu.shop.gameObject.activeSelf);

        Say(Host.Exceptions.Count + " exceptions");
        // The exit code is 0 only when no exception was recorded, otherwise 1.
        return Host.Exceptions.Count == 0 ? 0 : 1;
    }

    static void Say(string line)
    {
        Console.WriteLine("== " + line);
    }
}
