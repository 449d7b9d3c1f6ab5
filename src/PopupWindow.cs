/*
 * Popup closed by a panel button. Start is virtual, so subclasses can replace the close behaviour.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PopupWindow : BasePopup {

    public Button PanelClose;

    // Use this for initialization
    protected virtual void Start () {
        PanelClose.onClick.AddListener(() =>
        {
            Hide();
        });
    }
    
}
