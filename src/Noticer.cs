/*
 * Sets up a notice panel from inspector flags. Awake makes ensureBt destroy the panel. Start may
 * schedule self-destruction, shows or hides the images, raises the canvas to sorting order 100,
 * and either shows the sentence with a brief enlarged pop or hides the text. Update scrolls the
 * text upward when needTextMove is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//左上角的公告栏
public class Noticer : MonoBehaviour
{
    private Text sentence_text;
    public string sentence = "";
    [Header("是否需要显示图片")]
    public bool needShowImage=true;
    [Header("是否需要显示文字")]
    public bool needShowText=false;
    public Image mask;
    public Image bg;
    public float moveSpeed = 222f;
    [Header("是否需要文字移动")]
    public bool needTextMove = false;
    [Header("是否需要自关闭")]
    public bool needSelfClose;
    public float destroySelfTime=2f;
    [Header("是否需要显示关闭按钮")]
    public bool needCloseButton = false;
    public Button ensureBt;

    public float textBigTime = 0.1f;

    void Awake()
    {
        // Registered in Awake so the button works from the first frame. Whether its image shows
        // follows needShowImage.
        ensureBt.onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });
    }
    void Start()
    {
     
        if (needSelfClose)
        {
            // The timer starts when Start runs; the button can still destroy the panel earlier.
            Destroy(gameObject, destroySelfTime);
        }

        if (needShowImage)
        {
            mask.enabled = true;
            bg.enabled = true;
            ensureBt.image.enabled = true;
        }
        else
        {
            mask.enabled = false;
            bg.enabled = false;
            ensureBt.image.enabled = false;
        }

        // This needs a Canvas on the same object. Order 100 draws above canvases with lower orders
        // in the same sorting layer.
        GetComponent<Canvas>().sortingOrder = 100;

        sentence_text = GetComponentInChildren<Text>();
        if (needShowText)
        {
            sentence_text.transform.localScale = Vector3.one;
            sentence_text.text = sentence;
            //做一个字体变大的效果
            sentence_text.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            // The text stays at 1.4 scale for textBigTime seconds, 0.1 by default, before
            // WaitTextTime restores it to 1.
            StartCoroutine(WaitTextTime(textBigTime));
        }
        else
        {
            // Zero scale hides the text, while Update may still move it.
            sentence_text.transform.localScale = Vector3.zero;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (needTextMove)
        {
            // moveSpeed is in units per second, so the default 222 is the same upward speed at any
            // frame rate.
            sentence_text.rectTransform.Translate(Vector3.up * moveSpeed * Time.deltaTime);
        }
    }

    IEnumerator WaitTextTime(float time)
    {
        yield return new WaitForSeconds(time);
        sentence_text.transform.localScale = Vector3.one;
    }
}
