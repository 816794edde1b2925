using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;

// The shared timed popup.
public class NotificationBox : Singleton<NotificationBox>
{
    public Text textMessage;
    public Image imageIcon;

    // Shown for the given seconds of real time (so also while paused); a newer popup replaces it.
    public void PopupMessage(string text, Sprite icon, float seconds, Color color, AudioClip sound)
    {
        if (textMessage != null)
        {
            textMessage.text = text;
            textMessage.color = color;
        }
        if (imageIcon != null)
        {
            imageIcon.sprite = icon;
        }
        gameObject.SetActive(true);
        Debug.Log("Notification: " + text.Replace("\n", " "));
        if (sound != null)
        {
            SoundManager.Instance.PlayOneShot(sound, 1);
        }
        StopAllCoroutines();
        StartCoroutine(HideAfter(seconds));
    }

    IEnumerator HideAfter(float seconds)
    {
        yield return new WaitForSecondsRealtime(seconds);
        gameObject.SetActive(false);
    }
}
