/*
 * Credits panel that scrolls a RectTransform upward at speedMove units per unscaled second until
 * its y position reaches the rect's own height. Each enable resets the scroll and sets both Spine
 * characters running. CompletedAnimation calls OnAppear, so Escape works from then on, and
 * switches the characters to idle. Close sets them running again and plays the disappear animation
 * with a callback that returns to the previous stacked panel or to the home panel.
 */
using UnityEngine;
using Spine.Unity;
using UniRx;
public class PanelCreditController : BaseSubPanel
{
    public SkeletonGraphic character1;
    public SkeletonGraphic character2;
    public RectTransform scrollRect;
    public float speedMove;

    private float maxHeight;
    private Vector2 startPos;
    private bool isMoving = true;

    // Use this for initialization
    void Awake()
    {
        // Captured once, so every enable restarts the scroll from the same place.
        maxHeight = scrollRect.sizeDelta.y;
        startPos = scrollRect.anchoredPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (isMoving)
            if (scrollRect.anchoredPosition.y < maxHeight)
            {
                // Unscaled time keeps the credits moving when the time scale is 0.
                scrollRect.anchoredPosition += new Vector2(0, 1) * speedMove * Time.unscaledDeltaTime;
            }
    }
    public override bool OnPressEscape()
    {
        if (isRuning)
            return false;
        Close();
        return true;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        isMoving = true;
        scrollRect.anchoredPosition = startPos;
        character1.AnimationState.SetAnimation(0, "run", true);
        character2.AnimationState.SetAnimation(0, "run", true);
    }
    public void CompletedAnimation()
    {
        OnAppear();
        character1.AnimationState.SetAnimation(0, "idle", true);
        character2.AnimationState.SetAnimation(0, "idle", true);
    }
    public void Close()
    {
        character1.AnimationState.SetAnimation(0, "run", true);
        character2.AnimationState.SetAnimation(0, "run", true);
        onClosePanel = () =>
        {

            if (Context.CanPopPanel())
            {
                var panel = Context.PopPanel();
                Context.PushMessage(panel);
            }
            else
            {
                MessageBroker.Default.Publish(new MainMenuMessages.HomePanelMessage());
            }
        };
        PlayDisAppear();
    }

    /// <summary>
    /// StopMoving(true) pauses the scroll, and the next enable turns it back on.
    /// </summary>
    public void StopMoving(bool isStop)
    {
        isMoving = !isStop;
    }
}
