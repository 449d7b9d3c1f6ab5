/*
 * Builds the game's scenes and prefabs as plain GameObjects for the Engine, so the scripts can run
 * without authored assets. Register hands the Engine a delegate for each scene key and each
 * resource path. Every object comes from New and Child, which name it and hang it under its
 * parent. Wire fills a component's empty public object fields with named children, labels the
 * GameObject and Button ones, and wires nested game controllers in turn.
 */
using System;
using System.Linq;
using System.Reflection;
using ADIG;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the Unity editor's part: builds the Begin, Boot and Game scenes and every prefab the scripts
/// and the data load, as blank placeholder objects with their serialized fields wired.
/// </summary>
public static class GameHost
{
    /// <summary>
    /// Every debug button name, built kind by sign by step: 6 kinds times 2 signs times 2 steps
    /// gives 24 names, in the order AddPower1, AddPower10, RemovePower1, RemovePower10, then the
    /// same four for Spawnrate and so on.
    /// </summary>
    static readonly string[] DebugButtons =
        (from kind in new[] { "Power", "Spawnrate", "Gravity", "Accuracy", "Offline", "Level" }
         from sign in new[] { "Add", "Remove" }
         from step in new[] { "1", "10" }
         select sign + kind + step).ToArray();

    /// <summary>
    /// Program.Start calls this right after Engine.Reset, so each fresh world gets the builders
    /// anew.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene(SCENE.BEGIN, () => New<BeginController>());
        Engine.RegisterScene(SCENE.BOOT, BuildBoot);
        Engine.RegisterScene(SCENE.GAME, BuildGame);

