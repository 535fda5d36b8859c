/*
 * Shows floating text messages on a canvas that is created on first use and kept across scenes.
 * PopMsg builds an outlined Text under that canvas, hands it to MsgTweenAnm to move, and destroys
 * it once that movement's time has passed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 弹出提示文字，放在最上层的画布上，第一次使用时创建，切换场景时保留
/// </summary>
public class PopManager : MonoBehaviour
{
    private static PopManager _instance;

    public static PopManager Instance
    {
        get
        {
            if (_instance == null)
            {
                var go = new GameObject("PopManager", typeof(RectTransform));
                // Sorting order 200 draws these messages over canvases with a lower order.
                go.AddComponent<Canvas>().sortingOrder = 200;
                _instance = go.AddComponent<PopManager>();
                DontDestroyOnLoad(go);
            }
            return _instance;
        }
    }

    public string num;

    /// <summary>
    /// MsgTweenAnm.TextMove 的动画时长：上升1秒，停0.05秒，回落1.5秒
    /// </summary>
    private const float MsgShowTime = 2.55f;

    public void PopMsg(string msg, int fontSize, Ease ease, Color color, Color outlineColor)
    {
        Debug.Log(msg);
        var go = new GameObject("Msg", typeof(RectTransform));
        go.transform.SetParent(transform, false);
        var text = go.AddComponent<Text>();
        text.text = msg;
        text.fontSize = fontSize;
        text.color = color;
        go.AddComponent<Outline>().effectColor = outlineColor;
        go.AddComponent<MsgTweenAnm>().TextMove(text, ease);
        // 动画结束后移除
        Destroy(go, MsgShowTime);
    }
}
