// The scenes and prefabs that the Unity editor would hold, built in code: each holds the objects
// that the scripts look up by name and the components of every job, wired as the editor would.
// Art is blank. Layers: 8 player, 9 walls, 10 enemies, 11 food.
using System;
using System.Linq;
using PlayerLogic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Scenes
{
    /// <summary>
    /// Masks below are built as 1 &lt;&lt; layer, so the player mask is 1 &lt;&lt; 8 = 256 and the
    /// wall mask is 1 &lt;&lt; 9 = 512.
    /// </summary>
    public const int PlayerLayer = 8, WallLayer = 9, EnemyLayer = 10, FoodLayer = 11;
    public const string First = "Loading";

    public static void Register()
    {
        Engine.RegisterScene(First, Loading);
        Engine.RegisterScene("Menu", Menu);
        Engine.RegisterScene("LoadGame", LoadGame);
        // Levels are the eleven scenes named "0" to "10", and every one is built by the same Level
        // method.
        for (int i = 0; i <= 10; i++) Engine.RegisterScene(i.ToString(), Level);
        // Prefabs are registered under the paths the scripts load them by. Each run of a factory
        // builds a new object with no parent.
        Engine.RegisterPrefab("Notice/DieStateCanvas", () =>
        {
            var canvas = Ui("DieStateCanvas", null, typeof(Canvas), typeof(DiePanelLogic));
            Img("DieBg", canvas.transform);
            Btn("Restart", canvas.transform);
            Btn("BackMenu", canvas.transform);
            return canvas;
        });
        Engine.RegisterPrefab("Notice/SuccessStateCanvas", () => Ui("SuccessStateCanvas", null, typeof(Canvas), typeof(Image)));
        Engine.RegisterPrefab("Notice/TracePlayerNotice", () => Ui("TracePlayerNotice", null, typeof(Canvas), typeof(Image)));
        Engine.RegisterPrefab("PlayerUI/hp", () => Ui("hp", null, typeof(Image)));
        Engine.RegisterPrefab("Locked", () => Ui("Locked", null, typeof(Image), typeof(Button)));
        Engine.RegisterPrefab("Unlocked", () => Ui("Unlocked", null, typeof(Image)));
    }

    static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        // Passing false keeps the local transform as created, so a child starts at its parent's
        // origin.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// The RectTransform goes ahead of the other components that a UI object carries.
    /// </summary>
    static GameObject Ui(string name, Transform parent, params Type[] components) =>
        Obj(name, parent, components.Prepend(typeof(RectTransform)).ToArray());

    /// <summary>
    /// This sets the local position, which is also the world position for an object without a
    /// parent. It returns the object so calls can be chained.
    /// </summary>
    static GameObject At(GameObject go, float x, float y, float z)
    {
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static Image Img(string name, Transform parent) => Ui(name, parent, typeof(Image)).GetComponent<Image>();
    static Button Btn(string name, Transform parent) => Ui(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();

    static Text Txt(string name, Transform parent, string text = "")
    {
        var t = Ui(name, parent, typeof(Text)).GetComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// With trigger set to true the box reports overlaps without blocking; Home, OutOfMap and each
    /// enemy's Attack zone use this.
    /// </summary>
    static void Box(GameObject go, Vector3 size, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
    }

    static void Loading()
    {
        var canvas = Ui("Canvas", null, typeof(Canvas)).transform;
        var bar = Img("LoadingBar", Ui("LoadingBarBg", canvas).transform);
        bar.gameObject.AddComponent<Loader>().TargetSceneName = "Menu";
        Txt("Percent", bar.transform);
    }

    static void LoadGame()
    {
        var canvas = Ui("Canvas", null, typeof(Canvas)).transform;
        Img("ktxx", canvas);
        var bar = Img("LoadBar", Ui("LoadBarBg", canvas).transform);
        bar.gameObject.AddComponent<LoadLv>();
        Txt("Percent", bar.transform);
    }

    static void Menu()
    {
        var root = Ui("Menu", null, typeof(Canvas)).transform;
        // The Menu component sits on the canvas root, and the level, buy, coin and more buttons
        // call into it.
        var menu = root.gameObject.AddComponent<Menu>();

        var otherBgs = Img("OtherBgs", root).transform;
        var levels = Ui("LevelsContent", root).transform;
        for (int i = 0; i <= 10; i++)
        {
            // Each pass copies the value into a fresh local because the loop variable is shared
            // across passes. Button "0" then sets a target of 2 and button "10" a target of 12;
            // capturing i directly would give all of them 13.
            int food = i + 2;
            Btn(i.ToString(), levels).onClick.AddListener(() => menu.SetLevelTarget(food));
        }
        Btn("BackMainBgBt", otherBgs);
        Btn("BuyLevelBt", otherBgs).onClick.AddListener(menu.BuyLevelClick);

        foreach (var name in new[] { "StartBt", "UpgradeBt", "GoldsShopBt", "SkinShopBt", "ExitBt" }) Btn(name, root);
        Btn("CoinBt", root).onClick.AddListener(menu.CoinClick);
        Btn("MoreBt", root).onClick.AddListener(menu.OnClickMore);
        Txt("Golds", root).gameObject.AddComponent<RefreshGolds>();

        var upgrade = Img("UpgradeBg", root).transform;
        // This builds UpHpBt, UpSpeedBt and UpPowerBt, each with a cost text child (UpHpCostTxt
        // and so on) showing 500.
        foreach (var kind in new[] { "Hp", "Speed", "Power" }) Txt($"Up{kind}CostTxt", Btn($"Up{kind}Bt", upgrade).transform, "500");
        // The pip rows hold three pips for hp and speed and two for power.
        Pips<UpHpAmount>("UpHpAmount", 3, upgrade);
        Pips<UpSpeedAmount>("UpSpeedAmount", 3, upgrade);
        Pips<UpPowerAmount>("UpPowerAmount", 2, upgrade);
        Btn("CloseUpgradeBt", upgrade);

        var goldShop = Img("GoldShopBg", root).transform;
        foreach (var name in new[] { "6bt", "10bt", "20bt" }) Btn(name, goldShop);
        foreach (var name in new[] { "6", "10", "20", "20hb" }) Img(name, goldShop).gameObject.AddComponent<GoldPriceCtl>();
        var selector = Ui("Selector", goldShop).AddComponent<Raycast2D>();
        selector.sixSprite = Img("sixIcon", selector.transform).transform;
        selector.tenSprite = Img("tenIcon", selector.transform).transform;
        selector.twentySprite = Img("twentyIcon", selector.transform).transform;
        string[] items = { "none", "six", "ten", "twenty" };
        // The four slots have 180 by 100 colliders, placed along x at 200 * i - 200: none at -200,
        // six at 0, ten at 200 and twenty at 400.
        for (int i = 0; i < items.Length; i++)
            At(Ui(items[i], selector.transform, typeof(BoxCollider2D)), 200 * i - 200, 0, 0).GetComponent<BoxCollider2D>().size = new Vector2(180, 100);
        // RayPos, 200 up on y, is handed to the selector as its detectRayPosition.
        selector.detectRayPosition = At(Ui("RayPos", selector.transform), 0, 200, 0).transform;
        Btn("BuyGoldBt", selector.transform);
        Btn("CloseGoldShopBt", goldShop);

        var skinShop = Img("SkinShopBg", root).transform;
        foreach (var name in new[] { "useRed", "useYellow", "useBlack", "CloseSkinBt" }) Btn(name, skinShop);
        Txt("yellowText", skinShop, "6");
        Txt("blackText", skinShop, "6");

        Img("ShopHint", root).gameObject.AddComponent<ShopCtl>();
        // The Noticer gets its own Canvas under the root, and its mask, background, button,
        // sentence and three flags are set right after it is added.
        var noticer = Ui("Noticer", root, typeof(Canvas)).AddComponent<Noticer>();
        noticer.mask = Img("Mask", noticer.transform);
        noticer.bg = Img("Bg", noticer.transform);
        noticer.ensureBt = Btn("EnsureBt", noticer.transform);
        Txt("Sentence", noticer.transform);
        noticer.sentence = "收集食物带回家";
        noticer.needShowText = noticer.needTextMove = noticer.needSelfClose = true;
        var popup = Img("Popup", root);
        popup.gameObject.AddComponent<DestoyOnTime>();
        Btn("OkBt", popup.transform);
        // MiliPay is built at the root with no parent because DontDestroyOnLoad works only on root
        // objects.
        Obj("MiliPay", null, typeof(MiliPay));
    }

    /// <summary>
    /// This builds a row named name with count Image children named 1 to count, and gives each
    /// child a T component.
    /// </summary>
    static void Pips<T>(string name, int count, Transform parent) where T : Component
    {
        var row = Ui(name, parent).transform;
        for (int i = 1; i <= count; i++) Img(i.ToString(), row).gameObject.AddComponent<T>();
    }

    static void Level()
    {
        // The Animator is part of the player from the start, ahead of PlayerAnmCtl, whose Awake
        // looks it up.
        var player = Obj("Player", null, typeof(Animator), typeof(Rigidbody));
        player.tag = "Player";
        player.layer = PlayerLayer;
        Box(player, Vector3.one);
        player.AddComponent<PlayerGameLogic>();
        player.AddComponent<PlayerAnmCtl>();
        // The three carry points sit behind the player at z -0.3: CollectPos1 at y 0.3,
        // CollectPos2 at y 0.6 and CollectPos3 at y 0.9.
        for (int i = 1; i <= 3; i++) At(Obj("CollectPos" + i, player.transform), 0, 0.3f * i, -0.3f);
        At(Obj("Dir", player.transform), 0, 1, 0);
        Obj("Mesh", player.transform, typeof(SkinnedMeshRenderer));

        // HomePos and Home both sit at (0, 0, -10). Home is a 2 by 2 by 2 trigger tagged Home,
        // with a HomeNotice 2 above it.
        At(Obj("HomePos", null), 0, 0, -10);
        var home = At(Obj("Home", null), 0, 0, -10);
        home.tag = "Home";
        Box(home, new Vector3(2, 2, 2), true);
        At(Obj("HomeNotice", home.transform, typeof(HomeNotice)), 0, 2, 0);
        // Each of the four food items is on layer 11 with a half-size box, a Rigidbody and a
        // Light, and its ItemLogic gets the player mask 256.
        var foods = new[] { new Vector3(3, 0, 0), new Vector3(-3, 0, 0), new Vector3(0, 0, 3), new Vector3(3, 0, 3) };
        for (int i = 0; i < foods.Length; i++)
        {
            var food = At(Obj("Food" + (i + 1), null, typeof(Rigidbody), typeof(Light)), foods[i].x, foods[i].y, foods[i].z);
            food.layer = FoodLayer;
            Box(food, new Vector3(0.5f, 0.5f, 0.5f));
            food.AddComponent<ItemLogic>().layer = 1 << PlayerLayer;
        }
        // p1, p2 and p3 are bare points with no components, placed at z 25 and 35.
        At(Obj("p1", null), 10, 0, 25);
        At(Obj("p2", null), -10, 0, 25);
        At(Obj("p3", null), 0, 0, 35);
        var wall = At(Obj("Wall", null), 5, 0, -5);
        wall.layer = WallLayer;
        Box(wall, new Vector3(4, 3, 0.5f));

        var camera = Obj("Camera", null, typeof(Camera));
        camera.tag = "MainCamera";
        // The camera's mask covers walls only (512).
        camera.AddComponent<CameraFollower>().hitLayer = 1 << WallLayer;

        var canvas = Ui("Canvas", null, typeof(Canvas));
        canvas.AddComponent<PlayerActPanel>();
        foreach (var name in new[] { "PickBt", "PauseBt", "SoundBt" }) Btn(name, canvas.transform);
        var pauseBg = Img("PauseBg", canvas.transform).transform;
        Btn("Resume", pauseBg);
        Btn("BackMenu", pauseBg);
        Img("PlayerHpRoot", canvas.transform);
        Txt("targetTxt", canvas.transform);
        // The host's drag command finds this object by the name RotPad.
        Ui("RotPad", canvas.transform, typeof(Image), typeof(TouchPad));
        var follow = Txt("PlayerName", canvas.transform, "Ant").gameObject.AddComponent<UIFollow>();
        follow.recTransform = follow.GetComponent<RectTransform>();
        follow.target = player.transform;
        follow.parentCanvas = canvas.GetComponent<Canvas>();
        follow.offset = new Vector2(0, 80);

        // Chicken stands at (15, 0, 15), Duck at (-15, 0, 15) and Scorpoin at (0, 0, 30). Only
        // Scorpoin gets a PosTransition with the ScorpoinHp image, the level camera and a yOffset
        // of 60.
        Enemy<EnemyChicken>("Chicken", 15, 15);
        Enemy<EnemyDuck>("Duck", -15, 15);
        var scorpoin = Enemy<EnemyScorpoin>("Scorpoin", 0, 30);
        var bar = scorpoin.AddComponent<PosTransition>();
        bar.recTransform = Img("ScorpoinHp", canvas.transform).rectTransform;
        bar.itemCam = camera.GetComponent<Camera>();
        bar.yOffset = 60;

        // This is a 40 by 2 by 2 trigger at z -20, behind Home at z -10.
        var outOfMap = At(Obj("OutOfMap", null, typeof(DetectIsOutMap)), 0, 0, -20);
        Box(outOfMap, new Vector3(40, 2, 2), true);
    }

    static GameObject Enemy<T>(string name, float x, float z) where T : EnemyBase
    {
        var enemy = At(Obj(name, null, typeof(Animator)), x, 0, z);
        enemy.layer = EnemyLayer;
        Box(enemy, Vector3.one);
        // The agent's stopping distance of 1.5 makes it halt that far short of its destination.
        enemy.AddComponent<NavMeshAgent>().stoppingDistance = 1.5f;
        enemy.AddComponent<T>();
        // HeadCol is a separate half-size box on the enemy layer, 0.7 up and 0.3 forward.
        var head = At(Obj("HeadCol", enemy.transform), 0, 0.7f, 0.3f);
        head.layer = EnemyLayer;
        Box(head, new Vector3(0.5f, 0.5f, 0.5f));
        var trace = enemy.AddComponent<EnemyTracePlayer>();
        trace.eyePosition = At(Obj("Eye", enemy.transform), 0, 0.5f, 0.5f).transform;
        // The mask takes both layers: (1 << 8) | (1 << 9) = 256 + 512 = 768.
        trace.targetLayer = (1 << PlayerLayer) | (1 << WallLayer);
        var attack = At(Obj("Attack", enemy.transform, typeof(EnemyAttack)), 0, 0, 1);
        attack.layer = EnemyLayer;
        // Attack is a 1 by 1 by 1.5 trigger one unit ahead on z, on the enemy layer.
        Box(attack, new Vector3(1, 1, 1.5f), true);
        return enemy;
    }
}
