/*
 * Creates popups from prefabs on first use and tracks every one it creates. Each property returns
 * its cached popup or builds one through createDialog. createDialog hides the new popup, parents
 * it under this controller and adds it to ListDialogs. HideAllPopup and GetNumberActiveDialog both
 * walk that list.
 */
using Boo.Lang;
using System.Collections.Generic;
using UnityEngine;

public class PopupController : BaseController
{
    private PopupLoading _popupLoading;
    private PopupEarning _popupEarning;
    private PopupGalaxyCleaned _popupGalaxyCleaned;
    private PopupMembership _popupMembership;
    private PopupWhite _popupWhite;
    private PopupPrestige _popupPrestige;
    private PopupAlert _popupAlert;

    public Boo.Lang.List<BasePopup> ListDialogs = new Boo.Lang.List<BasePopup>();

    public PopupLoading PopupLoading
    {
        get
        {
            // Unity's bool conversion is also false for a destroyed object, so a popup destroyed
            // elsewhere is rebuilt on the next access.
            if (_popupLoading) return _popupLoading;
            else return _popupLoading = (PopupLoading)createDialog(DATA_RESOURCES.PREFAB.POPUP_LOADING);
        }
    }

    public PopupEarning PopupEarning
    {
        get
        {
            if (_popupEarning) return _popupEarning;
            else return _popupEarning = (PopupEarning)createDialog(DATA_RESOURCES.PREFAB.POPUP_EARNING);
        }
    }

    public PopupGalaxyCleaned PopupGalaxyCleaned
    {
        get
        {
            if (_popupGalaxyCleaned) return _popupGalaxyCleaned;
            else return _popupGalaxyCleaned = (PopupGalaxyCleaned)createDialog(DATA_RESOURCES.PREFAB.POPUP_GALAXY_CLEANED);
        }
    }

    public PopupMembership PopupMembership
    {
        get
        {
            if (_popupMembership) return _popupMembership;
            else return _popupMembership = (PopupMembership)createDialog(DATA_RESOURCES.PREFAB.POPUP_MEMBERSHIP);
        }
    }

    public PopupWhite PopupWhite
    {
        get
        {
            if (_popupWhite) return _popupWhite;
            else return _popupWhite = (PopupWhite)createDialog(DATA_RESOURCES.PREFAB.POPUP_WHITE);
        }
    }

    public PopupPrestige PopupPrestige
    {
        get
        {
            if (_popupPrestige) return _popupPrestige;
            else return _popupPrestige = (PopupPrestige)createDialog(DATA_RESOURCES.PREFAB.POPUP_PRESTIGE);
        }
    }

    public PopupAlert PopupAlert
    {
        get
        {
            if (_popupAlert) return _popupAlert;
            else return _popupAlert = (PopupAlert)createDialog(DATA_RESOURCES.PREFAB.POPUP_ALERT);
        }
    }

    public void HideAllPopup()
    {
        foreach (var popup in ListDialogs)
        {
            if (popup.IsShowing) popup.Hide();
        }
    }

    private BasePopup createDialog(string prefab)
    {
        var popup = InstantiatePrefab<BasePopup>(prefab);
        // Hidden right away, so a new popup stays inactive until a caller shows it.
        popup.Hide();
        // Passing false keeps the prefab's local position and scale instead of preserving its
        // world placement.
        popup.transform.SetParent(transform, false);
        popup.PopupController = this;
        ListDialogs.Add(popup);
        return popup;
    }

    public int GetNumberActiveDialog()
    {
        int i = 0;
        foreach (BasePopup dialog in ListDialogs)
        {
            // Counts popups whose GameObject is active, so 0 means none is showing.
            if (dialog.IsShowing) i++;
        }
        return i;
    }
}
