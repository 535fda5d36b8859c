/*
 * Pins a UI element over this object. Each frame, while itemCam is set, it projects this
 * transform's world position to screen pixels and adds xOffset and yOffset. It deactivates the
 * element when the projected point falls outside the screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class PosTransition : MonoBehaviour
{
    public float xOffset;     //三维world坐标转换为对应的二维屏幕坐标好像是有误差的，可以通过微调偏移量来进行修改
    public float yOffset;
    public RectTransform recTransform;
    public Camera itemCam;        //加载UI时的照相机

    private void Update()
    {
        Vector2 imageRect;
        if (itemCam != null)
        {
            imageRect = itemCam.WorldToScreenPoint(transform.position);
            // The position is written before the bounds test, so a hidden element is already at
            // its new spot when it reappears.
            recTransform.position = imageRect + new Vector2(xOffset, yOffset);

            // The test checks the projected point without the offset added.
            if (imageRect.x>Screen.width || imageRect.x<0 || imageRect.y>Screen.height || imageRect.y<0)  //位置超出后不显示血条UI
            {
                recTransform.gameObject.SetActive(false);
                return;
            }
            else
            {
                recTransform.gameObject.SetActive(true);
            }

        }
  
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.name == "sounder")
        {
           

        }
    }
}
