/*
 * Fills one mission row from a Mission and its saved progress, sets the "progress / total" text
 * and check mark, and makes the row visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionItem : MonoBehaviour
{
    [SerializeField]
    private Image missionIcon;

    [SerializeField]
    private GameObject checkedImage;

    [SerializeField]
    private Text descriptionText;

    [SerializeField]
    private Text progressText;

    [SerializeField]
    private Image[] grayScaleList;

    [SerializeField]
    private Material grayMaterial;

    [SerializeField]
    private Material defaultMaterial;

    public void UpdateUI(Mission mission)
    {
        missionIcon.sprite = mission.icon;
        descriptionText.text = mission.missionName;

        bool isComplete = LWDataManager.IsMissionComplete(mission);
        checkedImage.SetActive(isComplete);

        progressText.text = LWDataManager.GetMissionProgress(mission.targetID) + " / " + mission.total;
        gameObject.SetActive(true);

        // Completed missions get grayMaterial on every listed image; null restores Unity's default
        // UI material.
        foreach(var imgae in grayScaleList)
        {
            if (isComplete)
                imgae.material = grayMaterial;
            else
                imgae.material = null;
        }
    }
}
