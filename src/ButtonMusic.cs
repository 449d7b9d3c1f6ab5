/*
 * A music on/off toggle that starts from the saved Music setting and writes every change back to
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
public class ButtonMusic : ButtonOnOff
{
    protected override void Start()
    {
        base.Start();
        SetOn(DataManager.Instance.SettingData.Music);
    }

    protected override void HandleButton()
    {
        base.HandleButton();
        DataManager.Instance.SettingData.Music = IsEnable;
    }
}
