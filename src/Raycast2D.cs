/*
 * Highlights the shop option under a fixed pointer. Every frame SelectItem casts a 2D ray straight
 * down from detectRayPosition, and the name of the first collider hit decides which of the six,
 * ten and twenty icons is enlarged. The same name decides whether the BuyGoldBt button is shown.
 * The button is found by name in Start, so SelectItem relies on Start having run.
 */
using UnityEngine;
using UnityEngine.UI;
public class Raycast2D : MonoBehaviour
{
    public Transform sixSprite;
    public Transform tenSprite;
    public Transform twentySprite;

    //实现三个图片放大
    public Vector3 bigScale = new Vector3(1.2f, 1.2f, 1.2f);
    /// <summary>
    /// Icons that are not selected return to this scale, while the button is shown at one and
    /// hidden at zero.
    /// </summary>
    public Vector3 normalScale = Vector3.one;

    public Transform detectRayPosition;
    private Button buyBt;

    public Image heibaoImage;
    public Image baibaoImage;



    void Start()
    {
        buyBt = GameObject.Find("BuyGoldBt").GetComponent<Button>();
    }

    void Update()
    {
        SelectItem();
    }

    /// <summary>
    /// 让3个图标放大就OK（物体对应的图标有放大，其余没变）,return 当前选中的物体
    /// </summary>
    /// <returns></returns>
    public string SelectItem()
    {
        // With no distance given the ray has no length limit, and only the first collider it meets
        // counts.
        RaycastHit2D hit = Physics2D.Raycast(detectRayPosition.position, Vector3.down);
        if (hit.collider != null)
        {
            if (hit.transform.name == "six")
            {
                // For example, a hit named "ten" sets the ten icon to bigScale and the other two
                // to normalScale, shows the button and returns "ten".
                sixSprite.localScale = bigScale;
                tenSprite.localScale = normalScale;
                twentySprite.localScale = normalScale;
                buyBt.transform.localScale = Vector3.one;
                return "six";
            }
            else if (hit.transform.name == "ten")
            {
                sixSprite.localScale = normalScale;
                tenSprite.localScale = bigScale;
                twentySprite.localScale = normalScale;
                buyBt.transform.localScale = Vector3.one;
                return "ten";
            }
            else if (hit.transform.name == "twenty")
            {
                sixSprite.localScale = normalScale;
                tenSprite.localScale = normalScale;
                twentySprite.localScale = bigScale;
                buyBt.transform.localScale = Vector3.one;
                return "twenty";
            }
            else if (hit.transform.name == "none")
            {
                // A hit named "none" resets all three icons to normal and hides the button.
                sixSprite.localScale = normalScale;
                tenSprite.localScale = normalScale;
                twentySprite.localScale = normalScale;
                buyBt.transform.localScale = Vector3.zero;
                return "none";
            }
            else
            {
                // Any other name hides the button but leaves the icon scales as the last
                // recognised hit set them.
                buyBt.transform.localScale = Vector3.zero;
                return "";
            }
        }
        else
        {
            // A miss acts like an unknown name and returns the empty string.
            buyBt.transform.localScale = Vector3.zero;
            return "";
        }
    }

    public void CloseShop()
    {
        // Destroys the whole object this script is on, which also ends the per-frame selection.
        Destroy(gameObject);
    }
}
