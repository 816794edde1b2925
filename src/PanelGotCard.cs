/*
 * Reveal screen for an opened cube. SetupData shows the box animation in the cube's skin, with the
 * card active but the light and info panel hidden. ShowCard turns the light on, and after two
 * real-time seconds hides the box animation and shows the info panel. UICubeController.ShowCard
 * forwards to ShowCard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
public class PanelGotCard : MonoBehaviour
{

    public SkeletonAnimator skeletonAnimator;
    public CubeObject config;
    public GameObject card;
    public GameObject panelInfo;
    public GameObject objectLight;
    public GameObject buttonOK;
    // Use this for initialization
    void Start()
    {
    }
    public void SetupData(CubeObject data)
    {
        config = data;
        card.SetActive(true);
        panelInfo.SetActive(false);
        objectLight.SetActive(false);
        skeletonAnimator.gameObject.SetActive(true);
        skeletonAnimator.skeleton.SetSkin("skin" + config.idCube);
    }
    private void OnEnable()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void ShowCard()
    {
        card.SetActive(true);
        objectLight.SetActive(true);
        StartCoroutine(IEHideBox());
    }

    System.Collections.IEnumerator IEHideBox()
    {
        // Real-time wait, so the reveal finishes even when the time scale is 0.
        yield return new WaitForSecondsRealtime(2);
        skeletonAnimator.gameObject.SetActive(false);
        panelInfo.SetActive(true);
    }
}
