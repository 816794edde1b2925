using System.Collections.Generic;
using UnityEngine;

// A popup box. Shown boxes go on one stack, so closing the top one brings back the box under it.
public class BaseBox : MonoBehaviour
{
    public static Stack<BaseBox> StackBox = new Stack<BaseBox>();

    public static BaseBox currentBaseBox
    {
        get { return StackBox.Count > 0 ? StackBox.Peek() : null; }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        if (currentBaseBox != this)
        {
            StackBox.Push(this);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    // Returns whether a box was current.
    public virtual bool CloseCurrentBox()
    {
        if (currentBaseBox != null)
        {
            Hide();
            StackBox.Pop();
            if (currentBaseBox != null && currentBaseBox != this)
            {
                currentBaseBox.Show();
            }
            return true;
        }
        Hide();
        return false;
    }
}
