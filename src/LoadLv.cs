/*
 * Drives the loading screen. It reads the level name that BtLoadLevel stored under "Level" and can
 * first show the "ktxx" image for a set time. It then starts an async scene load with activation
 * held back. Update eases the progress bar toward the load progress and lets the scene activate
 * only once the bar reaches 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class LoadLv : MonoBehaviour
{
    [Header("进度条，脚本需要放在此组件上")]
    Image progressBar;

    Text progressText;

    //目标进度：读条的原图会根据目标进度的变化，变化自己的fillAmount的值
    private float targetProgressValue = 0;

    //异步操作对象：我们需要解析异步操作对象，来获得场景中进度的这个数值
    AsyncOperation async;

    //读条的速度
    static readonly float loadSpeed = 1.1f;

    private string TargetSceneName = "";

    private Image ktxx;

    [Header("是否要显示加载进度条")]
    public bool needProgressBar = true;
    [Header("是否要执行开题信息")]
    public bool needShowKtxx;
    [Header("开题显示时长")]
    public float time = 2f;

    // Start is called before the first frame update
    void Start()
    {
        // The scene must contain an object named "ktxx" that has an Image, or Start fails here.
        ktxx = GameObject.Find("ktxx").GetComponent<Image>();
        //获取读条对象
        progressBar = GetComponent<Image>();
        progressText = GetComponentInChildren<Text>();
        //读条的初始值会设置为0
        progressBar.fillAmount = 0;
        // The bar's parent is shrunk to zero scale when no bar is wanted. Loading still runs
        // either way.
        progressBar.transform.parent.localScale = needProgressBar? Vector3.one: Vector3.zero;
        // BtLoadLevel保存的关卡名，开题信息之后加载
        TargetSceneName = PlayerPrefs.GetString("Level");
        if (needShowKtxx)
        {
            //启动协程[开题信息协程]
            StartCoroutine(AsyncLoadWithKtxx());
        }
        else
        {
            ktxx.transform.localScale = Vector3.zero;
            //启动协程
            StartCoroutine(AsyncLoadWithoutKtxx());
        }
    }


    // Update is called once per frame
    void Update()
    {
        // Nothing moves until a coroutine has created the async operation. With the ktxx path,
        // that happens only after `time` seconds.
        if (async != null)
        {
            //progress：获得异步操作对象的进度，他的取值范围是0-0.9
            targetProgressValue = async.progress;
            // The label shows the bar's value before this frame's easing. For example, a fill of
            // 0.456 shows "45%".
            progressText.text = (int)(progressBar.fillAmount * 100) + "%";
            //当进度大于0.9的时候，我们让目标进度结束，让读条原型达到1，进而关闭资源的切换
            if (async.progress >= 0.9f)
            {
                targetProgressValue = 1.0f;
            }

            //如果当前会读条的fillAmount不等于目标进度值的时候，我们就需要调整读条
            if (progressBar.fillAmount != targetProgressValue)
            {
                // Each frame the bar moves a share of loadSpeed * deltaTime toward the target. For
                // example, with fill 0, target 0.9 and deltaTime 0.02, the share is 0.022, so the
                // fill becomes 0.0198.
                progressBar.fillAmount = Mathf.Lerp(progressBar.fillAmount, targetProgressValue, loadSpeed * Time.deltaTime);
                // Lerp only gets closer and never lands exactly, so the fill snaps to the target
                // once it is within 0.001. Without this, the fill would never reach 1 and the
                // scene would never activate.
                if (Mathf.Abs(progressBar.fillAmount - targetProgressValue) <= 0.001f)
                {
                    progressBar.fillAmount = targetProgressValue;
                }
            }

            //当读条的FillAmount大于1的时候，我们让异步操作对象的allowSceneActivation设置为true，我们的切换场景可以继续执行
            if (progressBar.fillAmount >= 1.0f)
            {
                // The loaded scene switches in only from this point.
                async.allowSceneActivation = true;
            }
        }
    }

    //协程函数：在指定的时间内，开题游戏信息的显示情况
    IEnumerator FirstDo()
    {
        //等待指定时长
        yield return new WaitForSeconds(time);
        ktxx.transform.localScale = Vector3.zero;
    }

    // 协程函数：异步的加载指定的场景名称资源
    IEnumerator AsyncLoadWithKtxx()
    {
        // The load starts only after the ktxx wait and hide have finished.
        yield return FirstDo();
        // If the level name is empty, no load starts, so async stays null and the bar never moves.
        if (TargetSceneName != null && TargetSceneName != "")
        {
            //异步加载场景资源，异步操作对象为async：返回值就是AsyncOperation
            async = SceneManager.LoadSceneAsync(TargetSceneName);
            //异步操作对象可以设置是否允许我们场景资源进行切换，如果设置为false，则切换操作则不会执行
            async.allowSceneActivation = false;
        }
    }
    // 协程函数：异步的加载指定的场景名称资源
    IEnumerator AsyncLoadWithoutKtxx()
    {
        // This path reads the name again, with no empty check before loading.
        var name = PlayerPrefs.GetString("Level");
        //异步加载场景资源，异步操作对象为async：返回值就是AsyncOperation
        async = SceneManager.LoadSceneAsync(name);
        //异步操作对象可以设置是否允许我们场景资源进行切换，如果设置为false，则切换操作则不会执行
        async.allowSceneActivation = false;
        yield return null;
    }
}
