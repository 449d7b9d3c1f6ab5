/*
 * A sound on/off toggle that starts from the saved Sound setting and writes every change back to
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
public class ButtonSound : ButtonOnOff
{
    protected override void Start()
    {
        base.Start();
        SetOn(DataManager.Instance.SettingData.Sound);
    }

    protected override void HandleButton()
    {
        base.HandleButton();
        DataManager.Instance.SettingData.Sound = IsEnable;
    }
}
