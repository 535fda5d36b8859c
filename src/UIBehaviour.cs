/*
 * Makes a widget findable by name. Whenever it is enabled it registers its GameObject with
 * UIManager under the nearest UIBase's name and its own name. Its helpers add listeners to, or
 * change the content of, a Button, Slider, Text or Image on the same object, and do nothing if
 * that component is absent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIBehaviour : MonoBehaviour
{

    //确保场景中切换，始终保存对应的组件
    private void OnEnable()
    {
        //只要对象一启用，把对象存放在管理类里面
        UIBase uiBase = transform.GetComponentInParent<UIBase>();
        // GetComponentInParent starts at this object and walks up, so a widget with no UIBase
        // above it throws here. Each re-enable repeats the registration.
        UIManager.Instance.AddGameObject(uiBase.name, transform.name, this.gameObject);
    }

    //按键监听器，点击之后执行相应的按键
    public void AddButtonListener(UnityAction action)
    {
        Button btn = transform.GetComponent<Button>();
        if (btn != null)
        {
            // Listeners accumulate, so adding the same action twice runs it twice per click.
            btn.onClick.AddListener(action);
        }

    }

    /// <summary>
    /// 进度条更改调用
    /// </summary>
    /// <param name="action"></param>
    public void AddSliserListener(UnityAction<float> action) {
        Slider slider = transform.GetComponent<Slider>();
        if (slider != null) {
            slider.onValueChanged.AddListener(action);
        }
    }

    public void ChangeTextContent(string content) {
        Text text = transform.GetComponent<Text>();
        if (text != null) {
            text.text = content;
        }
    }


    public void ChangeImageSprite(Sprite sprite) {
        Image image = transform.GetComponent<Image>();
        if (image != null) {
            image.sprite = sprite;
        }
    }

  


}
