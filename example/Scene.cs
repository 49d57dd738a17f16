/*
 * Builds the game's object tree under one inactive root, attaching managers, the player, the
 * canvas screens and popups, and linking their references. It then activates the root in one step,
 * so every Awake and OnEnable sees the links already set. Screens are created and then deactivated
 * one by one, so they stay hidden when the root wakes. Fill uses reflection to give each
 * still-null public field of a supported UI type a child named after the field. This is how
 * Program finds buttons and fields by name.
 */
using System;
using System.Linq;
using System.Reflection;
using DalraVo.Achievement;
using DalraVo.Currency;
using DalraVo.Ranking;
using DalraVo.TransportLayer;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds what the game's Unity scene holds: built inactive and wired, then activated, so Awake and
/// OnEnable run as they do when Unity loads the scene, and the first frame runs Start.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        var root = new GameObject("Scene");
        // Kept inactive until the end of Build, so no component wakes before its references are
        // wired.
        root.SetActive(false);

        Add<Values>(root, "Values");
        Add<RemoteSettingsUtility>(root, "RemoteSettingsUtility");
        Add<AchievementSystem>(root, "AchievementSystem");
        Add<CurrencyManager>(root, "CurrencyManager");
        var ranking = Add<RankingManager>(root, "RankingManager");
        // Gives each rank a placeholder badge named by its index, such as Rank0Badge and
        // Rank1Badge.
        for (int i = 0; i < ranking.Ranks.Count; i++) ranking.Ranks[i].rankBadge = Placeholder("Rank" + i + "Badge");
        Add<ClownEvents>(root, "ClownEvents");
        var skins = Add<SkinCollection>(root, "SkinCollection");
        foreach (var itemName in new[] { "fbItem", "twItem", "ytItem", "insItem", "dailyItem" })
            skins.Items.Add(Add<SkinItem>(skins.gameObject, itemName));
        // Index 4 is dailyItem, which gets a requirement of two play days.
        skins.Items[4].RequiredPlayDays = 2;
        var store = Add<SkinStoreManager>(root, "SkinStoreManager");
        store.Skins.Add(new SkinSprites { name = "Classic", body = Placeholder("ClassicBody") });
        store.Skins.Add(new SkinSprites { name = "Santa", body = Placeholder("SantaBody") });
        // Creates one placeholder ground per MapType name, in the enum's order, which matches how
        // MapGenerator indexes GroundSprites by (int) mapType.
        Add<MapGenerator>(root, "MapGenerator").GroundSprites = Enum.GetNames(typeof(MapType)).Select(n => Placeholder(n + "Ground")).ToArray();
        Add<PatrollingCamera>(root, "PatrollingCamera");
        Add<AIManager>(root, "Bots");
        Add<ZombieManager>(root, "Zombies");
        Add<ChickenManager>(root, "Chickens");
        Add<BunnyManager>(root, "Bunnies");
        Add<CandyBagManager>(root, "CandyBags");
        Add<YetiManager>(root, "Yetis");
        Add<CandyPool>(root, "Candies");

        var game = Add<GameManager>(root, "GameManager");
        game.MapSprite = Add<SpriteRenderer>(game.gameObject, "MapSprite");
        game.closingArea = Add<ClosingArea>(game.gameObject, "ClosingArea");
        game.playerCharacter = Fill(Add<PlayerCharacter>(game.gameObject, "Player"));
        game.Confetti = Child(game.gameObject, "Confetti");
        game.Confetti.SetActive(false);
        // Adds one data entry per enum value, in declaration order.
        foreach (MeleeWeaponType type in Enum.GetValues(typeof(MeleeWeaponType))) game.MeleeWeapons.Add(new MeleeWeaponData { type = type });
        foreach (RangeWeaponType type in Enum.GetValues(typeof(RangeWeaponType))) game.RangeWeapons.Add(new RangeWeaponData { type = type });

        var canvas = Child(root, "Canvas");
        var screens = Add<UIScreenController>(canvas, "UIScreenController");
        // Screen deactivates each screen before Fill runs, so screens stay hidden when the root
        // turns on.
        screens.firstScreen = Fill(Screen<FirstScreen>(canvas, "FirstScreen"));
        var menu = Screen<MenuScreen>(canvas, "MenuScreen");
        menu.gameObject.AddComponent<CanvasGroup>();
        menu.PlayButtonNormal = Child(menu.gameObject, "PlayButtonNormal");
        // The play buttons sit under their own containers, so commands name them
        // PlayButtonNormal/playButton and PlayButtonMultiple/playSmallButton.
        menu.playButton = Button(menu.PlayButtonNormal, "playButton");
        menu.PlayButtonMultiple = Child(menu.gameObject, "PlayButtonMultiple");
        menu.playSmallButton = Button(menu.PlayButtonMultiple, "playSmallButton");
        var stronger = menu.PlayButtonMultiple.AddComponent<StartStronger>();
        stronger.menuScreen = menu;
        Fill(stronger);
        menu.toggleImages = new[] { "HalloweenOn", "HalloweenOff", "WinterOn", "WinterOff" }.Select(Placeholder).ToArray();
        menu.strongerButtonLabels = new[] { "StrongerLabel", "StrongerAdLabel" }.Select(Placeholder).ToArray();
        // Fill keeps the fields set above and only creates the rest. This includes
        // SocialMediaButtons, NoAds and RestoreIAP, which are used further down.
        Fill(menu);
        // Fill has no case for CanvasGroup, so this field is linked by hand to the component added
        // earlier.
        menu.canvasGroup = menu.GetComponent<CanvasGroup>();
        Child(menu.gameObject, "Rankings");
        screens.menuScreen = menu;
        screens.gameScreen = Fill(Screen<GameScreen>(canvas, "GameScreen"));
        screens.loadingScreen = Fill(Screen<LoadingScreen>(canvas, "LoadingScreen"));
        screens.resultScreen = Fill(Screen<ResultScreen>(canvas, "ResultScreen"));
        screens.tutorialScreen = Fill(Screen<TutorialScreen>(canvas, "TutorialScreen"));
        var achievements = Screen<AchievementScreen>(canvas, "AchievementScreen");
        foreach (AchievementType type in Enum.GetValues(typeof(AchievementType)))
        {
            // One item per AchievementType, named by the value and added in enum order, which
            // AchievementScreen relies on when it casts an item's index to the type.
            var item = Add<AchievementItem>(achievements.gameObject, type.ToString());
            item.LevelText = Add<TextMeshProUGUI>(item.gameObject, "LevelText");
            item.LevelText.gameObject.AddComponent<Animator>();
            achievements.Items.Add(Fill(item));
        }
        // Only these two screens get a BackButton child.
        screens.achievementScreen = Fill(achievements, true);
        screens.skinsScreen = Fill(Screen<UIScreen>(canvas, "SkinsScreen"), true);
        screens.congratsScreen = Fill(Screen<CongratsScreen>(canvas, "CongratsScreen"));

        // RatePopup is not built with Screen, so it stays active; its Popup child holds the two
        // buttons.
        var rate = Add<RatePopup>(canvas, "RatePopup");
        rate.Popup = Child(rate.gameObject, "Popup");
        rate.RateNowButton = Button(rate.Popup, "RateNowButton");
        rate.LaterButton = Button(rate.Popup, "LaterButton");

        var utils = Add<Utils>(root, "Utils");
        // These buttons can be parented here only because Fill has already created
        // SocialMediaButtons for the menu.
        utils.facebookButton = Button(menu.SocialMediaButtons, "facebookButton");
        utils.twitterButton = Button(menu.SocialMediaButtons, "twitterButton");
        utils.youtubeButton = Button(menu.SocialMediaButtons, "youtubeButton");
        utils.instagramButton = Button(menu.SocialMediaButtons, "instagramButton");
        // These indices follow the order in which the skin items were added.
        utils.fbItem = skins.Items[0];
        utils.twItem = skins.Items[1];
        utils.ytItem = skins.Items[2];
        utils.insItem = skins.Items[3];

        // The store's Start reports it ready, after IAPHandler's Start has moved an old status in.
        var iap = Add<IAPHandler>(root, "IAPHandler");
        iap.NoAdsButton = menu.NoAds;
        iap.RestorePurchaseButton = menu.RestoreIAP;
        Add<TransportLayer>(root, "TransportLayer");

        // Activating the root wakes every child that is active itself; the screens stay inactive
        // until they are opened.
        root.SetActive(true);
    }

    private static T Add<T>(GameObject parent, string name) where T : Component, new()
    {
        return Child(parent, name).AddComponent<T>();
    }

    private static T Screen<T>(GameObject canvas, string name) where T : Component, new()
    {
        var screen = Add<T>(canvas, name);
        // The screen is turned off while the root is still inactive, so it does not wake with the
        // rest of the scene.
        screen.gameObject.SetActive(false);
        return screen;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        // Parenting by transform is what makes the object reachable as parent/name.
        child.transform.parent = parent.transform;
        return child;
    }

    private static Button Button(GameObject parent, string name)
    {
        var button = Child(parent, name);
        button.AddComponent<Image>();
        return button.AddComponent<Button>();
    }

    private static Sprite Placeholder(string name)
    {
        // Creates a sprite that carries only a name, which PrintScreen shows in brackets.
        return new Sprite { name = name };
    }

    /// <summary>
    /// Lists the component types Fill can create on a child, besides Button, GameObject,
    /// RectTransform and Sprite.
    /// </summary>
    private static readonly Type[] ChildComponents = { typeof(Image), typeof(TextMeshProUGUI), typeof(Slider), typeof(InputField), typeof(Animator), typeof(SpriteRenderer) };

    // Fills each null public UI field with a child named after the field (a back button only when
    // asked for).
    private static T Fill<T>(T component, bool withBackButton = false) where T : Component
    {
        // Only public instance fields are visited; properties and private fields are left as they
        // are.
        foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // A field that is already set is skipped, and so is a BackButton that was not asked
            // for.
            if (field.GetValue(component) != null || (field.Name == "BackButton" && !withBackButton)) continue;
            var type = field.FieldType;
            object value = type == typeof(Button) ? Button(component.gameObject, field.Name)
                : type == typeof(GameObject) ? Child(component.gameObject, field.Name)
                : type == typeof(RectTransform) ? Child(component.gameObject, field.Name).transform
                : type == typeof(Sprite) ? Placeholder(field.Name)
                : ChildComponents.Contains(type) ? Child(component.gameObject, field.Name).AddComponent(type)
                : null;
            // Fields of any other type stay null.
            if (value != null) field.SetValue(component, value);
        }
        return component;
    }
}
