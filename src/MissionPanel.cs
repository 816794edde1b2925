/*
 * Lists the missions named in the dash-separated ID string LWDataManager.Mission and sums their
 * coin reward. A fully watched rewarded ad replaces the whole set.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionPanel : MonoBehaviour
{

    [SerializeField][Header("UI Reference")]
    private MissionItem[] missionItems;
    [SerializeField]
    private Text rewardText;

    [SerializeField]
    private Button claimButton;

    int reward;

    [SerializeField]
    private MissionDatabase database;
    /// <summary>
    /// The first check runs after 1 second and later ones every 2 seconds, on unscaled time so a
    /// zero timeScale does not stop them. The button is enabled only while an ad is ready.
    /// </summary>
    float cooldown = 1f;
    void Update()
    {
        cooldown -= Time.unscaledDeltaTime;
        if (cooldown <= 0)
        {
            if (!AdmobAds.Instance.IsRewardReady())
                AdmobAds.Instance.RequestRewardVideo();
            claimButton.interactable = AdmobAds.Instance.IsRewardReady();
            cooldown = 2f;

        }
    }
    void OnEnable()
    {
        OnUpdateUI();
    }

    public void OnClickSkip()
    {
        AdmobAds.Instance.ShowVideoReward(HandleShowResult, true);
    }


    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                // Only a finished ad swaps the missions; skipped or failed ads only log.
                ChangeMission(); 
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }


    void OnUpdateUI()
    {
        string[] missions = LWDataManager.Mission.Split('-');
        // With no stored missions, a new set is drawn, and ChangeMission calls this method again
        // to show it.
        if (string.IsNullOrEmpty(LWDataManager.Mission))
        {
            Debug.LogError("ChangeMisssion");
            ChangeMission();
            return;
        }

       
        foreach(var item in missionItems)
        {
            item.gameObject.SetActive(false);
        }

        reward = 0;
        for(int i = 0; i < missions.Length; i++)
        {
            if (string.IsNullOrEmpty(missions[i]))
                continue;

            Mission mission =  MissionServices.Instance.GetMission(missions[i]);
            // Rows match by position, so the ID at index i fills missionItems[i]. Rows without an
            // ID stay hidden.
            missionItems[i].UpdateUI(mission);
            // Reward plus its bonus percentage; for example, reward 100 with bonus 20 adds 100 +
            // 20 = 120 coins.
            reward += (mission.reward + Mathf.RoundToInt((mission.reward * mission.bonus / 100)));
        }

        rewardText.text = reward + " Coins";
    }

    void ChangeMission()
    {
        MissionServices.Instance.ChangeMission();
        OnUpdateUI();
    }
}