        // A hole's scale is its radius in the power table.
        Engine.RegisterPrefab("Prefabs/Hole", () => Circle("Hole", 1));
        Engine.RegisterPrefab("Prefabs/Prestige", () => new GameObject("Prestige"));
        foreach (Type popup in new[] { typeof(PopupLoading), typeof(PopupEarning), typeof(PopupGalaxyCleaned), typeof(PopupMembership), typeof(PopupWhite), typeof(PopupPrestige), typeof(PopupAlert) })
        {
            // Each popup prefab is an object named after its type, with that popup component
            // wired, at a path such as Prefabs/Popup/PopupAlert; foreach gives each lambda its own
            // popup variable.
            Engine.RegisterPrefab("Prefabs/Popup/" + popup.Name, () => Wire(new GameObject(popup.Name).AddComponent(popup)).gameObject);
        }
        foreach (string rocket in new[] { "RocketNormal", "RocketCircularRaid", "RocketLinearRaid", "RocketMini" })
        {
            Engine.RegisterPrefab("Prefabs/Rocket/" + rocket, () => New<Rocket>(rocket).gameObject);
        }
        foreach (string planet in new[] { "PlanetRock", "PlanetIce", "PlanetLava" })
        {
            Engine.RegisterPrefab("Prefabs/Planet/" + planet, () => Circle(planet, 1.5f));
        }
        foreach (string worm in new[] { "WormNormal", "WormSoldier", "WormGeneral" })
        {
            Engine.RegisterPrefab("Prefabs/Worm/" + worm, () => New<WormSprite>(worm).gameObject);
        }
        Engine.RegisterPrefab("Prefabs/Effect/TargetEff", () => New<Image>("TargetEff").gameObject);
        // The explosion outlasts the planet's one-second shrink, which EndLevel waits out.
        Engine.RegisterPrefab("Prefabs/Component/ExplosiveAnimation", () => Animation("ExplosiveAnimation", 1.5f));
        Engine.RegisterPrefab("Animations/BossFight/BossFightEffect1", () => Animation("BossFightEffect1", 1.5f));
        Engine.RegisterPrefab("Animations/RestoreEffect", () => New<ParticleSystem>("RestoreEffect").gameObject);
        foreach (Type tile in new[] { typeof(ButtonWeapon), typeof(ButtonBooster), typeof(ButtonMissile), typeof(ButtonShop) })
        {
            Engine.RegisterPrefab("Prefabs/UI/" + tile.Name, () =>
            {
                // The Button goes on with the object, before the tile script, so ButtonWeapon's
                // Awake finds it with GetComponent.
                var g = new GameObject(tile.Name, typeof(Button));
                return Wire(g.AddComponent(tile)).gameObject;
            });
        }
    }

    static void BuildBoot()
    {
        MainController main = New<MainController>();
        // Keys map level 1 to 1, level 100 to 5 and level 400 to 10; the curve blends between
        // them.
        main.m_LevelCurveMultiplier = new AnimationCurve(new Keyframe(1, 1), new Keyframe(100, 5), new Keyframe(400, 10));
        foreach (Type controller in new[] { typeof(AudioController), typeof(FacebookController), typeof(AdController), typeof(AnalyticController),
            typeof(PopupController), typeof(SceneTransitionController), typeof(LocalNotificationController), typeof(IncrementalManager),
            typeof(MapManager), typeof(HoleManager), typeof(PurchaseController) })
        {
            Child(controller.Name, main.transform).AddComponent(controller);
        }
        // Passing true lets the search reach inactive children too; the transition controller's
        // object gets an Image of its own.
        main.GetComponentInChildren<SceneTransitionController>(true).gameObject.AddComponent<Image>();
        New<BootController>();
    }

    static void BuildGame()
    {
        Camera camera = New<Camera>("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.gameObject.AddComponent<CameraManager>();
        // Wired with labels off, so its GameObject and Button placeholders carry no text.
        Wire(New<GameController>(), false);
        New<BoosterManager>();

        GameUIController ui = New<GameUIController>();
        var view = new GameObject("ViewGamePlay", typeof(RectTransform));
        view.transform.SetParent(ui.transform, false);
        // Placed at (360, 640) in its parent, with a 720 by 880 rect starting at (-360, -440), so
        // it spans x -360 to 360 and y -440 to 440 around that point.
        view.transform.localPosition = new Vector3(360, 640);
        ((RectTransform)view.transform).rect = new Rect(-360, -440, 720, 880);
        ui.ViewGamePlay = view;

        ui.GroupUpgrade = Child("GroupUpgrade", ui.transform);
        var upgrades = new[] { ("ButtonPower", ETypeIncremental.POWER), ("ButtonSpawnrate", ETypeIncremental.SPAWNRATE), ("ButtonGravity", ETypeIncremental.GRAVITY),
            ("ButtonAccuracy", ETypeIncremental.ACCURACY), ("ButtonOffline", ETypeIncremental.EARNINGS) };
        foreach (var (name, type) in upgrades)
        {
            ButtonUpgrade upgrade = Wire(New<ButtonUpgrade>(name, ui.GroupUpgrade.transform));
            // ButtonUpgrade takes its Button with GetComponent and adds its click listener in
            // Start, so each tile needs one on the same object.
            upgrade.gameObject.AddComponent<Button>();
            upgrade.Type = type;
        }

        ui.PopupSetting = Child("PopupSetting", ui.transform);
        Wire(New<Popupsetting>(null, ui.PopupSetting.transform));
        ui.PopupSetting.SetActive(false);
        // Wired last: ViewGamePlay, GroupUpgrade and PopupSetting already hold values, and Wire
        // skips any field that is not null.
        Wire(ui);

        GameObject debug = Child("DebugPanel", ui.transform);
        foreach (string name in DebugButtons)
        {
            New<Button>(name, debug.transform);
        }
        New<Toggle>("AutoPlayCheck", debug.transform);
        New<TMP_Text>("TestAddMoney", debug.transform);
    }

    static GameObject Circle(string name, float radius)
    {
        // Rocket measures a circle as its scale times this radius, and new objects have scale 1,
        // so the world radius starts equal to radius.
        CircleCollider2D collider = New<CircleCollider2D>(name);
        collider.radius = radius;
        return collider.gameObject;
    }

    static GameObject Animation(string name, float length)
    {
        Animator animator = New<Animator>(name);
        animator.stateLength = length;
        return animator.gameObject;
    }

    static T New<T>(string name = null, Transform parent = null) where T : Component
    {
        // A null name falls back to the type name and a null parent leaves the object at the root;
        // the new component is returned.
        return Child(name ?? typeof(T).Name, parent).AddComponent<T>();
    }

    static GameObject Child(string name, Transform parent)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent, false);
        return g;
    }

    /// <summary>
    /// Fills the component's public GameObject and Component fields that are not hidden in the
    /// inspector with blank children named after the fields, as the editor holds them; a GameObject
    /// or Button child gets a label text, and the game's own components are wired in turn.
    /// </summary>
    static T Wire<T>(T component, bool labels = true) where T : Component
    {
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            // Skipped: fields whose type is neither GameObject nor a Component, fields marked
            // HideInInspector such as ButtonWeapon.Weapon, and fields that already hold a value.
            if (!(type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) || field.IsDefined(typeof(HideInInspector)) || field.GetValue(component) != null)
            {
                continue;
            }
            GameObject child = Child(field.Name, component.transform);
            if (labels && (type == typeof(GameObject) || type == typeof(Button)))
            {
                // A Button field named Close would read [Close] and a GameObject field named Panel
                // would read (Panel).
                child.AddComponent<Text>().text = type == typeof(Button) ? "[" + field.Name + "]" : "(" + field.Name + ")";
            }
            if (type == typeof(GameObject))
            {
                field.SetValue(component, child);
                continue;
            }
            Component value = child.AddComponent(type);
            field.SetValue(component, value);
            // An on/off button also gets a Button and Enable and Disable children labelled ON and
            // OFF.
            if (value is ButtonOnOff)
            {
                child.AddComponent<Button>();
                Child("Enable", child.transform).AddComponent<Text>().text = "ON";
                Child("Disable", child.transform).AddComponent<Text>().text = "OFF";
            }
            // Nested game controllers are wired with the same label setting, so their own fields
            // are filled too.
            if (value is BaseController)
            {
                Wire(value, labels);
            }
        }
        return component;
    }
}
