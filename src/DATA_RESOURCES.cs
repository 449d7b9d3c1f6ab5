/*
 * Groups slash-separated asset path strings by kind: audio clips, data tables, images and prefabs,
 * each in its own nested static class. Every path is spelled out in full rather than built at run
 * time. So each BASE constant only mirrors the shared start of its siblings, and changing it moves
 * nothing. Renaming or moving an asset means editing the matching string here by hand. The outer
 * class is not static and holds no members of its own.
 */
using UnityEngine;

public class DATA_RESOURCES
{
    /// <summary>
    /// Clip paths under the Audio folder. A constant's name need not match the file it points to,
    /// as EFFECT_WIN shows, so look up the string rather than the name.
    /// </summary>
    public static class AUDIO
    {
        public const string EFFECT_CLICK = "";
        public const string BASE = "Audio/";

        public const string MUSIC_BACKGROUND = "Audio/background";

        public const string EFFECT_TURN = "Audio/turn";

        /// <summary>
        /// CLICK is a separate constant from EFFECT_CLICK above, so code using one is not affected
        /// by the other.
        /// </summary>
        public const string BACKGROUND_8 = "Audio/Background8";
        public const string CLICK = "Audio/Click";
        public const string EFFECT_WIN = "Audio/ExplosionContinous";
        public const string EXPLOSION_LARGE = "Audio/ExplosionLarge";
        public const string EXPLOSION_SMALL = "Audio/ExplosionSmall";
        public const string EXPLOSION_SMALL_2 = "Audio/ExplosionSmall2";
        public const string EXPLOSION_SUPER = "Audio/ExplosionSuper";
        public const string EXPLOSION_SUPER_2 = "Audio/ExplosionSuper2";
        public const string LAZER_SHORT = "Audio/LazerShort";
        public const string ROCKET_FLY = "Audio/RocketFly";
        public const string ROCKET_FLY_SHORT = "Audio/RocketFlyShort";
        public const string ROCKET_FLY_SHORT_2 = "Audio/RocketFlyShort2";
        public const string UPGRADE = "Audio/Upgrade";
        public const string WEAPON_RELEASE = "Audio/WeaponRelease";

        public const string POPUP = "Audio/Popup";
        public const string UNLOCK_WEAPON = "Audio/EffectUnlockWeapon";

    }

    /// <summary>
    /// Data table paths, all directly inside the Data folder with no subfolders. WEAPON and
    /// MISSILE_SHOP point at files named Weapons and Missile, not at their constant names.
    /// </summary>
    public static class DATA
    {
        public const string BASE = "Data/";
        public const string PLANET_LEVEL = "Data/PlanetLevel";
        public const string POWER_LEVEL = "Data/PowerLevel";
        public const string SPAWNRATE_LEVEL = "Data/SpawnrateLevel";
        public const string GRAVITY_LEVEL = "Data/GravityLevel";
        public const string ACCURACY_LEVEL = "Data/AccuracyLevel";
        public const string OFFLINE_EARNING_LEVEL = "Data/OfflineEarningLevel";
        public const string WEAPON = "Data/Weapons";
        public const string BOOSTER = "Data/Booster";
        public const string MISSILE_SHOP = "Data/Missile";
        public const string SHOP_ITEM = "Data/Shop";
        public const string PLANET_INFO = "Data/PlanetInfo";
    }
    /// <summary>
    /// Image paths sit in the Popup and UI subfolders below Images, so BASE alone reaches no file.
    /// ICON_TIMEWARP points at an image named money.
    /// </summary>
    public static class IMAGE
    {
        public const string BASE = "Images/";
        public const string ICON_CLOCK = "Images/Popup/clock";
        public const string ICON_TIMEWARP = "Images/UI/money";
        public const string ICON_COOLDOWN = "Images/UI/Time2";
    }
    /// <summary>
    /// Prefab paths, grouped under subfolder constants such as POPUP_BASE, ROCKET_BASE and
    /// WORM_BASE, each mirroring the start of the entries that follow it.
    /// </summary>
    public static class PREFAB
    {
        public const string BASE = "Prefabs/";
        public const string HOLE = "Prefabs/Hole";
        public const string PRESTIGE = "Prefabs/Prestige";

