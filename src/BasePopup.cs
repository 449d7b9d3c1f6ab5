/*
 * Popup base whose visibility is the GameObject's active flag. Show always raises it to the last
 * sibling so it draws on top, but fires OnShow only if it was hidden. Hide deactivates it and
 * fires OnHide every time.
 */
using System;
using UnityEngine;

public class BasePopup : BaseController {

    [HideInInspector]
    public PopupController PopupController;
    [HideInInspector]
    public Action OnShow, OnHide;

    public virtual void Hide()
    {
        IsShowing = false;

        InvokeAction(OnHide);
    }

    public virtual void Show()
    {
        transform.SetAsLastSibling();
        if (IsShowing) return;

        IsShowing = true;
        InvokeAction(OnShow);
    }

    public bool IsShowing
    {
        get
        {
            return gameObject.activeSelf;
        }
        set
        {
            gameObject.SetActive(value);
        }
    }
}
