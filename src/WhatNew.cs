using System;

// The release notes box.
public class WhatNew : BaseBox
{
    public Action OnCloseBox;

    // The close button's handler.
    public void OnClickClose()
    {
        CloseCurrentBox();
        if (OnCloseBox != null)
        {
            OnCloseBox();
        }
    }
}
