/*
 * Runs the shared open and close cycle of menu sub-panels. Enabling the panel marks it busy,
 * OnAppear clears that flag and plays the open sound, and PlayDisAppear starts the "DisAppear"
 * animator state only after that point, then sets the flag again so it cannot start twice.
 * OnDisappear runs whatever onClosePanel callback a subclass set, plays the close sound and
 * deactivates the object.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
public abstract class BaseSubPanel : MonoBehaviour
{
    public delegate void OnClosePanel();
    public OnClosePanel onClosePanel;
    public AudioClip soundOpen, soundClose;
    private Animator animator;
    protected bool isRuning;


    public virtual void Start()
    {
        animator = GetComponent<Animator>();
    }
    public abstract bool OnPressEscape();
    protected virtual void OnEnable()
    {
        isRuning = true;
    }
    public virtual void Close()
    {

    }
    public virtual void PlayDisAppear()
    {
        if (isRuning)
            return;
        Debug.Log("Disable");
        // Without an Animator nothing plays and isRuning stays false, so a later call tries again.
        if (animator != null)
        {
            animator.Play("DisAppear", 0);
            isRuning = true;
        }
    }
    public virtual void OnAppear()
    {
        isRuning = false;
        if (soundOpen != null)
            SoundManager.Instance.PlayOneShot(soundOpen, 1);
    }
    public virtual void OnDisappear()
    {

        if (onClosePanel != null)
        {
            onClosePanel();
        }
        if (soundClose != null)
            SoundManager.Instance.PlayOneShot(soundClose, 1);
        isRuning = true;
        gameObject.SetActive(false);
    }
}
