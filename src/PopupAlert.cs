/*
 * Alert popup. Show(text) displays it and then sets the message, and the close button hides it.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PopupAlert : BasePopup {

    public Button Close;
    public Text ContentText;

    // Use this for initialization
    void Start () {
        Close.onClick.AddListener(Hide);
	}

    public void Show(String text)
    {
        Show();
        ContentText.text = text;
    }

}