        public const string POPUP_BASE = "Prefabs/Popup/";
        public const string POPUP_LOADING = "Prefabs/Popup/PopupLoading";

        public const string POPUP_EARNING = "Prefabs/Popup/PopupEarning";
        public const string POPUP_GALAXY_CLEANED = "Prefabs/Popup/PopupGalaxyCleaned";
        public const string POPUP_MEMBERSHIP = "Prefabs/Popup/PopupMembership";
        public const string POPUP_WHITE = "Prefabs/Popup/PopupWhite";
        public const string POPUP_PRESTIGE = "Prefabs/Popup/PopupPrestige";
        public const string POPUP_ALERT = "Prefabs/Popup/PopupAlert";
        /// <summary>
        /// FRAG_MINI, NAPALM_CLOUD and ROCKET_MINI also live in the Rocket folder, although their
        /// names do not start with ROCKET_.
        /// </summary>
        public const string ROCKET_BASE = "Prefabs/Rocket/";
        public const string ROCKET_NORMAL = "Prefabs/Rocket/RocketNormal";
        public const string ROCKET_CIRCULAR_RAID = "Prefabs/Rocket/RocketCircularRaid";
        public const string ROCKET_LINEAR_RAID = "Prefabs/Rocket/RocketLinearRaid";

        public const string FRAG_MINI = "Prefabs/Rocket/MiniFrag";

        public const string NAPALM_CLOUD = "Prefabs/Rocket/NapalmCloud";

        public const string ROCKET_MINI = "Prefabs/Rocket/RocketMini";



        /// <summary>
        /// Planet component paths nest one level deeper, under PLANET_COMPONENT.
        /// </summary>
        public const string PLANET_BASE = "Prefabs/Planet/";
        public const string PLANET_COMPONENT = "Prefabs/Planet/Component/";
        public const string SEED_WATERMELON = "Prefabs/Planet/Component/SeedWatermelon";
        public const string LASER_GUN = "Prefabs/Planet/Component/Laser";

        public const string WORM_BASE = "Prefabs/Worm/";
        public const string WORM_NORMAL = "Prefabs/Worm/WormNormal";
        public const string WORM_SOLDIER = "Prefabs/Worm/WormSoldier";
        public const string WORM_GENERAL = "Prefabs/Worm/WormGeneral";
        public const string EFFECT_BASE = "Prefabs/Effect/";
        public const string CIRCLE_BUTTON_EFFECT = "Prefabs/Effect/CircleButtonEff";
        public const string REC_BUTTON_EFFECT = "Prefabs/Effect/RecButtonEff";
        public const string TARGET_EFFECT = "Prefabs/Effect/TargetEff";

        public const string COMPONENT_BASE = "Prefabs/Component/";

        /// <summary>
        /// PLANET_EXPLODE and BOSS_FIGHT sit under Component. BOSS_FIGHT_EFFECT and REGEN_EFFECT
        /// point into an Animations folder outside the Prefabs prefix, even though they live in
        /// this class.
        /// </summary>
        public const string PLANET_EXPLODE = "Prefabs/Component/ExplosiveAnimation";
        public const string BOSS_FIGHT = "Prefabs/Component/BossFightSpine";
        public const string BOSS_FIGHT_EFFECT = "Animations/BossFight/BossFightEffect1";

        public const string REGEN_EFFECT = "Animations/RestoreEffect";

        public const string UI_BASE = "Prefabs/UI/";

        /// <summary>
        /// UI button prefabs; BUTTON_MISSILE_SHOP and BUTTON_SHOP_ITEM name the files ButtonMissile
        /// and ButtonShop.
        /// </summary>
        public const string BUTTON_WEAPON = "Prefabs/UI/ButtonWeapon";
        public const string BUTTON_BOOSTER = "Prefabs/UI/ButtonBooster";
        public const string BUTTON_MISSILE_SHOP = "Prefabs/UI/ButtonMissile";
        public const string BUTTON_SHOP_ITEM = "Prefabs/UI/ButtonShop";
    }

}
