using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIBase : MonoBehaviour
{

    /// <summary>
    /// Children whose names end in "!" get a UIBehaviour. It registers them with UIManager under
    /// this panel's name.
    /// </summary>
    private void Awake()
    {
        //认定以！结尾的对象
        Transform[] transforms = transform.GetComponentsInChildren<Transform>(true);

        foreach (var tranfrom in transforms)
        {
            if (tranfrom.name.EndsWith("!"))
            {
                // Adding the component to an active object runs its OnEnable at once, so it
                // registers immediately; an inactive one registers when it is first shown.
                tranfrom.gameObject.AddComponent<UIBehaviour>();
            }
        }
    }

    private void OnDestroy()
    {
        // The registry is keyed by object names, so panels that share a name share one entry.
        UIManager.Instance.RemovePanel(this.transform.name);
    }

    /// <summary>
    /// 获取组件并返回
    /// </summary>
    /// <param name="widgetName"></param>
    /// <returns></returns>
    public GameObject GetWidget(string widgetName)
    {
        // Lookup needs both the panel name and the widget's object name.
        return UIManager.Instance.GetWidget(transform.name, widgetName);

    }
    /// <summary>
    /// 获取控件对应的UIBehaviour组件中的方法
    /// </summary>
    /// <param name="widgetName"></param>
    /// <returns></returns>
    public UIBehaviour GetUIBehaviour(string widgetName) {
        GameObject go = GetWidget(widgetName);
        // This returns null when the widget is not registered. The helpers below then do nothing.
        if (go != null) {
           return go.GetComponent<UIBehaviour>();
        }
        return null;
    }

    /// <summary>
    /// 根据要操作的对象、增加监听者
    /// </summary>
    /// <param name="widgetName"></param>
    /// <param name="action"></param>
    public void AddButtonListener(string widgetName,UnityAction action) {
        UIBehaviour uiBehaviour = GetUIBehaviour(widgetName);

        if (uiBehaviour != null) {
            uiBehaviour.AddButtonListener(action);
        }
    }

    /// <summary>
    /// 改变文字内容
    /// </summary>
    /// <param name="widgetName"></param>
    /// <param name="content"></param>
    public void ChangeTextContent(string widgetName,string content) {
        UIBehaviour uiBehaviour = GetUIBehaviour(widgetName);

        if (uiBehaviour != null) {
            uiBehaviour.ChangeTextContent(content);
        }
    }

    public void ChangeImageSprite(string widgetName,Sprite sprite) {
        UIBehaviour uiBehaviour = GetUIBehaviour(widgetName);

        if (uiBehaviour != null) {
            uiBehaviour.ChangeImageSprite(sprite);
        }
    }

}
