/*
 * Drives the main menu UI: an upgrade shop, a gold shop, a skin shop and a scrollable list of
 * level buttons, all wired up in Start after Awake has resolved every UI reference by name. Player
 * progress (gold, upgrade ranks, owned skins, unlocked levels) is kept as PlayerPrefs keys that
 * the click handlers write and Update re-reads every frame to refresh sprites, text and tab
 * positions. Purchases, ads and exit go to the Android activity through AndroidJavaObject.Call,
 * and the results come back through the public *_CallBack methods, which grant the reward. Gold
 * purchases go instead through MiliPay.Instance callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Menu : MonoBehaviour
{
    /// <summary>
    /// Buttons, panels, texts and sprites are filled by GetNeedComponents from child object names
    /// and resource names, not through the Inspector.
    /// </summary>
    Button _startGameBt, _upgradeBt, _goldsShopBt, _skinShopBt, _closeUpgradeBt, _closeSkinBt, _closeGoldShopBt, _backMainBgBt, _exitBt,
    _upHpBt, UpSpeedBt, UpPowerBt, bt6, bt10, bt20, skinYellowBt, skinRedBt, skinBlackBt;
    Image _upgradeBg, _skinShopBg, GoldShopBg;
    Transform _levelsContent, _otherBgs;
    GameObject _unLocked, _locked;
    Vector2 _levelsContentStartPos;
    Text _upHpCostTxt, UpSpeedCostTxt, UpPowerCostTxt, yellowText, blackText;
    /// <summary>
    /// Set to "up", "gold" or "skin" by the three Open* methods and read each frame by BtPosCtl;
    /// while it is still empty, the tabs keep their scene positions.
    /// </summary>
    string nowBg = "";
    /// <summary>
    /// The ...o / ...x sprite pairs are the selected and unselected looks of the three shop tabs,
    /// swapped by the Open* methods.
    /// </summary>
    Sprite _maxLv, useSkin, buySkin, usingSkin, skino, skinx, upo, upx, shopo, shopx;
    /// <summary>
    /// Awake runs before Start, so every reference exists before Start attaches listeners to it.
    /// </summary>
    void Awake()
    {
        GetNeedComponents();
    }
    void Start()
    {
        var b = PopManager.Instance.num == "2";
        // Each upgrade costs 500 + rank * 500 gold, read fresh from PlayerPrefs on every click:
        // rank 0 costs 500, rank 1 costs 1000, rank 2 costs 1500.
        _upHpBt.onClick.AddListener(() =>
        {
            SoundManager.Instance.ClickSound();
            if (PlayerPrefs.GetInt("Golds") >= 500 + PlayerPrefs.GetInt("PlayerHpRank") * 500)
            {
                ALNOZO.ModifyInt("Golds", -(500 + PlayerPrefs.GetInt("PlayerHpRank") * 500));
                PopManager.Instance.PopMsg("升级成功!", 40, Ease.OutBounce, Color.yellow, Color.white);
                // The rank is raised only after the gold is deducted, so the cost shown below
                // already reflects the next level.
                PlayerPrefs.SetInt("PlayerHpRank", PlayerPrefs.GetInt("PlayerHpRank") + 1);
            }
            else
            {
                PopManager.Instance.PopMsg("金币不足!", 40, Ease.OutBounce, Color.yellow, Color.white);
            }
            // Refreshed on both branches; on failure it just shows the unchanged cost again.
            _upHpCostTxt.text = "" + (500 + PlayerPrefs.GetInt("PlayerHpRank") * 500);
        });
        UpSpeedBt.onClick.AddListener(() =>
        {
            SoundManager.Instance.ClickSound();
            if (PlayerPrefs.GetInt("Golds") >= 500 + PlayerPrefs.GetInt("PlayerSpeedRank") * 500)
            {
                ALNOZO.ModifyInt("Golds", -(500 + PlayerPrefs.GetInt("PlayerSpeedRank") * 500));
                PopManager.Instance.PopMsg("升级成功!", 40, Ease.OutBounce, Color.yellow, Color.white);
                PlayerPrefs.SetInt("PlayerSpeedRank", PlayerPrefs.GetInt("PlayerSpeedRank") + 1);
            }
            else
            {
                PopManager.Instance.PopMsg("金币不足!", 40, Ease.OutBounce, Color.yellow, Color.white);
            }
            UpSpeedCostTxt.text = "" + (500 + PlayerPrefs.GetInt("PlayerSpeedRank") * 500);
        });
        // Uses the same pricing as the other two upgrades, but Update locks this button at rank 2
        // rather than 3.
        UpPowerBt.onClick.AddListener(() =>
        {
            SoundManager.Instance.ClickSound();
            if (PlayerPrefs.GetInt("Golds") >= 500 + PlayerPrefs.GetInt("PlayerPowerRank") * 500)
            {
                ALNOZO.ModifyInt("Golds", -(500 + PlayerPrefs.GetInt("PlayerPowerRank") * 500));
                PopManager.Instance.PopMsg("升级成功!", 40, Ease.OutBounce, Color.yellow, Color.white);
                PlayerPrefs.SetInt("PlayerPowerRank", PlayerPrefs.GetInt("PlayerPowerRank") + 1);
            }
            else
            {
                PopManager.Instance.PopMsg("金币不足!", 40, Ease.OutBounce, Color.yellow, Color.white);
            }
            UpPowerCostTxt.text = "" + (500 + PlayerPrefs.GetInt("PlayerPowerRank") * 500);
        });

        bt6.onClick.AddListener(Gold6Rmb);
        bt10.onClick.AddListener(Gold10Rmb);
        bt20.onClick.AddListener(Gold20Rmb);
        _upgradeBt.onClick.AddListener(OpenUpShop);
        _goldsShopBt.onClick.AddListener(OpenGoldShop);
        _skinShopBt.onClick.AddListener(OpenSkinShop);
        skinRedBt.onClick.AddListener(RedSkinCtl);
        skinBlackBt.onClick.AddListener(BlackSkinCtl);
        skinYellowBt.onClick.AddListener(YellowSkinCtl);

        // Closing a panel only hides it; nowBg and the tab sprites keep the last opened shop.
        _closeUpgradeBt.onClick.AddListener(() => { SoundManager.Instance.ClickSound(); _upgradeBg.gameObject.SetActive(false); });
        _closeSkinBt.onClick.AddListener(() => { SoundManager.Instance.ClickSound(); _skinShopBg.gameObject.SetActive(false); });
        _closeGoldShopBt.onClick.AddListener(() => { SoundManager.Instance.ClickSound(); GoldShopBg.gameObject.SetActive(false); });
        // Captured once here so the back button can reset the level list's scroll offset to where
        // it began.
        _levelsContentStartPos = _levelsContent.GetComponent<RectTransform>().anchoredPosition;
        _startGameBt.onClick.AddListener(() =>
        {
            SoundManager.Instance.ClickSound();
            _otherBgs.gameObject.SetActive(true);
            // Android bridge used throughout: it fetches the current activity from UnityPlayer and
            // invokes the named Java method on it; the using blocks release the Java references
            // afterwards.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("ShowAD");
            }
        });
        _backMainBgBt.onClick.AddListener(() =>
        {
            _levelsContent.GetComponent<RectTransform>().anchoredPosition = _levelsContentStartPos;
            _otherBgs.gameObject.SetActive(false);
        });
        // The level panel starts hidden and is shown only by the start button.
        _otherBgs.gameObject.SetActive(false);
        _exitBt.onClick.AddListener(() =>
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("U3DToAndroidExit");
            }
        });

        // Written on every launch, so the first level (index 0) is always unlocked, the red skin
        // is always owned, and red becomes the selected skin each time the menu starts.
        PlayerPrefs.SetString("l0", "true");
        PlayerPrefs.SetString("HasBuySkinRed", "true");
        PlayerPrefs.SetString("", "red");
        // Runs after "l0" is written so that the first level button gets the unlocked overlay.
        InitLevels();
        _upgradeBg.gameObject.SetActive(false);
        _skinShopBg.gameObject.SetActive(false);
        GoldShopBg.gameObject.SetActive(false);
    }
    public void OnClickMore()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("More");
        }
    }
    /// <summary>
    /// Selects red only when it is owned; because Start marks it owned, the check always passes in
    /// practice.
    /// </summary>
    void RedSkinCtl()
    {
        if (PlayerPrefs.GetString("HasBuySkinRed") == "true")
        {
            PlayerPrefs.SetString("", "red");
        }
    }
    /// <summary>
    /// An owned yellow skin is simply selected; otherwise the purchase goes to Java, and ownership
    /// is recorded only when BuyYellow_CallBack runs.
    /// </summary>
    void YellowSkinCtl()
    {
        if (PlayerPrefs.GetString("HasBuySkinYellow") == "true")
        {
            PlayerPrefs.SetString("", "yellow");
        }
        else
        {
            print("NotYellow");
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("BuyYellow");
            }
        }

    }
    //返回黄金皮肤购买成功
    public void BuyYellow_CallBack()
    {
        // Only marks the skin as owned; it does not select it, so the button shows the "use"
        // sprite until it is clicked again.
        PlayerPrefs.SetString("HasBuySkinYellow", "true");
        PopManager.Instance.PopMsg("购买成功!", 40, Ease.OutBounce, Color.cyan, Color.white);
    }
    /// <summary>
    /// Starts the Java CoinVideo flow; the gold is granted separately, in CoinVideo_CallBack.
    /// </summary>
    public void CoinClick()
    {
        print("点击硬币");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("CoinVideo");
        }
    }
    //激励视频领取硬币返回
    public void CoinVideo_CallBack()
    {
        // Adds a fixed 1000 gold per call, with no check on how often the callback arrives.
        ALNOZO.ModifyInt("Golds", 1000);
    }
    /// <summary>
    /// Same flow as YellowSkinCtl, using the black-skin ownership key and the Java BuyBlack method.
    /// </summary>
    void BlackSkinCtl()
    {
        if (PlayerPrefs.GetString("HasBuySkinBlack") == "true")
        {
            PlayerPrefs.SetString("", "black");
        }
        else
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("BuyBlack");
            }
        }
    }
    //返回黑金武器购买成功
    public void BuyBlack_CallBack()
    {
        // As with yellow, this records ownership without changing the selected skin.
        PlayerPrefs.SetString("HasBuySkinBlack", "true");
        PopManager.Instance.PopMsg("购买成功!", 40, Ease.OutBounce, Color.cyan, Color.white);
    }
    /// <summary>
    /// Each skin button shows buySkin when the skin is not owned, usingSkin when it is owned and
    /// selected, and useSkin when it is owned but not selected; for example, owned black while red
    /// is selected gives the black button useSkin. Because Update calls this every frame, purchase
    /// callbacks show up without any explicit refresh.
    /// </summary>
    void SkinSpriteCtl()
    {
        if (PlayerPrefs.GetString("HasBuySkinRed") == "true")
        {
            skinRedBt.image.sprite = PlayerPrefs.GetString("") == "red" ? usingSkin : useSkin;
        }
        else
        {
            skinRedBt.image.sprite = buySkin;
        }


        // Only black and yellow have an ownership label; red has none to update.
        if (PlayerPrefs.GetString("HasBuySkinBlack") == "true")
        {
            blackText.text = "已拥有";
            skinBlackBt.image.sprite = PlayerPrefs.GetString("") == "black" ? usingSkin : useSkin;
        }
        else
        {
            skinBlackBt.image.sprite = buySkin;
        }

        if (PlayerPrefs.GetString("HasBuySkinYellow") == "true")
        {
            yellowText.text = "已拥有";
            skinYellowBt.image.sprite = PlayerPrefs.GetString("") == "yellow" ? usingSkin : useSkin;
        }
        else
        {
            skinYellowBt.image.sprite = buySkin;
        }
    }
    /// <summary>
    /// The three Open* methods follow one pattern: show one panel and hide the other two, give its
    /// tab the "o" sprite and the others the "x" sprite, and record the choice in nowBg for
    /// BtPosCtl. Each also sends "100" to MiliPay whenever an instance exists.
    /// </summary>
    void OpenUpShop()
    {
        SoundManager.Instance.ClickSound();
        if (MiliPay.Instance != null)
        {
            MiliPay.Instance.u3dToJava_msg("100");
        }
        _upgradeBg.gameObject.SetActive(true);
        GoldShopBg.gameObject.SetActive(false);
        _skinShopBg.gameObject.SetActive(false);
        _upgradeBt.image.sprite = upo;
        _goldsShopBt.image.sprite = shopx;
        _skinShopBt.image.sprite = skinx;
        nowBg = "up";
    }
    void OpenGoldShop()
    {
        SoundManager.Instance.ClickSound();
        if (MiliPay.Instance != null)
        {
            MiliPay.Instance.u3dToJava_msg("100");
        }
        _upgradeBg.gameObject.SetActive(false);
        GoldShopBg.gameObject.SetActive(true);
        _skinShopBg.gameObject.SetActive(false);
        _upgradeBt.image.sprite = upx;
        _goldsShopBt.image.sprite = shopo;
        _skinShopBt.image.sprite = skinx;
        nowBg = "gold";
    }
    void OpenSkinShop()
    {
        SoundManager.Instance.ClickSound();
        if (MiliPay.Instance != null)
        {
            MiliPay.Instance.u3dToJava_msg("100");
        }
        _upgradeBg.gameObject.SetActive(false);
        GoldShopBg.gameObject.SetActive(false);
        _skinShopBg.gameObject.SetActive(true);
        _upgradeBt.image.sprite = upx;
        _goldsShopBt.image.sprite = shopx;
        _skinShopBt.image.sprite = skino;
        nowBg = "skin";
    }
    /// <summary>
    /// Raises the selected tab to y = -100 and lowers the other two to y = -140, keeping each x.
    /// For example, after OpenSkinShop, nowBg is "skin", so SkinShopBt moves to -100 and the other
    /// two move to -140.
    /// </summary>
    void BtPosCtl()
    {
        var upBtPos = _upgradeBt.GetComponent<RectTransform>().anchoredPosition;
        var skinBtPos = _skinShopBt.GetComponent<RectTransform>().anchoredPosition;
        var goldBtPos = _goldsShopBt.GetComponent<RectTransform>().anchoredPosition;
        if (nowBg == "up")
        {
            _upgradeBt.GetComponent<RectTransform>().anchoredPosition = new Vector2(upBtPos.x, -100);
            _skinShopBt.GetComponent<RectTransform>().anchoredPosition = new Vector2(skinBtPos.x, -140);
            _goldsShopBt.GetComponent<RectTransform>().anchoredPosition = new Vector2(goldBtPos.x, -140);
        }
        if (nowBg == "skin")
        {
            _upgradeBt.GetComponent<RectTransform>().anchoredPosition = new Vector2(upBtPos.x, -140);
            _skinShopBt.GetComponent<RectTransform>().anchoredPosition = new Vector2(skinBtPos.x, -100);
            _goldsShopBt.GetComponent<RectTransform>().anchoredPosition = new Vector2(goldBtPos.x, -140);
        }
        if (nowBg == "gold")
        {
            _upgradeBt.GetComponent<RectTransform>().anchoredPosition = new Vector2(upBtPos.x, -140);
            _skinShopBt.GetComponent<RectTransform>().anchoredPosition = new Vector2(skinBtPos.x, -140);
            _goldsShopBt.GetComponent<RectTransform>().anchoredPosition = new Vector2(goldBtPos.x, -100);
        }
    }
    //购买金币ui
    void Gold6Rmb()
    {
        // Nothing happens, not even a message, when MiliPay.Instance is null. With isHeiBao "0"
        // the request code is "0" and the callback adds 1000 gold; otherwise code "2" is sent with
        // the same 1000-gold callback. The success popup appears as soon as the request is sent,
        // and the gold only arrives when the callback runs.
        if (MiliPay.Instance != null)
        {
            if (MiliPay.Instance.isHeiBao == "0")
            {
                MiliPay.Instance.u3dToJava_msg("0", () =>
                    {
                        ALNOZO.ModifyInt("Golds", 1000);
                    });
            }
            else
            {
                MiliPay.Instance.u3dToJava_msg("2", () =>
                    {
                        ALNOZO.ModifyInt("Golds", 1000);
                    });

            }
            PopManager.Instance.PopMsg("购买成功!", 40, Ease.OutBounce, Color.cyan, Color.white);
        }


    }
    void Gold10Rmb()
    {
        // With isHeiBao "0" this sends code "1" and grants 2000 gold in the callback; otherwise it
        // sends code "2" and grants 1000.
        if (MiliPay.Instance != null)
        {
            if (MiliPay.Instance.isHeiBao == "0")
            {
                MiliPay.Instance.u3dToJava_msg("1", () =>
                {
                    ALNOZO.ModifyInt("Golds", 2000);

                });
            }
            else
            {
                MiliPay.Instance.u3dToJava_msg("2", () =>
                {
                    ALNOZO.ModifyInt("Golds", 1000);

                });
            }
            PopManager.Instance.PopMsg("购买成功!", 40, Ease.OutBounce, Color.cyan, Color.white);
        }


    }
    void Gold20Rmb()
    {
        // Both branches send code "2" and grant 5000 gold in the callback.
        if (MiliPay.Instance != null)
        {
            if (MiliPay.Instance.isHeiBao == "0")
            {
                MiliPay.Instance.u3dToJava_msg("2", () =>
                {
                    ALNOZO.ModifyInt("Golds", 5000);
                });
            }
            else
            {

                MiliPay.Instance.u3dToJava_msg("2", () =>
                {
                    ALNOZO.ModifyInt("Golds", 5000);
                });
            }
            PopManager.Instance.PopMsg("购买成功!", 40, Ease.OutBounce, Color.cyan, Color.white);

        }

    }
    /// <summary>
    /// Polled every frame: once a rank hits its cap (3 for HP and speed, 2 for power), that button
    /// gets the max sprite and label and stops being interactable. Nothing re-enables it
    /// afterwards.
    /// </summary>
    void Update()
    {
        if (PlayerPrefs.GetInt("PlayerHpRank") == 3)
        {
            _upHpCostTxt.text = "最高级";
            _upHpBt.image.sprite = _maxLv;
            _upHpBt.interactable = false;
        }
        if (PlayerPrefs.GetInt("PlayerSpeedRank") == 3)
        {
            UpSpeedCostTxt.text = "最高级";
            UpSpeedBt.image.sprite = _maxLv;
            UpSpeedBt.interactable = false;
        }
        if (PlayerPrefs.GetInt("PlayerPowerRank") == 2)
        {
            UpPowerCostTxt.text = "最高级";
            UpPowerBt.image.sprite = _maxLv;
            UpPowerBt.interactable = false;
        }
        // Skin sprites and tab positions are also recomputed here every frame, not in response to
        // events.
        SkinSpriteCtl();
        BtPosCtl();
    }
    void InitLevels()
    {
        // Buttons are taken in hierarchy order, and each index i is tied to the key "l" + i, so
        // the third button checks "l2". Reordering the children changes which key each button
        // reads.
        var btArr = _levelsContent.GetComponentsInChildren<Button>();
        for (int i = 0; i < btArr.Length; i++)
        {
            // Each level button gets a BtLoadLevel component added at runtime, so it does not need
            // to be placed in the scene.
            btArr[i].gameObject.AddComponent<BtLoadLevel>();
            LockLevelsCheck(btArr[i], "l" + i);
        }
    }
    public void SetLevelTarget(int i)
    {
        // Public so it can be called from outside this class, for example by a UI event; it stores
        // the given amount under TargetFoodAmount.
        PlayerPrefs.SetInt("TargetFoodAmount", i);
    }
    //关卡解锁检查
    void LockLevelsCheck(Component bt, string key)
    {
        // An unlocked level gets the _unLocked prefab as a child. A locked one gets the _locked
        // prefab, whose own Button handles the unlock: it pays 500 gold if the player has enough,
        // otherwise it asks Java to play a level video.
        print(bt.transform.name);
        if (PlayerPrefs.GetString(key) == "true")
        {
            Instantiate(_unLocked, bt.transform);
        }
        else
        {
            var lockedBt = Instantiate(_locked, bt.transform);
            var lockBt = lockedBt.GetComponent<Button>();
            lockBt.onClick.AddListener(() =>
            {
                if (PlayerPrefs.GetInt("Golds") >= 500)
                {
                    ALNOZO.ModifyInt("Golds", -500);
                    PopManager.Instance.PopMsg("解锁新关卡!", 40, Ease.OutBounce, Color.cyan, Color.white);
                    // The stored key is "l" plus the button object's name, and the lock overlay is
                    // then swapped for the unlocked one in place.
                    PlayerPrefs.SetString("l" + bt.transform.name, "true");
                    Instantiate(_unLocked, bt.transform);
                    Destroy(lockBt.gameObject);
                }
                else
                {
                    // Turns the key back into the level number sent to Java, so "l4" becomes "4";
                    // LevelVideo_CallBack expects that same number back.
                    var p = key.Replace("l", "");
                    using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("LevelVideo", new object[] { p });
                    }
                }
            });
        }
    }
    /// <summary>
    /// Starts the Java BuyLevel purchase; its result is applied in BuyLevel_CallBack.
    /// </summary>
    public void BuyLevelClick()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("BuyLevel");
        }
    }
    //calllback
    public void LevelVideo_CallBack(string str)
    {
        // int.Parse throws on non-numeric input. For "4", this writes "l4", looks up the object
        // named "4", adds the unlocked overlay to it and destroys that object's first child.
        // GameObject.Find only finds active objects, so the level panel has to be showing when
        // this runs.
        var num = int.Parse(str);
        PopManager.Instance.PopMsg("解锁新关卡!", 40, Ease.OutBounce, Color.cyan, Color.white);
        PlayerPrefs.SetString("l" + num, "true");
        Instantiate(_unLocked, GameObject.Find(num.ToString()).transform);
        Destroy(GameObject.Find(num.ToString()).transform.GetChild(0).gameObject);
    }



    public void BuyLevel_CallBack()
    {
        // Unlocks levels 1 through 10 (keys "l1" to "l10") and pops a message for each one. Every
        // iteration needs an active object named after its number, because Find's result is
        // dereferenced directly.
        for (int i = 1; i < 11; i++)
        {
            PopManager.Instance.PopMsg("解锁新关卡!", 40, Ease.OutBounce, Color.cyan, Color.white);
            PlayerPrefs.SetString("l" + i, "true");
            Instantiate(_unLocked, GameObject.Find(i.ToString()).transform);
            Destroy(GameObject.Find(i.ToString()).transform.GetChild(0).gameObject);
        }
    }
    /// <summary>
    /// The string arguments must match child names under this transform and resource names exactly;
    /// every field used by Start and Update is resolved here.
    /// </summary>
    void GetNeedComponents()
    {
        _startGameBt = ALNOZO.GetComponentsFromChildren<Button>("StartBt", transform);
        _upgradeBt = ALNOZO.GetComponentsFromChildren<Button>("UpgradeBt", transform);
        _skinShopBt = ALNOZO.GetComponentsFromChildren<Button>("SkinShopBt", transform);
        _closeUpgradeBt = ALNOZO.GetComponentsFromChildren<Button>("CloseUpgradeBt", transform);
        _closeSkinBt = ALNOZO.GetComponentsFromChildren<Button>("CloseSkinBt", transform);
        _backMainBgBt = ALNOZO.GetComponentsFromChildren<Button>("BackMainBgBt", transform);
        _exitBt = ALNOZO.GetComponentsFromChildren<Button>("ExitBt", transform);
        _upHpBt = ALNOZO.GetComponentsFromChildren<Button>("UpHpBt", transform);
        UpSpeedBt = ALNOZO.GetComponentsFromChildren<Button>("UpSpeedBt", transform);
        UpPowerBt = ALNOZO.GetComponentsFromChildren<Button>("UpPowerBt", transform);
        _goldsShopBt = ALNOZO.GetComponentsFromChildren<Button>("GoldsShopBt", transform);
        _skinShopBt = ALNOZO.GetComponentsFromChildren<Button>("SkinShopBt", transform);
        _closeGoldShopBt = ALNOZO.GetComponentsFromChildren<Button>("CloseGoldShopBt", transform);
        bt6 = ALNOZO.GetComponentsFromChildren<Button>("6bt", transform);
        bt10 = ALNOZO.GetComponentsFromChildren<Button>("10bt", transform);
        bt20 = ALNOZO.GetComponentsFromChildren<Button>("20bt", transform);
        skinBlackBt = ALNOZO.GetComponentsFromChildren<Button>("useBlack", transform);
        skinRedBt = ALNOZO.GetComponentsFromChildren<Button>("useRed", transform);
        skinYellowBt = ALNOZO.GetComponentsFromChildren<Button>("useYellow", transform);
        _upgradeBg = ALNOZO.GetComponentsFromChildren<Image>("UpgradeBg", transform);
        _skinShopBg = ALNOZO.GetComponentsFromChildren<Image>("SkinShopBg", transform);
        GoldShopBg = ALNOZO.GetComponentsFromChildren<Image>("GoldShopBg", transform);
        _levelsContent = ALNOZO.GetComponentsFromChildren<Transform>("LevelsContent", transform);
        _otherBgs = ALNOZO.GetComponentsFromChildren<Transform>("OtherBgs", transform);
        _locked = ALNOZO.LoadResource<GameObject>("Locked");
        _unLocked = ALNOZO.LoadResource<GameObject>("Unlocked");
        _maxLv = ALNOZO.LoadResource<Sprite>("max");
        buySkin = ALNOZO.LoadResource<Sprite>("buy");
        useSkin = ALNOZO.LoadResource<Sprite>("use");
        usingSkin = ALNOZO.LoadResource<Sprite>("using");
        skino = ALNOZO.LoadResource<Sprite>("skino");
        skinx = ALNOZO.LoadResource<Sprite>("skinx");
        shopo = ALNOZO.LoadResource<Sprite>("shopo");
        shopx = ALNOZO.LoadResource<Sprite>("shopx");
        upo = ALNOZO.LoadResource<Sprite>("upo");
        upx = ALNOZO.LoadResource<Sprite>("upx");
        _upHpCostTxt = ALNOZO.GetComponentsFromChildren<Text>("UpHpCostTxt", transform);
        UpSpeedCostTxt = ALNOZO.GetComponentsFromChildren<Text>("UpSpeedCostTxt", transform);
        UpPowerCostTxt = ALNOZO.GetComponentsFromChildren<Text>("UpPowerCostTxt", transform);
        yellowText = ALNOZO.GetComponentsFromChildren<Text>("yellowText", transform);
        blackText = ALNOZO.GetComponentsFromChildren<Text>("blackText", transform);
    }

}
