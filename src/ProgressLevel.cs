using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the level being played.
/// </summary>
public class ProgressLevel : BaseController
{
    public Text LevelText;

    public override void Start()
    {
        UpdateProgress();
    }

    public void UpdateProgress()
    {
        LevelText.text = "LEVEL " + DataManager.Instance.SavegameData.CurrentLevel;
    }
}
