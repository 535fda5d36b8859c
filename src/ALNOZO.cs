/*
 * Static helpers with no fields of their own, each a thin wrapper over Unity calls, which the
 * game's scripts share for resources, saved integers, child lookup, distances and simple visual
 * effects.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 通用工具：加载资源、查找子物体组件、修改存档、位置比较和显示效果
/// </summary>
public static class ALNOZO
{
    public static T LoadResource<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }

    /// <summary>
    /// 在root及其激活的子物体中找到名字为name的物体，返回它身上的T组件
    /// </summary>
    public static T GetComponentsFromChildren<T>(string name, Transform root)
    {
        // GetComponentsInChildren includes root itself and by default skips inactive children. The
        // first match in that order wins, and no match gives default, which is null for class
        // types.
        foreach (var child in root.GetComponentsInChildren<Transform>())
        {
            if (child.name == name && child.GetComponent<T>() is T component)
            {
                return component;
            }
        }
        return default;
    }

    /// <summary>
    /// 给PlayerPrefs中的整数加上delta
    /// </summary>
    public static void ModifyInt(string key, int delta)
    {
        // A missing key reads as 0, so adding 50 to an unset key stores 50.
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + delta);
    }

    public static void ResetTransform(Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }

    /// <summary>
    /// 两点距离小于distance
    /// </summary>
    public static bool CompareTwoPointLess(Vector3 a, Vector3 b, float distance)
    {
        // Both distance tests are strict: points exactly distance apart give false from each.
        return Vector3.Distance(a, b) < distance;
    }

    /// <summary>
    /// 两点距离大于distance
    /// </summary>
    public static bool CompareTwoPoint(Vector3 a, Vector3 b, float distance)
    {
        return Vector3.Distance(a, b) > distance;
    }

    /// <summary>
    /// 广告牌效果：物体始终朝向摄像机
    /// </summary>
    public static void BillboardEffect(Transform t, Camera cam)
    {
        // The rotation is copied from the camera rather than turned toward its position, so the
        // object stays parallel to the view plane.
        t.rotation = cam.transform.rotation;
    }

    /// <summary>
    /// 每帧调用，文字的透明度在seconds秒内由暗变亮再变暗
    /// </summary>
    public static void TextCrossFadeEffect(Text text, float seconds)
    {
        var c = text.color;
        // PingPong goes 0 to 1 to 0 over two units, and time is scaled by 2 / seconds, so one full
        // cycle takes seconds. With seconds = 2, alpha is 0 at time 0, 1 at time 1 and 0 again at
        // time 2.
        text.color = new Color(c.r, c.g, c.b, Mathf.PingPong(Time.time * 2 / seconds, 1));
    }
}
