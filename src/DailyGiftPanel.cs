/*
 * Seven-slot daily login reward (indexes 0 to 6) stored through LWDataManager as a last claimed
 * index, a per-slot claimed flag and the time of the last claim. Calendar dates, not 24-hour
 * spans, decide when a new day starts. Once per second Update checks for a new day: if yesterday's
 * slot was claimed the streak moves on, otherwise the streak is reset to slot 0. UpdateUI then
 * redraws every slot as claimed, waiting, claimed today or locked.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.CorgiEngine;
using UniRx;

public class DailyGiftPanel : BaseBox
{
    [SerializeField] private DailyItem[] dailyItems;

    public Button buttonGet;
    [SerializeField]
    private AudioClip rewardSound;

    // Use this for initialization
    void Start()
    {
        UpdateUI();
    }

    private float cooldownUpdate;
    // Update is called once per frame
    void Update()
    {
        cooldownUpdate -= Time.deltaTime;
        if (cooldownUpdate <= 0)
        {
            
            if (IsNewDay())
            {
                // Both times are cut to their date so only the calendar difference counts.
                var yestoday = LWDataManager.ReadTimestamp(UnbiasedTime.Instance.Now().AddDays(-1));
                yestoday = new System.DateTime(yestoday.Year, yestoday.Month, yestoday.Day);
                var now = UnbiasedTime.Instance.Now();
                now = new System.DateTime(now.Year, now.Month, now.Day);
                // Example: slot 2 was claimed on the 10th and it is now the 11th. The difference
                // is one day, so slot 3's flag is cleared and slot 3 becomes claimable. If nothing
                // was claimed on the 11th, on the 12th the difference is 2 and the streak resets.
                if(LWDataManager.IsGetRewarded(LastDayRewardIndex()) && (now - yestoday).Days == 1)
                {
                    LWDataManager.SetGetRewarded(TodayReward(), false);
                }
                else
                {
                    // After the reset the last index is -1 and the stored time is yesterday, so
                    // TodayReward returns 0.
                    ResetDay();
                }
                UpdateUI();
            }
            // Limits the date check to once per second.
            cooldownUpdate = 1;
        }
    }

    public void UpdateUI()
    {
        int todayReward = TodayReward();
        for (int i = 0; i < dailyItems.Length; i++)
        {
            // Slots before today are always drawn as already rewarded.
            if (i < todayReward)
            {
                dailyItems[i].UIRewared();
            }
            else if (i == todayReward)
            {
                var isRecieved = IsGetRewarded(i);
                if (!isRecieved)
                {
                    dailyItems[i].UIWaittingReward();
                    // The claim button is shown only while today's slot is still unclaimed.
                    buttonGet.interactable = true;
                    buttonGet.gameObject.SetActive(true);
                }
                else
                {
                    buttonGet.interactable = false;
                    buttonGet.gameObject.SetActive(false);
                    dailyItems[i].UIRewaredToday();
                }
            }
            else
            {
                dailyItems[i].UICantReward();
            }
        };
    }
    public void OnClickReward()
    {
        int todayReward = TodayReward();
        var dailyItem = dailyItems[todayReward];
        // A disabled item pays nothing. The analytics call below still runs.
        if (!dailyItem.isDisable)
        {
            LWDataManager.AddGolds(dailyItem.coinReawred);
            // Published so listeners such as CoinBar refresh the displayed gold.
            MessageBroker.Default.Publish(new ShopMessages.CoinMessage());
            // Storing today's index and the current time makes IsNewDay false until the next date.
            // TodayReward then keeps returning this slot, and UpdateUI shows it as claimed today.
            LWDataManager.SetLastDayRewardIndex(todayReward);
            LWDataManager.SetGetRewarded(todayReward, true);
            LWDataManager.WriteTimestamp(UnbiasedTime.Instance.Now());

            UpdateUI();

            SoundManager.Instance.PlayOneShot(rewardSound, 1);
        }

        Analytics.LogDailyLogin(todayReward);
    }

    /// <summary>
    /// On a new day the slot after the last claimed one is due, and it wraps after 6. For example,
    /// last 2 gives 3 and last 6 gives 0. On the same day it returns the last claimed slot.
    /// </summary>
    private int TodayReward()
    {
        int lastDayReward = LastDayRewardIndex();
        if (IsNewDay())
        {
            if (lastDayReward >= 6)
            {
                return 0;
            }
            else
            {
                return lastDayReward + 1;
            }
        }
        else
        {
            return lastDayReward;
        }
    }

    private void ResetDay()
    {
        for (int i = 0; i < 6; i++)
        {
            LWDataManager.SetGetRewarded(i, false);
        }
        LWDataManager.SetLastDayRewardIndex(-1);
        LWDataManager.WriteTimestamp(UnbiasedTime.Instance.Now().AddDays(-1));
    }

    private int LastDayRewardIndex()
    {
        return LWDataManager.GetLastDayRewardIndex();
    }
    public bool IsNewDay()
    {
        var timestamp = LWDataManager.ReadTimestamp(UnbiasedTime.Instance.Now().AddDays(-1));
        timestamp = new System.DateTime(timestamp.Year, timestamp.Month, timestamp.Day);
        var now = UnbiasedTime.Instance.Now();
        now = new System.DateTime(now.Year, now.Month, now.Day);

        // 23:59 to 00:01 already counts as a new day. A clock set back gives a negative difference
        // and returns false.
        return (now - timestamp).Days > 0;
    }

    private bool IsGetRewarded(int dayIndex)
    {
        return LWDataManager.IsGetRewarded(dayIndex);
    }
    /// <summary>
    /// While a box is current, this panel hides, pops the BaseBox stack and shows the box that is
    /// then current, if it is a different one, returning true. With no current box it only hides
    /// itself when active and returns false.
    /// </summary>
    public override bool CloseCurrentBox()
    {
        if (currentBaseBox != null)
        {
            this.Hide();
            BaseBox.StackBox.Pop();
            if (currentBaseBox != null && currentBaseBox != this)
            {
                currentBaseBox.Show();
            }
            return true;
        }
        if (currentBaseBox == null && gameObject.activeInHierarchy)
        {
            this.Hide();
        }
        return false;
    }
}
