/*
 * Drives an intro screen. Once EndAnimation turns on the text and image tweens and sets the flag,
 * Update blinks the eye object through a four-phase cycle in unscaled time. CloseIntro leaves for
 * the tutorial on first play, or the main menu otherwise, and the sound methods play their clips
 * only when assigned.
 */
using UnityEngine;
using DG.Tweening;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;
public class IntroController : MonoBehaviour
{
    public DOTweenAnimation text, image;
    public GameObject eyeObj;
    public float timeOut,lengthAppear;
    public AudioClip soundHit, soundAlert;
    bool isAnimation;
    /// <summary>
    /// Countdowns for the four blink phases, used up in order by Update; only the first is seeded
    /// from timeOut, and the rest from lengthAppear.
    /// </summary>
    float timeOut1, timeOut2, timeOut3, timeOut4;
    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
        timeOut1 = timeOut;
        timeOut2 = timeOut3 = timeOut4 = lengthAppear;

    }

    // Update is called once per frame
    void Update()
    {
        // Nothing happens until EndAnimation sets this flag. Example: timeOut 1 and lengthAppear
        // 0.2 show the eye 1 s, hide it 0.2 s, show it 0.2 s, hide it 0.2 s, then restart the
        // cycle.
        if (isAnimation)
        {
            //lower eye
            if (timeOut1 > 0)
            {
                // Unscaled time keeps the blink running even when Time.timeScale is zero.
                timeOut1 -= Time.unscaledDeltaTime;
                eyeObj.gameObject.SetActive(true);
            }
            //disappear
            else if (timeOut2 > 0)
            {
                timeOut2 -= Time.unscaledDeltaTime;
                eyeObj.gameObject.SetActive(false);
            }

            //appear half
            else if (timeOut3 > 0)
            {
                timeOut3 -= Time.unscaledDeltaTime;
                eyeObj.gameObject.SetActive(true);
            }

            //disappear
            else if (timeOut4 > 0)
            {
                timeOut4 -= Time.unscaledDeltaTime;
                eyeObj.gameObject.SetActive(false);
            }
            else
            {
                //reset time out
                timeOut1 = timeOut;
                timeOut2 = lengthAppear;
                timeOut3 = lengthAppear;
                timeOut4 = lengthAppear;
                eyeObj.gameObject.SetActive(true);
            }
        }
    }

   

    public void EndAnimation()
    {
        //enable animation
        text.gameObject.SetActive(true);
        image.gameObject.SetActive(true);
        text.enabled = true;
        image.enabled = true;
        isAnimation = true;
    }

    public void CloseIntro()
    {
        // The first-play flag is set before loading, so the tutorial route is taken only once.
        if (LWDataManager.IsFirstPlay())
        {
            LWDataManager.SetFirstPlay();
            //go to Tutorial
            LevelManager.Instance.GotoLevel("Tutorials");
        }
        else
        {
            Context.isShowLevel = true;
            LevelManager.Instance.GotoLevel("Contra_MainMenu");            
        }

    }

    public void PlaySoundAlert()
    {
        if (soundAlert != null)
        {
            SoundManager.Instance.PlayOneShot(soundAlert, 1);
        }
    }

    public void PlaySoundHit()
    {
        if (soundHit != null)
        {
            SoundManager.Instance.PlayOneShot(soundHit, 1);
        }
    }
}
