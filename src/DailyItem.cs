using UnityEngine;

// One slot of the daily gift; each UI* call shows the mark of that state and hides the others.
public class DailyItem : MonoBehaviour
{
    public bool isDisable;
    public int coinReawred;
    public GameObject markRewarded;
    public GameObject markWaitingReward;
    public GameObject markRewardedToday;
    public GameObject markCantReward;

    public void UIRewared()
    {
        ShowMark(markRewarded);
    }

    public void UIWaittingReward()
    {
        ShowMark(markWaitingReward);
    }

    public void UIRewaredToday()
    {
        ShowMark(markRewardedToday);
    }

    public void UICantReward()
    {
        ShowMark(markCantReward);
    }

    void ShowMark(GameObject mark)
    {
        foreach (GameObject other in new[] { markRewarded, markWaitingReward, markRewardedToday, markCantReward })
        {
            if (other != null)
            {
                other.SetActive(other == mark);
            }
        }
    }
}
