/*
 * Overrides Start without calling the base, so the close panel restarts with prestige and then
 * hides.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PopupPrestige : PopupWindow {

    protected override void Start()
    {
        PanelClose.onClick.AddListener(() =>
        {
            MainController.GameController.RestartToBeginWithPrestige();
            Hide();
        });
    }
}
