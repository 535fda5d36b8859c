/*
 * Drives the player ant's food collection. Awake publishes the single Instance, and Start caches
 * the three carry slots, the arrow and the home point, reads the target food count and picks the
 * body material. Touching a Home-tagged trigger banks carried food into nowScore. LateUpdate shows
 * the home-pointing arrow only while something is carried, and Update fires the success sequence
 * once the score reaches the target.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class PlayerGameLogic : MonoBehaviour
{
    public static PlayerGameLogic Instance;

    //有三个左右的CollectPos方便收集食物
    [HideInInspector]
    public Transform collectPosOne;

    [HideInInspector]
    public Transform collectPosTwo;

    [HideInInspector]
    public Transform collectPosThree;

    //蚂蚁箭头指示方向
    private Transform _arrowDir;

    //当蚂蚁携带食物时 箭头指向目标家
    private Transform _targetCollectPos;

    //本次关卡要收集的食物数量
    [HideInInspector]
    public int nowScore;
    [HideInInspector]
    public int targetScore;

    /// <summary>
    /// This guard makes the reward and the success coroutine run once, even though Update keeps
    /// calling SuccessState every frame after the target is met.
    /// </summary>
    private bool _canInsSuccessInfo = true;


    //成功状态面板
    private GameObject _successStateCanvas;

    private void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    private void Start()
    {
        SoundManager.Instance.PlayBgm("bgm",0.6f);
        GetNeedComponents();

        // Without a HomePos object the field stays null, and SetArrowDir then does nothing.
        if (GameObject.Find("HomePos") != null) _targetCollectPos = GameObject.Find("HomePos").transform;
        // GetInt returns 0 for a missing key; nowScore >= targetScore then holds on the first
        // Update, so success triggers at once.
        targetScore = PlayerPrefs.GetInt("TargetFoodAmount");
        PlayerActPanel.Instance.scoreRestTxt.text = "剩余目标 :  " + (targetScore-nowScore);

        _successStateCanvas = ALNOZO.LoadResource<GameObject>("Notice/SuccessStateCanvas");

        if (PlayerPrefs.GetString("").Equals("red"))
        {
            ALNOZO.GetComponentsFromChildren<SkinnedMeshRenderer>("Mesh", transform).material =
                ALNOZO.LoadResource<Material>("antRed");
        }
        else if (PlayerPrefs.GetString("").Equals("yellow"))
        {
            ALNOZO.GetComponentsFromChildren<SkinnedMeshRenderer>("Mesh", transform).material =
                ALNOZO.LoadResource<Material>("antYellow");
        }
        else if (PlayerPrefs.GetString("").Equals("black"))
        {
            ALNOZO.GetComponentsFromChildren<SkinnedMeshRenderer>("Mesh", transform).material =
                ALNOZO.LoadResource<Material>("antBlack");
        }
        else
        {
            // Any stored value other than the three listed colors falls back to the red material.
            ALNOZO.GetComponentsFromChildren<SkinnedMeshRenderer>("Mesh", transform).material =
                ALNOZO.LoadResource<Material>("antRed");
        }
    }

    // Update is called once per frame
    private void Update()
    {
        ALNOZO.TextCrossFadeEffect(PlayerActPanel.Instance.scoreRestTxt,1.5f);
        if (nowScore >= targetScore)
        {
            SuccessState();
        }
    }


    private void LateUpdate()
    {
        _arrowDir.gameObject.SetActive(IsPlayerCarryAnything());

        SetArrowDir();
    }


    private void GetNeedComponents()
    {
        Transform[] allChildren = GetComponentsInChildren<Transform>();

        // The walk covers this transform too and runs backwards, so if names repeat, the earliest
        // match in hierarchy order is the one kept.
        for (int i = allChildren.Length - 1; i >= 0; i--)
        {
            if (allChildren[i].name.Equals("CollectPos1")) collectPosOne = allChildren[i];

            if (allChildren[i].name.Equals("CollectPos2")) collectPosTwo = allChildren[i];

            if (allChildren[i].name.Equals("CollectPos3")) collectPosThree = allChildren[i];

            if (allChildren[i].name.Equals("Dir")) _arrowDir = allChildren[i];
        }
    }

    //检测PlayerCarry当前有无食物
    private bool IsPlayerCarryAnything()
    {
        return collectPosOne.childCount > 0 || collectPosTwo.childCount > 0 || collectPosThree.childCount > 0;
    }

    //设置箭头方向
    private void SetArrowDir()
    {
        if (_targetCollectPos == null) return;

        Vector3 toDir = _targetCollectPos.position - _arrowDir.position;
        // Zeroing y keeps the arrow level, so it turns only around the vertical axis.
        toDir.y = 0;
        // A Slerp factor of 1 returns the target rotation, so the arrow snaps to face home every
        // frame.
        _arrowDir.rotation = Quaternion.Slerp(_arrowDir.rotation, Quaternion.LookRotation(toDir), 1);
    }


    private void OnTriggerEnter(Collider other)
    {
        // Each slot banks at most one item per entry by removing its first child. Slots holding 2,
        // 1 and 0 items give +2 and leave one item in the first slot.
        if (!other.transform.CompareTag("Home")) return;


        //每次碰撞到Home的时候判断一下这三个PosCollect有无食物

        if (collectPosOne.childCount > 0)
        {
            nowScore += 1;
            PopManager.Instance.PopMsg("食物+1", 40, Ease.OutBounce, Color.green, Color.white);
            Destroy(collectPosOne.GetChild(0).gameObject);
        }

        if (collectPosTwo.childCount > 0)
        {
            nowScore += 1;
            PopManager.Instance.PopMsg("食物+1", 40, Ease.OutBounce, Color.green, Color.white);
            Destroy(collectPosTwo.GetChild(0).gameObject);
        }

        if (collectPosThree.childCount > 0)
        {
            nowScore += 1;
            PopManager.Instance.PopMsg("食物+1", 40, Ease.OutBounce, Color.green, Color.white);
            Destroy(collectPosThree.GetChild(0).gameObject);
        }

        PlayerActPanel.Instance.scoreRestTxt.text = "剩余目标:" + (targetScore - nowScore);
    }




    IEnumerator WaitOneSec()
    {
        // The one-second delay runs before the Android activity's ShowWin method is called and the
        // success canvas is created.
        yield return new WaitForSeconds(1);

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("ShowWin");
            }
        }
        
        Instantiate(_successStateCanvas);
    }

    private void SuccessState()
    {
        if (!_canInsSuccessInfo) return;

        ALNOZO.ModifyInt("Golds",500);
        
        StartCoroutine(WaitOneSec());

        _canInsSuccessInfo = false;
    }

}
