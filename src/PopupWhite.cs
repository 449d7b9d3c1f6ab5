/*
 * Info popup showing a title, a description and an icon loaded from Resources. The booster
 * overload builds those three from the booster's type and settings.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PopupWhite : BasePopup {

    public Button Close;
    public Text TitleText;
    public Text DescText;
    public Image Icon;
    // Use this for initialization
    void Start () {
        Close.onClick.AddListener(Hide);
    }
	
	public void Show(String title, String desc, String spritePath)
    {
        Show();
        TitleText.text = title;
        DescText.text = desc;
        // Resources.Load returns null for a missing path, leaving the icon without a sprite.
        Icon.sprite = Resources.Load<Sprite>(spritePath);

    }

    public void Show(BoosterEntity Booster)
    {
        String title = String.Empty;
        String desc = String.Empty;
        // Default icon. A type matching none of the checks below shows empty text with this icon.
        String iconPath = DATA_RESOURCES.IMAGE.ICON_COOLDOWN;

        if (Booster.Type == EBoosterType.SPEED)
        {
            title = "SPEED \nBOOSTER";
            desc = "Speed are now boosted X" + Booster.Multiply + " for " + Booster.TimeEffect + " min";
        }

        if (Booster.Type == EBoosterType.TIMEWARP)
        {
            title = "TIME WARP";
            // TIMEWARP treats TimeEffect as hours and shows GetOfflineReward for that many hours.
            var reward = MainController.IncrementalManager.GetOfflineReward(Booster.TimeEffect, 0);
            desc = "You have received $" + reward + " by " + Booster.TimeEffect + " hours instanly!";
            iconPath = DATA_RESOURCES.IMAGE.ICON_TIMEWARP;
        }

        if (Booster.Type == EBoosterType.COOLDOWNREDUCER)
        {
            title = "COOLDOWN\nREDUCER";
            // TimeEffect is treated as seconds here: 1800 shows 30 min, and 7200 shows 2 hours.
            var minToHour = Booster.TimeEffect / 60 + " min";
            if (Booster.TimeEffect >= 3600) {
                minToHour = Booster.TimeEffect / 3600 + " hours";
            }
            desc = "Cooldown are now reduced X" + Booster.Multiply + " for " + minToHour;
            iconPath = DATA_RESOURCES.IMAGE.ICON_CLOCK;
        }

        Show(title, desc, iconPath);
    }
}
