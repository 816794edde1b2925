using System;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;

// The shared yes/no dialog.
public class ConfirmBox : Singleton<ConfirmBox>
{
    public Text textMessage;
    public Text textYes;
    public Text textNo;
    public GameObject buttonNo;

    Action<object> callbackYes;
    Action<object> callbackNo;
    object paramYes;
    object paramNo;

    // A null label keeps the current one; onlyYes hides the No button (a plain notice).
    public void AddMessageYesNo(string message, Action<object> onYes, Action<object> onNo = null,
        object yesParam = null, object noParam = null, string yesLabel = null, string noLabel = null,
        bool onlyYes = false)
    {
        callbackYes = onYes;
        callbackNo = onNo;
        paramYes = yesParam;
        paramNo = noParam;
        if (textMessage != null)
        {
            textMessage.text = message;
        }
        if (textYes != null && yesLabel != null)
        {
            textYes.text = yesLabel;
        }
        if (textNo != null && noLabel != null)
        {
            textNo.text = noLabel;
        }
        if (buttonNo != null)
        {
            buttonNo.SetActive(!onlyYes);
        }
        gameObject.SetActive(true);
        Debug.Log("Confirm: " + message);
    }

    public void OnClickYes()
    {
        Answer(callbackYes, paramYes);
    }

    public void OnClickNo()
    {
        Answer(callbackNo, paramNo);
    }

    // The callbacks are cleared before the chosen one runs, so it may ask a new question.
    void Answer(Action<object> callback, object param)
    {
        gameObject.SetActive(false);
        callbackYes = null;
        callbackNo = null;
        paramYes = null;
        paramNo = null;
        if (callback != null)
        {
            callback(param);
        }
    }
}
