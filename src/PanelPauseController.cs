/*
 * Handles the pause panel's buttons. Resume only plays the disappear animation, Disable hides the
 * panel and restores time, the pause state and music, and GoToMenu shows an interstitial before
 * loading the main menu.
 */
using UnityEngine;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;

public class PanelPauseController : MonoBehaviour
{
    Animator animator;

	void Awake ()
    {
        animator = GetComponent<Animator>();
	}

	// Use this for initialization
	void Start ()
    {
		
	}

    // Update is called once per frame
    void Update()
    {

    }

    public void Disappear()
    {
        animator.Play("PanelPauseDisappear", 0);
    }

    public void Resume()
    {
       Disappear();
    }

    public void GoToMenu()
    {
        //show interstitial
        PersistentSingleton<AdmobAds>.Instance.ShowInterstitial();

        LevelManager.Instance.GotoLevel("Contra_MainMenu");            
    }

    public void ShowControllerConfig()
    {
        // Hides this panel before opening the controller config panel from GUIManager, leaving
        // time and the pause state as they are.
        gameObject.SetActive(false);
        GUIManager.Instance.panelConfigController.SetActive(true);
    }

    public void Disable()
    {
        gameObject.SetActive(false);
        Time.timeScale = 1;
        GUIManager.Instance.SetPause(false);
        SoundManager.Instance.UnPauseMusic();
    }


}
