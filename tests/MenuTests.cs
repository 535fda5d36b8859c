/*
 * Drives the menu scene through clicks, moves and callbacks sent to the Menu object, then checks
 * PlayerPrefs, the active scene, sprites, scales, anchored positions and the log. All tests except
 * the first start from the menu that GameTest's constructor brings up. The first one starts the
 * host again to watch the loading screen. Gold comes from Earn, where each coin-video callback
 * adds 1000. Calls to the Android activity and to MiliPay show up only as log lines, and their
 * answers are simulated with "send Menu ..." commands or by setting MiliPay.Instance fields.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// The child names are joined with commas, so the result "Unlocked(Clone)" means the level
    /// button has exactly one child, with that name.
    /// </summary>
    static string Overlay(string level)
    {
        var t = Find("LevelsContent/" + level).transform;
        return string.Join(",", Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name));
    }
    static string Sprite(string path) => Get<Image>(path).sprite?.name;
    static int Golds => PlayerPrefs.GetInt("Golds");
    /// <summary>
    /// The percent sign is stripped before parsing, so "57%" gives 57.
    /// </summary>
    static int Percent(string path) => int.Parse(Get<Text>(path).text.TrimEnd('%'));

    static void Earn(int videos)
    {
        // Each callback adds 1000 gold, the amount CoinMoreExit... checks after one video.
        for (int i = 0; i < videos; i++) Run("send Menu CoinVideo_CallBack");
    }

    [Fact]
    public void LoadingScreenFillsTheBarAndActivatesMenu()
    {
        // Starting again puts the game back on the loading screen, although the constructor had
        // already reached the menu.
        Host.Start();
        Host.Wait(1);
        float fill = Get<Image>("LoadingBar").fillAmount;
        Assert.InRange(fill, 0.3f, 0.99f);
        // The percent text is allowed to be up to 2 below fill*100. For example, a fill of 0.5
        // accepts 48 to 50.
        Assert.InRange(Percent("Percent"), (int)(fill * 100) - 2, (int)(fill * 100));
        Assert.Equal("Loading", Scene);
        Host.Wait(6);
        Assert.Equal("Menu", Scene);
        Assert.True(Find("StartBt").activeInHierarchy);
    }

    [Fact]
    public void GoldsShowsTheStoredGolds()
    {
        PlayerPrefs.SetInt("Golds", 2500);
        // Only a wait is run after writing PlayerPrefs, so the text follows the stored value by
        // itself within 0.2 s.
        Run("wait 0.2");
        Assert.Equal("2500", Get<Text>("Golds").text);
    }

    [Fact]
    public void StartBtShowsTheLevelsAndBackMainBgBtPutsThemBack()
    {
        var start = Get<RectTransform>("LevelsContent").anchoredPosition;
        Run("click StartBt", "move LevelsContent 0 -300 0");
        Assert.True(Find("OtherBgs").activeSelf);
        Assert.Contains("[Audio] click", Log);
        Assert.Contains("[Android] ShowAD()", Log);
        Run("click BackMainBgBt");
        Assert.False(Find("OtherBgs").activeSelf);
        // BackMainBgBt puts the scrolled list back to its anchoredPosition from before StartBt.
        Assert.Equal(start, Get<RectTransform>("LevelsContent").anchoredPosition);
    }

    [Fact]
    public void LockedLevelIsBoughtWithGold()
    {
        Run("click StartBt");
        // Level 0 starts unlocked and level 4 locked.
        Assert.Equal("Unlocked(Clone)", Overlay("0"));
        Assert.Equal("Locked(Clone)", Overlay("4"));
        Earn(1);
        Run("click LevelsContent/4");
        // Buying level 4 takes 500 of the 1000 earned and stores "l4". A second click loads it:
        // Level is stored as "4" and the LoadGame scene opens.
        Assert.Equal(500, Golds);
        Assert.Contains("解锁新关卡!", Log);
        Assert.Equal("true", PlayerPrefs.GetString("l4"));
        Assert.Equal("Unlocked(Clone)", Overlay("4"));
        Run("click LevelsContent/4");
        Assert.Equal("4", PlayerPrefs.GetString("Level"));
        Assert.Equal("LoadGame", Scene);
    }

    [Fact]
    public void LockedLevelWithoutGoldIsUnlockedByTheActivity()
    {
        // With no gold, clicking the locked level 3 asks the activity for a level video. The level
        // stays locked until the callback arrives with 3.
        Run("click StartBt", "click LevelsContent/3");
        Assert.Contains("[Android] LevelVideo(3)", Log);
        Assert.Equal("Locked(Clone)", Overlay("3"));
        Run("send Menu LevelVideo_CallBack 3");
        Assert.Equal("true", PlayerPrefs.GetString("l3"));
        Assert.Equal("Unlocked(Clone)", Overlay("3"));

        Run("click BuyLevelBt");
        Assert.Contains("[Android] BuyLevel()", Log);
        // BuyLevelBt only asks the activity, so "l7" stays unset until BuyLevel_CallBack, which
        // unlocks levels 1 to 10.
        Assert.Equal("", PlayerPrefs.GetString("l7"));
        Run("send Menu BuyLevel_CallBack");
        for (int i = 1; i <= 10; i++)
        {
            Assert.Equal("true", PlayerPrefs.GetString("l" + i));
            Assert.Equal("Unlocked(Clone)", Overlay(i.ToString()));
        }
    }

    [Fact]
    public void UnlockedLevelLoadsThroughLoadGame()
    {
        Run("click StartBt", "click LevelsContent/0");
        Assert.Equal("0", PlayerPrefs.GetString("Level"));
        // The target of 2 stored here is the count that the level's target text shows.
        Assert.Equal(2, PlayerPrefs.GetInt("TargetFoodAmount"));
        Assert.Equal("LoadGame", Scene);
        Run("wait 1");
        Assert.Equal(Vector3.zero, Find("ktxx").transform.localScale);
        float fill = Get<Image>("LoadBar").fillAmount;
        Assert.InRange(fill, 0.3f, 0.99f);
        Assert.InRange(Percent("Percent"), (int)(fill * 100) - 2, (int)(fill * 100));
        // With ktxx at zero scale the bar fills normally, and the scene "0" is active by 7 s.
        Run("wait 6");
        Assert.Equal("0", Scene);
    }

    [Fact]
    public void LoadLvShowsKtxxThenLoadsTheStoredLevel()
    {
        Run("click StartBt", "click LevelsContent/0");
        // The flag is set right after the click and before any wait, so LoadBar sees it.
        Get<LoadLv>("LoadBar").needShowKtxx = true;
        Run("wait 1");
        Assert.Equal(Vector3.one, Find("ktxx").transform.localScale);
        Assert.Equal(0f, Get<Image>("LoadBar").fillAmount);
        // While ktxx shows, the bar stays at 0. After 2.5 s it is hidden again but the scene is
        // still LoadGame, so scene "0" comes only after the later 7 s wait.
        Run("wait 1.5");
        Assert.Equal(Vector3.zero, Find("ktxx").transform.localScale);
        Assert.Equal("LoadGame", Scene);
        Run("wait 7");
        Assert.Equal("0", Scene);
    }

    [Fact]
    public void UpgradeBtOpensUpgradesAndRaisesARank()
    {
        Earn(1);
        Run("click UpgradeBt");
        Assert.True(Find("UpgradeBg").activeSelf);
        Assert.False(Find("GoldShopBg").activeSelf);
        Assert.False(Find("SkinShopBg").activeSelf);
        Assert.Equal(new[] { "upo", "shopx", "skinx" }, new[] { Sprite("UpgradeBt"), Sprite("GoldsShopBt"), Sprite("SkinShopBt") });
        // The open tab moves to y -100 while the others stay at -140. The gold shop test shows the
        // same swap.
        Assert.Equal(-100, Get<RectTransform>("UpgradeBt").anchoredPosition.y);
        Assert.Equal(-140, Get<RectTransform>("GoldsShopBt").anchoredPosition.y);
        Assert.Contains("[MiliPay] 100: unpaid", Log);

        Run("click UpHpBt");
        // The first Hp rank costs 500 of the 1000 earned. The next rank then shows 1000 and lights
        // indicator 1 only.
        Assert.Equal(500, Golds);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerHpRank"));
        Assert.Contains("升级成功!", Log);
        Assert.Equal("1000", Get<Text>("UpHpCostTxt").text);
        Assert.Equal(Vector3.one, Find("UpHpAmount/1").transform.localScale);
        Assert.Equal(Vector3.zero, Find("UpHpAmount/2").transform.localScale);
    }

    [Fact]
    public void UpgradeWithoutEnoughGoldChangesNothing()
    {
        Earn(1);
        Run("click UpgradeBt", "click UpSpeedBt", "click UpSpeedBt");
        // The first click pays 500. The second needs 1000 and finds only 500, so the rank, the
        // gold and the shown cost stay as they were.
        Assert.Equal(500, Golds);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerSpeedRank"));
        Assert.Contains("金币不足!", Log);
        Assert.Equal("1000", Get<Text>("UpSpeedCostTxt").text);
    }

    [Fact]
    public void UpgradesStopAtTheTopRank()
    {
        Earn(10);
        Run("click UpgradeBt");
        foreach (var (kind, top) in new[] { ("Hp", 3), ("Speed", 3), ("Power", 2) })
        {
            // Rank indicator 1 is hidden before the first upgrade of each kind.
            Assert.Equal(Vector3.zero, Find($"Up{kind}Amount/1").transform.localScale);
            for (int i = 0; i < top; i++) Run($"click Up{kind}Bt");
            Assert.Equal("最高级", Get<Text>($"Up{kind}CostTxt").text);
            Assert.Equal("max", Sprite($"Up{kind}Bt"));
            Assert.Equal(Vector3.one, Find($"Up{kind}Amount/{top}").transform.localScale);
            // The click past the top rank changes neither the rank nor the gold.
            Run($"click Up{kind}Bt");
            Assert.Equal(top, PlayerPrefs.GetInt($"Player{kind}Rank"));
        }
        // The 10000 earned minus the 2500 left means all eight upgrades together cost 7500.
        Assert.Equal(2500, Golds);
    }

    [Fact]
    public void GoldShopSellsGoldThroughMiliPay()
    {
        Run("click GoldsShopBt");
        Assert.True(Find("GoldShopBg").activeSelf);
        Assert.False(Find("UpgradeBg").activeSelf);
        Assert.Equal("shopo", Sprite("GoldsShopBt"));
        Assert.Equal(-100, Get<RectTransform>("GoldsShopBt").anchoredPosition.y);
        foreach (var price in new[] { "6", "10", "20" }) Assert.Equal(Vector3.one, Find("GoldShopBg/" + price).transform.localScale);
        // Without HeiBao the 6, 10 and 20 offers show and 20hb is hidden.
        Assert.Equal(Vector3.zero, Find("GoldShopBg/20hb").transform.localScale);
        Assert.False(Find("ShopHint").activeSelf);

        MiliPay.Instance.pays = true;
        Run("click 6bt", "click 10bt", "click 20bt");
        Assert.Equal(8000, Golds);
        // The exact log text also fixes the order: for each click, the payment index 0, 1 or 2 is
        // logged as paid and followed by its success message before the next command is echoed.
        // The three purchases bring Golds from 0 to 8000.
        Assert.Contains("[MiliPay] 0: paid\n购买成功!\n> click 10bt\n[MiliPay] 1: paid\n购买成功!\n> click 20bt\n[MiliPay] 2: paid\n购买成功!", Log);
    }

    [Fact]
    public void UnpaidHeiBaoPurchaseAddsNoGold()
    {
        // With isHeiBao set to "1", the 6 offer is hidden and 20hb is shown instead. The 6bt click
        // then logs payment index 2 as unpaid and adds no gold.
        MiliPay.Instance.isHeiBao = "1";
        Run("click GoldsShopBt");
        Assert.Equal(Vector3.zero, Find("GoldShopBg/6").transform.localScale);
        Assert.Equal(Vector3.one, Find("GoldShopBg/20hb").transform.localScale);
        Run("click 6bt");
        Assert.Contains("[MiliPay] 2: unpaid", Log);
        Assert.Equal(0, Golds);
    }

    [Fact]
    public void ShopSelectorEnlargesTheItemUnderTheRay()
    {
        Run("click GoldsShopBt");
        // Before RayPos moves, sixIcon is enlarged to 1.2 and BuyGoldBt is at normal scale.
        Assert.Equal(new Vector3(1.2f, 1.2f, 1.2f), Find("sixIcon").transform.localScale);
        Assert.Equal(Vector3.one, Find("BuyGoldBt").transform.localScale);
        Run("move RayPos 400 200 0");
        Assert.Equal(new Vector3(1.2f, 1.2f, 1.2f), Find("twentyIcon").transform.localScale);
        Assert.Equal(Vector3.one, Find("sixIcon").transform.localScale);
        Run("move RayPos -200 200 0");
        Assert.Equal(Vector3.one, Find("twentyIcon").transform.localScale);
        Assert.Equal(Vector3.zero, Find("BuyGoldBt").transform.localScale);
        // Moving to x 200 and on to x 1000 ends with BuyGoldBt hidden, as at x -200.
        Run("move RayPos 200 200 0", "move RayPos 1000 200 0");
        Assert.Equal(Vector3.zero, Find("BuyGoldBt").transform.localScale);
        Get<Raycast2D>("Selector").CloseShop();
        // CloseShop destroys the Selector within 0.1 s.
        Run("wait 0.1");
        Assert.Null(Find("Selector"));
    }

    [Fact]
    public void SkinShopEquipsBoughtSkins()
    {
        Run("click SkinShopBt");
        Assert.True(Find("SkinShopBg").activeSelf);
        Assert.Equal("skino", Sprite("SkinShopBt"));
        // At first red is in use and yellow is offered for sale.
        Assert.Equal(new[] { "using", "buy" }, new[] { Sprite("useRed"), Sprite("useYellow") });
        // The purchase callback comes before the click. The click then equips yellow, marks it as
        // owned and swaps the sprites with red.
        Run("send Menu BuyYellow_CallBack", "click useYellow");
        Assert.Contains("购买成功!", Log);
        Assert.Equal("yellow", PlayerPrefs.GetString(""));
        Assert.Equal("已拥有", Get<Text>("yellowText").text);
        Assert.Equal(new[] { "use", "using" }, new[] { Sprite("useRed"), Sprite("useYellow") });
        Run("click useRed");
        Assert.Equal("red", PlayerPrefs.GetString(""));
    }

    [Fact]
    public void UnboughtSkinAsksTheActivity()
    {
        Run("click SkinShopBt", "click useBlack");
        Assert.Contains("[Android] BuyBlack()", Log);
        // Clicking the unbought black skin only asks the activity. The stored skin stays red, and
        // the button keeps its buy sprite and price.
        Assert.Equal("red", PlayerPrefs.GetString(""));
        Assert.Equal("buy", Sprite("useBlack"));
        Assert.Equal("6", Get<Text>("blackText").text);
        Run("send Menu BuyBlack_CallBack", "click useBlack");
        Assert.Equal("black", PlayerPrefs.GetString(""));
        Assert.Equal("using", Sprite("useBlack"));
        Assert.Equal("已拥有", Get<Text>("blackText").text);
    }

    [Fact]
    public void CoinMoreExitAndCloseButtonsReachTheActivityAndPanels()
    {
        Run("click CoinBt");
        Assert.Contains("[Android] CoinVideo()", Log);
        Run("send Menu CoinVideo_CallBack");
        // One coin-video callback takes Golds from 0 to 1000.
        Assert.Equal(1000, Golds);
        Run("click MoreBt", "click ExitBt");
        Assert.Contains("[Android] More()", Log);
        Assert.Contains("[Android] U3DToAndroidExit()", Log);
        foreach (var (open, panel, close) in new[] { ("UpgradeBt", "UpgradeBg", "CloseUpgradeBt"), ("GoldsShopBt", "GoldShopBg", "CloseGoldShopBt"), ("SkinShopBt", "SkinShopBg", "CloseSkinBt") })
        {
            // Each panel is opened by its tab and hidden again by its own close button.
            Run("click " + open, "click " + close);
            Assert.False(Find(panel).activeSelf);
        }
    }
}
