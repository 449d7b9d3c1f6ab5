/*
 * Weapon tile state: SetInfo decides lock from the save, a click fires while unlocked and idle,
 * and Update counts the cooldown down and shows LOCKED, the seconds left or READY.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tile for one weapon: when unlocked and ready, a click fires its rocket, then it waits its cooldown.
/// </summary>
public class ButtonWeapon : BaseController
{
    /// <summary>
    /// Hidden so the scene wiring leaves it null; SetInfo sets it.
    /// </summary>
    [HideInInspector]
    public WeaponEntity Weapon;
    public Image Icon;
    public Text NameText;
    public Text StatusText;

    private Button m_Button;
    private bool m_IsLocked;
    private float m_Cooldown;

    public override void Awake()
    {
        m_Button = GetComponent<Button>();
    }

    public override void Start()
    {
        m_Button.onClick.AddListener(() =>
        {
            if (m_IsLocked || m_Cooldown > 0)
            {
                return;
            }
            MainController.GameController.DropBomb(Resources.Load<GameObject>(Weapon.PrefabPath));
            // The cooldown reducer in force at the click shortens this wait.
            m_Cooldown = Weapon.Cooldown / MainController.GameController.CooldownReducer;
        });
    }

    void Update()
    {
        // The countdown may end a little below zero, which counts as ready.
        if (m_Cooldown > 0)
        {
            m_Cooldown -= Time.deltaTime;
        }
        if (m_IsLocked)
        {
            StatusText.text = "LOCKED";
        }
        else
        {
            // Rounded up: 2.3 seconds left shows 3s.
            StatusText.text = m_Cooldown > 0 ? Mathf.CeilToInt(m_Cooldown) + "s" : "READY";
        }
    }

    public void SetInfo(WeaponEntity weapon)
    {
        Weapon = weapon;
        Icon.sprite = weapon.SpriteIconWhite;
        NameText.text = weapon.Name.ToUpper();
        SavegameData save = DataManager.Instance.SavegameData;
        // Unlocked by reaching a positive LevelUnlock, owning the weapon from the shop, or being
        // elite for an elite weapon; a LevelUnlock of 0 alone never unlocks.
        if ((weapon.LevelUnlock > 0 && weapon.LevelUnlock <= save.CurrentLevel) || save.WeaponShopUnlock.Contains(weapon.ID) || (weapon.IsElite && save.IsElite))
        {
            UnlockAndReady();
        }
        else
        {
            Lock();
        }
    }

    public void UnlockAndReady()
    {
        m_IsLocked = false;
        m_Cooldown = 0;
    }

    public void Lock()
    {
        m_IsLocked = true;
    }
}
