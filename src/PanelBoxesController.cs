/*
 * Cube-box menu panel built on BaseSubPanel. Escape and Close play the disappear animation, and
 * the onClosePanel callback set just before decides what opens next: the previous panel from
 * Context's stack, or the map panel. After OnClickInapp it opens the shop instead. Every
 * timeOutAnimation seconds Update picks a random box skeleton and plays "normal2" for one
 * real-time second before returning to "normal".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using MoreMountains.Tools;
using System;
using UniRx;
public class PanelBoxesController : BaseSubPanel
{
    public SkeletonGraphic[] boxes;
    public float timeOutAnimation;
    public PanelOpenBoxController panelOpenBox;
    private float timeOut;
    public override bool OnPressEscape()
    {
        // Ignored while the panel is still appearing or already disappearing. False tells the
        // caller the key was not handled.
        if (isRuning)
            return false;
        Close();
        return true;
    }
    public override void Close()
    {
        // The callback must be set before PlayDisAppear, because OnDisappear invokes it when the
        // animation ends.
        onClosePanel = () =>
        {

            if (Context.CanPopPanel())
            {
                var panel = Context.PopPanel();
                Context.PushMessage(panel);
            }
            else
            {
                MessageBroker.Default.Publish(new MainMenuMessages.MapPanelMessage());
            }
        };
        PlayDisAppear();
        if (Context.isIngame)
            Context.isOpenSwitch = false;
    }
    public void Disable()
    {
        gameObject.SetActive(false);
    }
    public void OnClickInapp()
    {
        Context.isShowTabCoin = true;
        Context.PushPanel(PanelEnum.Upgrade);
        onClosePanel = () => {
            MessageBroker.Default.Publish(new MainMenuMessages.ShopPanelMessage());
        };
        PlayDisAppear();
    }

    // Update is called once per frame
    void Update()
    {
        // timeOut starts at 0, so the first random animation plays on the first frame.
        if (timeOut > 0)
        {
            timeOut -= Time.deltaTime;
        }
        else
        {
            timeOut = timeOutAnimation;
            StartCoroutine(IEStartAnimation());
        }
    }
    System.Collections.IEnumerator IEStartAnimation()
    {
        int indexBox = UnityEngine.Random.Range(0, boxes.Length);
        var state = boxes[indexBox].AnimationState;
        state.SetAnimation(0, "normal2", true);
        // Real-time wait, so the swap back to "normal" still happens when the time scale is 0.
        yield return new WaitForSecondsRealtime(1);
        state.SetAnimation(0, "normal", true);
    }
}
