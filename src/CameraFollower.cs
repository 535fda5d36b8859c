/*
 * Orbits the camera around the Player-tagged object. pos holds yaw in x, pitch in y and the
 * current distance in z. Each LateUpdate turns pad-driven mouse input into yaw and pitch, rebuilds
 * the offset from them and shortens the distance when a ray from the focus point meets a hitLayer
 * collider.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class CameraFollower : MonoBehaviour
{

    [HideInInspector]
    public Transform target;  //目标，一般是物体角色

    public float camDistance = 1f;  //摄像机与目标物体的距离
    public int sensitivity = 150;  //镜头灵敏度
    public int smooth = 3;      //相机移动时的过滤
    public LayerMask hitLayer;     //射线检测地面
    public Vector3 pos;         //摄像机的位置
    private TouchPad _rotPad;

    // Start is called before the first frame update
    void Start()
    {
        pos.x = 1f;
        pos.y = 30;
        pos.z = camDistance;

        // This lookup runs before the target is set, so a scene without a RotPad object throws
        // here and leaves target unset.
        _rotPad = GameObject.Find("RotPad").GetComponent<TouchPad>();

        if (GameObject.FindWithTag("Player") != null)
        {
            target = GameObject.FindWithTag("Player").transform;
        }


    }

    private void LateUpdate()
    {
        //如果没有设置目标角色，则相机保持不动
        if (target == null)
            return;


        //获取角色中心坐标
        Vector3 focusPos = target.localPosition + new Vector3(0f, 0.1f, 0f);

        // Mouse axes change the angles only while the pad reports rotation; otherwise the camera
        // keeps its last angles.
        if (_rotPad.isRotateScreen)
        {
            //绕X轴转动，绕Y轴转动   
            pos.x += CrossPlatformInputManager.GetAxis("Mouse X") * sensitivity * Time.deltaTime;
            pos.y -= CrossPlatformInputManager.GetAxis("Mouse Y") * sensitivity * Time.deltaTime;
        }


        //把绕x轴旋转角度限定在-20~45
        pos.y = Mathf.Clamp(pos.y, -20f, 45f);

        //摄像机位置的计算公式：四元数 * 向量，得到旋转后的向量    此处的关键应该是绕x轴和绕y轴进行旋转
        Vector3 desiredPos = Quaternion.Euler(pos.y, pos.x, 0) * new Vector3(0, 0, -pos.z);
       

        //实现摄像机的平滑移动,、
        RaycastHit hit;
        // The ray is cast along the offset direction and reaches 0.2 beyond the full distance, so
        // an obstacle just past the camera still counts.
        if (Physics.Raycast(focusPos, desiredPos, out hit, camDistance + 0.2f, hitLayer))
        {
            // For example, camDistance 1 and a hit at 0.5 give 0.3. The result is kept within 0.2
            // to camDistance, and it shapes the offset from the next frame on.
            pos.z = Mathf.Clamp(hit.distance - 0.2f, 0.2f, camDistance);
        }
        else
        {
            // With no hit, the distance eases back by deltaTime*smooth of the gap each frame,
            // which is 3/60 = 5% at 60 fps.
            pos.z = Mathf.Lerp(pos.z, camDistance, Time.deltaTime * smooth);
        }

        transform.localPosition = desiredPos + focusPos;
        transform.LookAt(focusPos);


    }
}
