using ADIG;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tile for one of the five upgrades: a click buys its next level for money.
/// </summary>
public class ButtonUpgrade : BaseController
{
    public ETypeIncremental Type;
    public Text LevelText;
    public Text PriceText;

    private Button m_Button;

    public override void Awake()
    {
        m_Button = GetComponent<Button>();
    }

    public override void Start()
    {
        m_Button.onClick.AddListener(() =>
        {
            IncreLevel(1, false);
        });
        SetLevel(MainController.IncrementalManager.GetLevel(Type));
    }

    /// <summary>
    /// Goes through IncrementalManager.AddLevel, which takes the price unless ignoreCheck, and never
    /// past the table's last level.
    /// </summary>
    public void IncreLevel(int amount, bool ignoreCheck)
    {
        int level = MainController.IncrementalManager.GetLevel(Type);
        amount = Mathf.Min(amount, MainController.IncrementalManager.GetMaxLevel(Type) - level);
        if (amount == 0)
        {
            return;
        }
        int newLevel = MainController.IncrementalManager.AddLevel(Type, amount, ignoreCheck);
        if (newLevel > 0)
        {
            SetLevel(newLevel);
        }
    }

    /// <summary>
    /// Shows the level and the price of the next one.
    /// </summary>
    public void SetLevel(int level)
    {
        LevelText.text = "LV " + level;
        if (level >= MainController.IncrementalManager.GetMaxLevel(Type))
        {
            PriceText.text = "MAX";
        }
        else
        {
            PriceText.text = "$" + MainController.IncrementalManager.GetPrice(Type);
        }
    }
}
