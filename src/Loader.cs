/*
 * Drives a fill-type Image progress bar for an asynchronous scene load. Start resets and shows or
 * hides the bar and starts a coroutine that begins loading TargetSceneName with activation held
 * back. Update eases the bar toward the load progress and lets the scene activate once the bar is
 * full. Both coroutines start the load the same way; needShowKtxx only picks which one runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


//进度条加载脚本，挂载Image组件上

public class Loader : MonoBehaviour
{
    [Header("进度条，脚本需要放在此组件上")]
    private Image progressBar;
    private Text progressText;
    /// <summary>
    /// The value the bar eases toward: the raw progress until loading reaches 0.9, then 1.
    /// </summary>
    private float targetProgressValue;
    //保存AsyncOperation对象，后续需要通过他来判断异步加载是否完成
    //也需要用它来控制异步加载多久后才开始加载下一个场景
    //当异步加载场景加载完成后，用allowSceneActivation参数来控制是否加载场景
    private AsyncOperation async;

    [Header("需要加载的场景名字")]
    public string TargetSceneName = "";

    [Header("是否要显示加载进度条")]
    public bool needProgressBar = true;

    [Header("是否要执行开题信息")]
    public bool needShowKtxx = true;

    //开题结束后到进入下一个场景之间的延迟
    [Header("开题显示时长")]
    public float time=2f;

    /// <summary>
    /// Lerp factor per second. At 60 fps it covers about 1.1/60, roughly 1.8%, of the remaining gap
    /// each frame.
    /// </summary>
    private static readonly float loadSpeed=1.1f;



    // Start is called before the first frame update
    void Start()
    {
        progressBar = GetComponent<Image>();
        progressText = GetComponentInChildren<Text>();
        progressBar.fillAmount = 0f;

        // Hiding by zero scale on the parent keeps this object running, so loading and activation
        // still happen while the bar is invisible.
        progressBar.transform.parent.localScale = needProgressBar ? Vector3.one : Vector3.zero;

        //开始异步加载场景    异步加载不会阻塞主线程
        if (needShowKtxx)
        {
            StartCoroutine(AsyncLoadWithKtxx());
        }
        else
        {
            StartCoroutine(AsyncLoadWithoutKtxx());
        }
          
        

    }

    // Update is called once per frame
    void Update()
    {
        if (async != null)
        {
            targetProgressValue = async.progress;
            // The label reads the bar rather than the raw progress, and it is written before the
            // bar moves, so it trails by one frame.
            progressText.text = ((int)(progressBar.fillAmount * 100)).ToString() + "%";

            // Unity's load progress stops at 0.9 while allowSceneActivation is false, so 0.9 is
            // treated as done; otherwise the bar would never fill.
            if (async.progress >= 0.9f)      //异步加载是前90%
            {
                targetProgressValue = 1f;
            }

            if(progressBar.fillAmount != targetProgressValue)
            {
                progressBar.fillAmount = Mathf.Lerp(progressBar.fillAmount, targetProgressValue, loadSpeed * Time.deltaTime);

                // Lerp alone only approaches the target, so the bar snaps to it once within 0.001,
                // which lets fillAmount reach exactly 1.
                if (Mathf.Abs(progressBar.fillAmount - targetProgressValue) <= 0.001f)
                {
                    progressBar.fillAmount = targetProgressValue;
                }
            }

            // Activation waits for the bar to fill visibly, not only for the data to finish
            // loading.
            if (progressBar.fillAmount >= 1f)
            {
                //当条件为true时，异步对象是否加载后面的场景
                //false的话就不会进入下一个场景
                async.allowSceneActivation = true;
            }
        }
    }

    IEnumerator AsyncLoadWithKtxx()
    {
        // With an empty or null name no load starts, async stays null and Update leaves the bar at
        // 0.
        if (TargetSceneName != "" && TargetSceneName != null)
        {
            async = SceneManager.LoadSceneAsync(TargetSceneName);
            async.allowSceneActivation = false;
        }
        yield break;
    }

    IEnumerator AsyncLoadWithoutKtxx()
    {
        if (TargetSceneName != "" && TargetSceneName != null)
        {
            async = SceneManager.LoadSceneAsync(TargetSceneName);
            async.allowSceneActivation = false;
        }
       yield return null;
    }
}
