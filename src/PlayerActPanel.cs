/*
 * Runs the in-game player HUD: health bars, the pause overlay, the sound toggle and the death
 * sequence. Awake loads the prefabs and sprites and works out the maximum health. Start finds the
 * child controls by name, then spawns one bar per health point, then wires the buttons; the bars
 * can only be spawned after that lookup, because spawning needs the bar root. OnPlayerBeHit
 * removes bars with a delay. Update checks the remaining bar count every frame and starts the
 * one-time death flow once it reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using PlayerLogic;
using LitJson;
using UnityEngine.SceneManagement;

/// <summary>
/// 控制玩家行为面板类
/// </summary>
public class PlayerActPanel : MonoBehaviour
{
    /// <summary>
    /// 单例自己
    /// </summary>
    public static PlayerActPanel Instance;

    /// <summary>
    /// 挑战按钮的响应函数
    /// </summary>
    public UnityAction pickButtonCallBack;

    /// <summary>
    /// Filled in Start by name lookup; any value set in the Inspector is overwritten.
    /// </summary>
    [HideInInspector]
    /// <summary>
    /// 挑战按钮（用来得点击事件的）
    /// </summary>
    public Button pickBt;

    /// <summary>
    /// 暂停按钮
    /// </summary>
    private Button _pauseBt;
    /// <summary>
    /// 声音控制按钮
    /// </summary>
    private Button _soundBt;
    /// <summary>
    /// 继续按钮（暂停面板中的按钮）
    /// </summary>
    private Button _resumeBt;
    /// <summary>
    /// 返回菜单按钮（暂停面板中的按钮）
    /// </summary>
    private Button _backMenuBt;
    /// <summary>
    /// 玩家血量的根（子物体都是血量条）
    /// </summary>
    private Image _playerHpRoot;
    /// <summary>
    /// 暂停界面的背景
    /// </summary>
    private Image _pauseBg;

    /// <summary>
    /// 血量条的预设
    /// </summary>
    private GameObject _hpPrefab;
    /// <summary>
    /// 已被击中、等待销毁的血条
    /// </summary>
    private readonly List<RectTransform> _lostHpBars = new List<RectTransform>();
    /// <summary>
    /// 游戏结束的结算界面
    /// </summary>
    private GameObject _dieInfo;
    /// <summary>
    /// 成功进入下一关的结算面板
    /// </summary>
    private GameObject _successStateCanvas;

    /// <summary>
    /// Recomputed every frame in Update from the bar count, so a value written from outside lasts
    /// at most one frame.
    /// </summary>
    [HideInInspector]
    /// <summary>
    /// 玩家是否死亡
    /// </summary>
    public bool isDie = false;
    /// <summary>
    /// 控制声音打开的图片
    /// </summary>
    private Sprite _soundOnSprite;
    /// <summary>
    /// 控制声音关闭的图片
    /// </summary>
    private Sprite _soundOffSprite;
    /// <summary>
    /// 判断玩家死亡后可不可以显示游戏结束的界面（用来保证代码生成一次）
    /// </summary>
    private bool _canInsDieInfo = true;
    /// <summary>
    /// 判断声音是否打开
    /// </summary>
    private bool _isSoundOn = true;
    /// <summary>
    /// 最大血量
    /// </summary>
    private int _maxHpAmount;
    [HideInInspector]
    /// <summary>
    /// 玩家的分数显示文本
    /// </summary>
    public Text scoreRestTxt;

    private void Awake()
    {
        // Each Awake overwrites the static reference, so the most recently woken panel wins.
        Instance = this;
        // 预设需要动态加载
        _dieInfo = ALNOZO.LoadResource<GameObject>("Notice/DieStateCanvas");
        _soundOnSprite = ALNOZO.LoadResource<Sprite>("son");
        _soundOffSprite = ALNOZO.LoadResource<Sprite>("soff");
        _hpPrefab = ALNOZO.LoadResource<GameObject>("PlayerUI/hp");
        // Looked up in Awake rather than Start, so other scripts can read it from their own Start.
        scoreRestTxt = ALNOZO.GetComponentsFromChildren<Text>("targetTxt", transform);
        // A missing key reads as 0, so health is stored rank plus 2: rank 0 gives 2 bars, rank 3
        // gives 5.
        _maxHpAmount = PlayerPrefs.GetInt("PlayerHpRank") + 2;
    }

    private void Start()
    {
        GetNeedUiComponents();
        InitPlayer();
        // The volume outlives the scene, so the sound icon starts from it.
        _isSoundOn = AudioListener.volume > 0;
        // The lambda reads the delegate at click time, so it can be assigned or replaced after
        // Start. While it is null, a click does nothing.
        pickBt.onClick.AddListener(() =>
        {
            // 这个写法和委托效果一样
            pickButtonCallBack?.Invoke();
        });
        _pauseBt.onClick.AddListener(PauseGame);
        _soundBt.onClick.AddListener(SoundControl);
        _resumeBt.onClick.AddListener(ResumeGame);
        _backMenuBt.onClick.AddListener(BackMenu);
    }

    /// <summary>
    /// 暂停游戏
    /// </summary>
    private void PauseGame()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("ShowPause");
            }
        }
        // Scaled time stops, so the slide-in below must use SetUpdate(true) to animate while
        // paused.
        Time.timeScale = 0;
        // The background is snapped off-screen before the slide, so the animation always starts
        // from the left edge, even if a previous resume tween was unfinished.
        _pauseBg.rectTransform.anchoredPosition = new Vector2(-2500, 0);
        _pauseBg.rectTransform.DOAnchorPosX(0, 1).SetUpdate(true).SetEase(Ease.OutBack);
    }

    /// <summary>
    /// 初始化血量
    /// </summary>
    private void InitPlayer()
    {
        // 按最大血量生成小血条
        for (int i = 0; i < _maxHpAmount; i++)
        {
            // The bar keeps its world position, so its scale must be reset on the next line.
            GameObject go = Instantiate(_hpPrefab, _playerHpRoot.rectTransform, true);
            go.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 返回菜单函数
    /// </summary>
    private void BackMenu()
    {
        // The time scale persists across scene loads, so without this the menu would open frozen
        // if left from the pause screen.
        Time.timeScale = 1;
        SceneManager.LoadScene("Menu");
    }

    /// <summary>
    /// 继续游戏函数
    /// </summary>
    private void ResumeGame()
    {
        Time.timeScale = 1;
        // 暂停的背景移出屏幕
        _pauseBg.rectTransform.DOAnchorPos(new Vector2(-2500, 0), 1).SetUpdate(true).SetEase(Ease.Linear);
    }

    /// <summary>
    /// 控制声音
    /// </summary>
    private void SoundControl()
    {
        // Toggles the global listener volume between 0 and 1. The icon is not set here; Update
        // redraws it from the flag.
        if (_isSoundOn)
        {
            AudioListener.volume = 0;
            _isSoundOn = false;
        }
        else
        {
            AudioListener.volume = 1;
            _isSoundOn = true;
        }
    }

    private void Update()
    {
        // The sprite is reassigned every frame from the flag, so the icon always matches the
        // current sound state.
        if (_isSoundOn)
        {
            if (_soundOnSprite != null)
            {
                _soundBt.GetComponent<Image>().sprite = _soundOnSprite;
            }
        }
        else
        {
            if (_soundOffSprite != null)
            {
                _soundBt.GetComponent<Image>().sprite = _soundOffSprite;
            }
        }
        // 血量的子物体为0时玩家死亡
        isDie = _playerHpRoot.rectTransform.childCount <= 0 ? true : false;
        // A bar leaves the root only after its 1.1 s delayed Destroy, so death is detected about
        // 1.1 s after the final hit.
        if (isDie)
        {
            DieState();
        }
    }
    /// <summary>
    /// 玩家血量空了的执行
    /// </summary>
    private void DieState()
    {
        // Update calls this every frame while dead; the flag lets the sequence run only once.
        if (!_canInsDieInfo)
        {
            return;
        }
        if (MiliPay.Instance != null)
        {
            MiliPay.Instance.u3dToJava_msg("100");
        }
        StartCoroutine(WaitDieAnm());
        _canInsDieInfo = false;
    }

    /// <summary>
    /// 等待死亡动画播放
    /// </summary>
    /// <returns></returns>
    private IEnumerator WaitDieAnm()
    {
        print("diediedie");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("ShowLose");
            }
        }
        PlayerAnmCtl.Instance.DieAnm();
        // This is scaled time, so a pause during the wait delays the result screen.
        yield return new WaitForSeconds(1f);
        Instantiate(_dieInfo);
    }

    /// <summary>
    /// 筛选出需要的组件
    /// </summary>
    private void GetNeedUiComponents()
    {
        // Without includeInactive, inactive objects are skipped, so the controls must be active at
        // Start. That is why the pause background is parked off-screen instead of disabled.
        Transform[] trs = GetComponentsInChildren<Transform>();
        // Iteration runs in reverse, so if two objects share a name, the one earlier in hierarchy
        // order is assigned last and kept.
        for (int i = trs.Length - 1; i >= 0; --i)
        {
            if (trs[i].name.Equals("PickBt"))
            {
                pickBt = trs[i].GetComponent<Button>();
            }
            if (trs[i].name.Equals("PauseBt"))
            {
                _pauseBt = trs[i].GetComponent<Button>();
            }
            if (trs[i].name.Equals("SoundBt"))
            {
                _soundBt = trs[i].GetComponent<Button>();
            }
            if (trs[i].name.Equals("Resume"))
            {
                _resumeBt = trs[i].GetComponent<Button>();
            }
            if (trs[i].name.Equals("BackMenu"))
            {
                _backMenuBt = trs[i].GetComponent<Button>();
            }
            if (trs[i].name.Equals("PlayerHpRoot"))
            {
                _playerHpRoot = trs[i].GetComponent<Image>();
            }
            if (trs[i].name.Equals("PauseBg"))
            {
                _pauseBg = trs[i].GetComponent<Image>();
            }
        }
        // 初始化设置
        _pauseBg.rectTransform.anchoredPosition = new Vector2(-2500, 0);
    }

    /// <summary>
    /// 被击中后的血条处理
    /// </summary>
    public void OnPlayerBeHit()
    {
        // A hit bar stays a child until its delayed Destroy, so those already hit are skipped.
        _lostHpBars.RemoveAll(bar => bar == null);
        // Destroyed bars compare equal to null, so the purge above drops them once they have also
        // left the child list. Usable bars are children minus pending ones: 3 children with 1
        // pending leaves 2, while 1 child with 1 pending returns.
        if (_playerHpRoot.rectTransform.childCount - _lostHpBars.Count <= 0)
        {
            return;
        }
        // Hits take bars from the end, so pending bars are the last children. With 3 bars, the
        // first hit picks index 2 and a second hit within 1.1 s picks index 1.
        int index = _playerHpRoot.rectTransform.childCount - 1 - _lostHpBars.Count;
        RectTransform hpRectTs = _playerHpRoot.rectTransform.GetChild(index).GetComponent<RectTransform>();
        if (hpRectTs == null)
        {
            return;
        }
        // 使子物体抖动
        hpRectTs.DOShakeAnchorPos(1, new Vector2(50, 0));
        // The bar is recorded before its delayed Destroy, so a hit arriving during the shake skips
        // it instead of shaking the same bar again.
        _lostHpBars.Add(hpRectTs);
        // 这样显示效果就会好点
        Destroy(hpRectTs.gameObject, 1.1f);
    }
}
