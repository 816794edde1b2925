/*
 * Runs the main menu's splash steps. The Show methods bring the title or a button to the front.
 * ShowButton pulses every button and tilts the Play icon, then enables their Animators and hands
 * over to MainMenuController.Ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class SplashController : MonoBehaviour
{

    public Image imageTitle;
    public GameObject buttonPlay;
    public GameObject buttonLeaderboard;
    public GameObject buttonAchievement;
    public GameObject buttonShop;
    public GameObject buttonSound;
    public GameObject buttonRate;
    public GameObject buttonCredits;
    public GameObject buttonReward;
    public MainMenuController mainMenuController;
    void Start()
    {
    }

    void Update()
    {
    }

    public void ShowTitle()
    {
        // SetAsLastSibling makes this element draw above its siblings in the UI hierarchy.
        imageTitle.transform.SetAsLastSibling();
    }

    public void ShowShop()
    {
        buttonShop.transform.SetAsLastSibling();
    }

    public void ShowLeaderBoard()
    {
        buttonLeaderboard.transform.SetAsLastSibling();
    }

    public void ShowAchievement()
    {
        buttonAchievement.transform.SetAsLastSibling();
    }

    public void ShowButton()
    {
        StartCoroutine(IEShowButton());
    }

    /// <summary>
    /// Scales each button to 1.2 and turns the Play button's first child to -10 degrees over 0.3 s,
    /// then starts tweens back to scale 1 and rotation 0. WaitForSecondsRealtime ignores timeScale.
    /// </summary>
    public IEnumerator IEShowButton()
    {
        Debug.Log("Show Button Start");
        buttonShop.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.3f);
        buttonAchievement.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.3f);
        buttonLeaderboard.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.3f);
        buttonSound.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.3f);
        buttonPlay.transform.GetChild(0).DORotate(new Vector3(0, 0, -10), 0.3f);

        buttonRate.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.3f);

        buttonReward.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.3f);
        buttonCredits.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.3f);

        yield return new WaitForSecondsRealtime(0.3f);

        buttonShop.transform.DOScale(new Vector3(1f, 1f, 1), 0.3f);
        buttonAchievement.transform.DOScale(new Vector3(1f, 1f, 1), 0.3f);
        buttonLeaderboard.transform.DOScale(new Vector3(1f, 1f, 1), 0.3f);
        buttonSound.transform.DOScale(new Vector3(1f, 1f, 1), 0.3f);

        buttonRate.transform.DOScale(new Vector3(1f, 1f, 1), 0.3f);

        buttonReward.transform.DOScale(new Vector3(1f, 1f, 1), 0.3f);

        buttonPlay.transform.GetChild(0).DORotate(new Vector3(0, 0, 0), 0.3f);
        buttonCredits.transform.DOScale(new Vector3(1f, 1f, 1), 0.3f);

        // Runs as soon as the return tweens start, without waiting for them to finish.
        EnableButtonAnimator();

    }

    public void EnableButtonAnimator()
    {
        buttonShop.GetComponent<Animator>().enabled = true;
        buttonAchievement.GetComponent<Animator>().enabled = true;
        buttonLeaderboard.GetComponent<Animator>().enabled = true;
        buttonPlay.GetComponent<Animator>().enabled = true;
        buttonSound.GetComponent<Animator>().enabled = true;
        buttonRate.GetComponent<Animator>().enabled = true;
        buttonCredits.GetComponent<Animator>().enabled = true;
        buttonReward.GetComponent<Animator>().enabled = true;

        // Ready is called after every button Animator is enabled, so the start-up popups open at
        // the end of the splash.
        mainMenuController.Ready();
    }


 }
